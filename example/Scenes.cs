/*
 * Builds MainScene and EndlessScene as the scripts expect to find them, with the fields an
 * inspector would have set. Register must run first. It reads the skin table and makes one ball
 * prefab per skin, the skinImg prefab and the audio clips, all kept in static fields. It then
 * registers the two builders, which reuse those fields on every load. The builders make UI objects
 * through the UI helpers, which always add a RectTransform, and hide whole layers through Layer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MainScene and EndlessScene as the engine would load them: the objects the scripts look up by
/// name, and the values the inspector holds.
/// </summary>
public static class Scenes
{
    private static GameObject[] s_skins;
    private static GameObject s_skinImg;
    private static AudioClip[] s_clips;

    /// <summary>Makes the prefabs and registers both scenes under their names.</summary>
    public static void Register()
    {
        List<XmlReader.SkinData> skins = XmlReader.ReadSkinData("DataXML/SkinData");
        s_skins = new GameObject[skins.Count];
        foreach (XmlReader.SkinData skin in skins)
        {
            // s_skins is sized by the row count but indexed by SkinID, so the IDs must run from 0
            // to Count-1. Rows with IDs 0, 1 and 3 throw IndexOutOfRangeException at 3, and a
            // repeated ID overwrites one prefab and leaves another slot null.
            s_skins[skin.SkinID] = EngineHost.CreatePrefab("ball" + skin.SkinID);
            // Each ball prefab holds an Egg child with a Collider, the kind of object Program's
            // touch command looks up by name.
            EngineHost.Create("Egg", s_skins[skin.SkinID].transform, typeof(Collider));
        }
        s_skinImg = EngineHost.CreatePrefab("skinImg", typeof(RectTransform));
        Transform item = UI("item", s_skinImg.transform, typeof(Image), typeof(Button), typeof(SkinImgManger)).transform;
        UI("new", item, typeof(Image));
        UI("mark", item, typeof(Image));
        UI("lock", item, typeof(Image));
        // These lengths decide how long AudioSource.isPlaying stays true after Play for a clip
        // that does not loop; for example, star counts as playing for 0.5 s.
        s_clips = new[] { new AudioClip("star", 0.5f), new AudioClip("bgmLevel", 60f), new AudioClip("bgmEndless", 60f) };

        // Only the builders are stored here. EngineHost.LoadScene calls one after unloading the
        // objects not kept across loads, then wakes the new roots.
        EngineHost.RegisterScene("MainScene", BuildMainScene);
        EngineHost.RegisterScene("EndlessScene", BuildEndlessScene);
    }

    private static GameObject UI(string name, Transform parent, params Type[] components)
    {
        // RectTransform goes first. EngineHost.Make sees it in the list and makes a UI object,
        // then skips it while adding the other components in the given order.
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        return EngineHost.Create(name, parent, all);
    }

    private static T UI<T>(string name, Transform parent) where T : Component
    {
        return UI(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
    private static void SetField(object target, string field, object value)
    {
        // A misspelt name, or a private field declared on a base class, gives null from GetField,
        // and the SetValue call then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// A hidden layer stays active but gets alpha 0 and takes no input, because
    /// EngineHost.Reachable refuses clicks under a CanvasGroup that is not interactable or does not
    /// block raycasts. When hidden is true, components must include CanvasGroup, since cg is used
    /// unchecked.
    /// </summary>
    private static GameObject Layer(string name, bool hidden, params Type[] components)
    {
        GameObject layer = UI(name, null, components);
        CanvasGroup cg = layer.GetComponent<CanvasGroup>();
        if (hidden)
        {
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
        return layer;
    }

    private static void BuildMainScene()
    {
        // GameData receives the shared prefab array each time MainScene is built.
        EngineHost.Create("GameData", null, typeof(GameData)).GetComponent<GameData>().m_skins = s_skins;

        GameObject audio = EngineHost.Create("AudioManger", null);
        // All three sources sit on one object. AudioSource labels its log lines by the source's
        // index among the object's AudioSources, so 0, 1 and 2 match the three fields set below,
        // in order.
        AudioSource[] sources = { audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>() };
        AudioManger audioManger = audio.AddComponent<AudioManger>();
        // These fields are private, so they are set by reflection, as serialized fields would be.
        SetField(audioManger, "m_audioSource", sources[0]);
        SetField(audioManger, "m_audioSourceAssist", sources[1]);
        SetField(audioManger, "m_audioSourceBGM", sources[2]);
        audioManger.m_audioClips = s_clips;

        EngineHost.Create("UnityCallJava", null, typeof(UnityCallJava));
        EngineHost.Create("GoldManager", null, typeof(GoldManager));
        // The level progress bar starts inactive until GameControll.setSliderShow turns it on.
        GameObject slider = UI("slider", null);
        slider.SetActive(false);
        EngineHost.Create("GameControll", null, typeof(GameControll)).GetComponent<GameControll>().m_slider = slider;

        BuildStartLayer();
        BuildDiamondLayer();
        BuildSkinLayer();

        GameObject exit = Layer("ExitLayer", true, typeof(CanvasGroup), typeof(ExitLayer));
        UI("btnContinue", exit.transform, typeof(Button));
        UI("btnExit", exit.transform, typeof(Button));
        GameObject revive = Layer("ReviveLayer", true, typeof(CanvasGroup), typeof(ReviveLayer));
        // The pass button is wired in code to ReviveLayer.OnPassBtnClick. While the layer is
        // hidden, a click on it is refused, because Layer made its CanvasGroup non-interactable.
        UI<Button>("passBtn", revive.transform).onClick.AddListener(revive.GetComponent<ReviveLayer>().OnPassBtnClick);

        GameObject guide = UI("NoviceGuide", null, typeof(NoviceGuide));
        UI("finger", guide.transform, typeof(Image));
        BuildObstaclesAndGem();
    }

    private static void BuildEndlessScene()
    {
        // EndlessScene builds no GameData, AudioManger or UnityCallJava object of its own.
        EngineHost.Create("GoldManager", null, typeof(GoldManager));
        EngineHost.Create("EndlessGameCtrl", null, typeof(EndlessGameCtrl));
        BuildDiamondLayer();
        GameObject revive = Layer("EndlessReviveLayer", true, typeof(CanvasGroup), typeof(EndlessReviveLayer));
        UI<Button>("passBtn", revive.transform).onClick.AddListener(revive.GetComponent<EndlessReviveLayer>().OnPassBtnClick);
        BuildObstaclesAndGem();
    }

    private static void BuildStartLayer()
    {
        GameObject start = Layer("StartLayer", false, typeof(CanvasGroup), typeof(StartLayer));
        UI("StartBtnLevel", start.transform, typeof(Button), typeof(Image));
        UI("StartBtnEndless", start.transform, typeof(Button), typeof(Image));
        UI("SettingBtn", start.transform, typeof(Button), typeof(Image));
        GameObject skinBtn = UI("SkinBtn", start.transform, typeof(Button), typeof(Image), typeof(SkinTips));
        // SkinTips gets its mark, a tips image made as a child of the button.
        skinBtn.GetComponent<SkinTips>().m_mark = UI("tips", skinBtn.transform, typeof(Image));
        Image scoreImg = UI<Image>("scoreImg", start.transform);
        start.GetComponent<StartLayer>().m_scoreImg = scoreImg;
        UI("Score", scoreImg.transform, typeof(Text));
        GameObject setBg = UI("setBg", start.transform, typeof(Image));
        // setBg stays active but starts at zero width through an x scale of 0.
        setBg.transform.localScale = new Vector3(0, 1, 1);
        UI("musicBtn", setBg.transform, typeof(Button), typeof(Image));
        UI("soundBtn", setBg.transform, typeof(Button), typeof(Image));
        UI("IconPush", start.transform, typeof(IconPush));
    }

    private static void BuildDiamondLayer()
    {
        GameObject dia = Layer("DiamondLayer", false, typeof(CanvasGroup), typeof(DiamondLayer));
        UI("diaNum", UI("diaImage", dia.transform, typeof(Image)).transform, typeof(Text));
        UI("DiaSprite", dia.transform, typeof(Image)).transform.localScale = new Vector3(0, 0, 0);
    }

    private static void BuildSkinLayer()
    {
        GameObject layer = Layer("SkinLayer", false, typeof(CanvasGroup), typeof(ToggleGroup), typeof(SkinManger));
        SkinManger shop = layer.GetComponent<SkinManger>();
        ToggleGroup group = layer.GetComponent<ToggleGroup>();
        // The three tabs share the layer's ToggleGroup, with only passLevelToggle on.
        // EngineHost.Toggle never turns off a grouped toggle that is on, so the tab changes only
        // when another one is clicked.
        foreach (string name in new[] { "passLevelToggle", "achievementToggle", "otherToggle" })
        {
            Toggle toggle = UI<Toggle>(name, layer.transform);
            toggle.isOn = name == "passLevelToggle";
            toggle.group = group;
        }
        ScrollRect scroll = UI<ScrollRect>("SkinScrollView", layer.transform);
        shop.m_levelContent = UI<RectTransform>("levelContent", scroll.transform);
        shop.m_achievementContent = UI<RectTransform>("achievementContent", scroll.transform);
        shop.m_otherContent = UI<RectTransform>("otherContent", scroll.transform);
        // Only levelContent starts active and serves as the scroll content, matching the tab that
        // starts on.
        shop.m_achievementContent.gameObject.SetActive(false);
        shop.m_otherContent.gameObject.SetActive(false);
        scroll.content = shop.m_levelContent;
        shop.m_closeBtn = UI<Button>("skinCloseBtn", layer.transform);
        shop.m_skinImg = s_skinImg;

        // UnlockLayer and PopLayer are roots that start inactive. GameObject.Find skips inactive
        // objects, so scripts reach them through the fields set here.
        GameObject unlock = UI("UnlockLayer", null, typeof(UnlockLayer));
        UnlockLayer u = unlock.GetComponent<UnlockLayer>();
        u.m_skinImgParent = UI("skinImgParent", unlock.transform).transform;
        u.m_closeBtn = UI<Button>("unlockCloseBtn", unlock.transform);
        u.m_buyBtn = UI<Button>("buyBtn", unlock.transform);
        UI("price", UI("sprite", u.m_buyBtn.transform, typeof(Image)).transform, typeof(Text));
        u.m_useBtn = UI<Button>("useBtn", unlock.transform);
        u.m_playBtn = UI<Button>("playBtn", unlock.transform);
        u.m_skinName = UI<Text>("skinName", unlock.transform);
        u.m_skinText = UI<Text>("skinText", unlock.transform);
        u.m_skinTask = UI<Text>("skinTask", unlock.transform);
        u.m_taskMark = UI("taskMark", unlock.transform, typeof(Image));
        u.m_taskMark.SetActive(false);
        unlock.SetActive(false);
        shop.m_unlockLayer = unlock;

        GameObject pop = UI("PopLayer", null, typeof(PopLayer));
        UI("closeBtn", UI("bg", pop.transform, typeof(Image)).transform, typeof(Button));
        PopLayer p = pop.GetComponent<PopLayer>();
        p.m_playBtn = UI<Button>("popPlayBtn", pop.transform);
        p.m_videoBtn = UI<Button>("videoBtn", pop.transform);
        pop.SetActive(false);
        u.m_popLayer = pop;
    }

    private static void BuildObstaclesAndGem()
    {
        DangerMove danger = EngineHost.Create("DangerMove", null, typeof(DangerMove)).GetComponent<DangerMove>();
        danger.m_snag = EngineHost.Create("snag", danger.transform);
        danger.m_pos2 = new Vector3(3, 0, 0);

        SnapMove snap = EngineHost.Create("SnapMove", null, typeof(SnapMove)).GetComponent<SnapMove>();
        snap.m_snag = EngineHost.Create("snag", snap.transform);
        // Each snag starts at its script's first angle, read from that field's value on the
        // freshly added component.
        snap.m_snag.transform.localEulerAngles = new Vector3(0, 0, snap.m_angle1);

        SnagMoveDouble pair = EngineHost.Create("SnagMoveDouble", null, typeof(SnagMoveDouble)).GetComponent<SnagMoveDouble>();
        pair.m_snag1 = EngineHost.Create("snag1", pair.transform);
        pair.m_snag2 = EngineHost.Create("snag2", pair.transform);
        pair.m_snag1.transform.localEulerAngles = new Vector3(0, 0, pair.m_angle11);
        pair.m_snag2.transform.localEulerAngles = new Vector3(0, 0, pair.m_angle21);

        EngineHost.Create("Gem", null, typeof(GemMove));
    }
}
