// Stand-in for the Unity engine's player loop, scene loading and event system: the host drives it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static bool s_loading;
        private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static string s_pendingScene;
        private static readonly List<Action> s_nextFrame = new List<Action>();
        internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

        /// <summary>Set by Application.Quit; the host stops when it sees it.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Every object in the scene, prefabs left out, in hierarchy order.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                if (root.InScene) foreach (GameObject go in Walk(root)) yield return go;
            }
        }

        private static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                foreach (GameObject g in Walk(child.gameObject)) yield return g;
            }
        }

        public static void RegisterScene(string sceneName, Action build) { s_scenes[sceneName] = build; }

        /// <summary>Makes an object under parent (a root when null) and adds the components in order, as the editor would.</summary>
        public static GameObject Create(string name, Transform parent, params Type[] components)
        {
            return Make(name, go => go.transform.parent = parent, components);
        }

        /// <summary>Makes an asset object outside every scene; its children are made under it with Create.</summary>
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            return Make(name, go => { s_roots.Remove(go); go.m_isPrefab = true; }, components);
        }

        /// <summary>Places the new object before its components are added, so none of them wakes outside the scene.</summary>
        private static GameObject Make(string name, Action<GameObject> place, Type[] components)
        {
            GameObject go = new GameObject(name, Array.IndexOf(components, typeof(RectTransform)) >= 0);
            place(go);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform)) go.AddComponent(t);
            }
            return go;
        }

        /// <summary>Unloads the scene objects (all of them when everything is true), then builds and wakes the named scene.</summary>
        public static void LoadScene(string sceneName, bool everything = false)
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                if (everything || !root.m_dontDestroy) DestroyObject(root);
            }
            if (sceneName == null) return;
            s_loading = true;
            s_scenes[sceneName]();
            s_loading = false;
            foreach (GameObject root in s_roots.ToArray())
            {
                if (root.InScene) Wake(root);
            }
        }

        /// <summary>Forgets every object, key, message, tween and preference: a fresh start of the player.</summary>
        public static void Reset()
        {
            LoadScene(null, true);
            s_pendingScene = null;
            s_nextFrame.Clear();
            s_keys.Clear();
            QuitRequested = false;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            DG.Tweening.DOTween.s_playing.Clear();
            AndroidActivity.Calls.Clear();
        }

        /// <summary>Runs one frame; returns true when a scene was loaded at its end.</summary>
        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Action[] due = s_nextFrame.ToArray();
            s_nextFrame.Clear();
            foreach (Action a in due) a();
            foreach (MonoBehaviour b in Running())
            {
                if (b.m_started) continue;
                b.m_started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Running())
            {
                if (b.m_started) Call(b, "Update");
            }
            DG.Tweening.DOTween.Tick(deltaTime);
            s_keys.Clear();
            if (s_pendingScene == null) return false;
            string next = s_pendingScene;
            s_pendingScene = null;
            LoadScene(next);
            return true;
        }

        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                {
                    if (c is MonoBehaviour b && b.m_awoken && b.enabled) list.Add(b);
                }
            }
            return list;
        }

        public static void PressKey(KeyCode key) { s_keys.Add(key); }

        /// <summary>Calls the method on the named active object on the next frame, as the Android side's UnitySendMessage does.</summary>
        public static void SendMessageNextFrame(string objectName, string methodName, string value)
        {
            s_nextFrame.Add(() => SendMessage(objectName, methodName, value));
        }

        public static bool SendMessage(string objectName, string methodName, string value)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) return false;
            go.SendMessage(methodName, value);
            return true;
        }

        /// <summary>A pointer click through the event system: false when the button cannot take it.</summary>
        public static bool Click(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            if (button == null || !Reachable(button)) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>A pointer click on a toggle: it turns on, or off when no group keeps it on.</summary>
        public static bool Toggle(GameObject go)
        {
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle == null || !Reachable(toggle)) return false;
            if (toggle.group == null || !toggle.isOn) toggle.isOn = !toggle.isOn;
            return true;
        }

        private static bool Reachable(Selectable s)
        {
            if (!s.isActiveAndEnabled || !s.interactable) return false;
            for (Transform t = s.transform; t != null; t = t.parent)
            {
                CanvasGroup cg = t.GetComponent<CanvasGroup>();
                if (cg != null && (!cg.interactable || !cg.blocksRaycasts)) return false;
            }
            return true;
        }

        /// <summary>The physics engine's trigger message: other enters the trigger on target.</summary>
        public static void Touch(GameObject target, Collider other)
        {
            target.SendMessage("OnTriggerEnter", other);
        }

        internal static GameObject FindActive(GameObject go, string name)
        {
            if (!go.InScene || !go.m_activeSelf) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.m_children)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        internal static void Call(Component c, string method)
        {
            if (c.m_destroyed) return;
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) Invoke(c, m);
        }

        /// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
        internal static void Invoke(Component c, MethodInfo m, params object[] args)
        {
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        /// <summary>Awake (once) and OnEnable for the component, if it is active and enabled.</summary>
        internal static void Wake(Component c)
        {
            if (c.m_destroyed) return;
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.m_enabledCalled && !c.m_destroyed && c.gameObject.activeInHierarchy)
            {
                c.m_enabledCalled = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy || go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.m_children.ToArray()) Wake(child.gameObject);
        }

        internal static void Disable(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (!c.m_enabledCalled) continue;
                c.m_enabledCalled = false;
                Call(c, "OnDisable");
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (child.gameObject.m_activeSelf) Disable(child.gameObject);
            }
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.m_destroyed) return;
            go.transform.parent = null;
            s_roots.Remove(go);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components) c.m_destroyed = true;
            foreach (Transform child in go.transform.m_children) MarkDestroyed(child.gameObject);
        }

        /// <summary>Deep copy of an object with its children and components; references inside the copied tree point at the copies.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            if (copy.InScene) Wake(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, original.transform is RectTransform);
            copy.m_activeSelf = original.m_activeSelf;
            copy.transform.parent = parent;
            copy.transform.CopyFrom(original.transform);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.m_components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.m_children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Events.UnityEventBase) continue; // runtime listeners are not copied
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
            }
        }
    }
}
