/*
 * Drives the game from the console as the Android player. Main registers the scenes, loads
 * MainScene and steps once, then reads commands until input ends or a quit is requested. Run turns
 * each command into a click, toggle, key press, trigger touch, Java-side message, wait or
 * hierarchy dump, then steps once more so the game reacts before the next line is read.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: plays the engine's part as the Android player. Loads MainScene, then turns each typed
/// line into the player's input (or the Android side's callback) and runs a frame after it.
/// </summary>
public static class Program
{
    private const float FrameTime = 1f / 30f;

    public static void Main()
    {
        // Set before any scene is built, so scripts that read Application.platform see Android
        // from their first Awake.
        Application.platform = RuntimePlatform.Android;
        Scenes.Register();
        EngineHost.LoadScene("MainScene");
        Step();
        string line;
        // QuitRequested is tested before each read, so a quit raised in the last frame stops the
        // loop without waiting for more input.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            // The line splits into at most three words, so a java value keeps its spaces: "java
            // JavaAdCallBack 1#a b" gives java, JavaAdCallBack and 1#a b.
            Run(line.Trim().Split(' ', 3));
        }
    }

    /// <summary>One frame; one more when it loaded a scene, so the new scene has started.</summary>
    public static void Step()
    {
        if (EngineHost.Frame(FrameTime)) EngineHost.Frame(FrameTime);
    }

    private static void Run(string[] words)
    {
        string arg = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(arg);
        switch (words[0])
        {
            case "click":
            case "toggle":
            case "touch":
                if (target == null)
                {
                    Console.WriteLine("no active object " + arg);
                    return;
                }
                // The entering collider is always the one on the active object named Egg.
                if (words[0] == "touch") EngineHost.Touch(target, GameObject.Find("Egg").GetComponent<Collider>());
                else if (!(words[0] == "click" ? EngineHost.Click(target) : EngineHost.Toggle(target))) Console.WriteLine(arg + " does not take the " + words[0]);
                break;
            case "key":
                if (!Enum.TryParse(arg, out KeyCode key))
                {
                    Console.WriteLine("unknown key " + arg);
                    return;
                }
                EngineHost.PressKey(key);
                break;
            case "wait":
                // Seconds become frames at 30 a second. For example, wait 0.5 gives Math.Round(0.5
                // / (1/30)) = 15; the loop runs 14 Steps and Run's closing Step makes the 15th.
                int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime);
                for (int i = 1; i < frames; i++) Step();
                break;
            case "java":
                EngineHost.SendMessage("UnityCallJava", arg, words.Length > 2 ? words[2] : "");
                break;
            case "show":
                foreach (GameObject go in EngineHost.SceneObjects()) Show(go);
                break;
            // Unknown commands, like the failed lookups above, return before the closing Step, so
            // a bad line advances no time.
            default:
                Console.WriteLine("unknown command " + words[0] + " (click, toggle, key, wait, touch, java, show)");
                return;
        }
        Step();
    }

    /// <summary>Prints a root and what of it is on screen, one object a line.</summary>
    private static void Show(GameObject go)
    {
        // SceneObjects also yields every child, which the recursive Show already prints, so only
        // active roots start a dump.
        if (go.transform.parent != null || !go.activeSelf) return;
        Show(go.transform, 0);
    }

    private static void Show(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        CanvasGroup cg = go.GetComponent<CanvasGroup>();
        // A hidden object, whether through activeSelf or through a CanvasGroup at alpha 0 as
        // Scenes.Layer sets it, is left out with all its children.
        if (!go.activeSelf || (cg != null && cg.alpha == 0)) return;
        string line = new string(' ', depth * 2) + go.name;
        Text text = go.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) line += " sprite=" + image.sprite.name;
        Graphic graphic = go.GetComponent<Graphic>();
        if (graphic != null && graphic.color.a != 1) line += " alpha=" + graphic.color.a;
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null && toggle.isOn) line += " [on]";
        RectTransform rect = t as RectTransform;
        // A RectTransform can print pos twice: first its anchoredPosition, then its localPosition,
        // each only when non-zero.
        if (rect != null && (rect.anchoredPosition.x != 0 || rect.anchoredPosition.y != 0)) line += " pos=" + rect.anchoredPosition;
        if (t.localPosition != new Vector3(0, 0, 0)) line += " pos=" + t.localPosition;
        if (t.localEulerAngles != new Vector3(0, 0, 0)) line += " angles=" + t.localEulerAngles;
        if (t.localScale != new Vector3(1, 1, 1)) line += " scale=" + t.localScale;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}
