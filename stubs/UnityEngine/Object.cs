// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            // Casts to GameObject, so passing a component or any other Object throws
            // InvalidCastException in this stub, unlike Unity, whose Destroy also accepts a single
            // component or an asset.
            EngineHost.DestroyObject((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.m_dontDestroy = true;
        }

        /// <summary>The first component of type T on an active object of the loaded scenes, woken or not; null when there is none.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T t) return t;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Casts the original to GameObject, so instantiating a component throws
            // InvalidCastException here, unlike Unity, which clones the component's whole object
            // and returns the matching component of the copy.
            return (T)(Object)EngineHost.Clone((GameObject)(Object)original, parent);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_isPrefab;
        internal bool m_dontDestroy;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            m_transform = rect ? new RectTransform() : new Transform();
            Attach(m_transform);
            EngineHost.s_roots.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy { get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool InScene { get { return !m_destroyed && !transform.root.gameObject.m_isPrefab; } }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_components.Find(c => type.IsInstanceOfType(c));
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!EngineHost.s_loading && InScene && activeInHierarchy) EngineHost.Wake(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (EngineHost.s_loading || !InScene) return;
            if (!was && activeInHierarchy) EngineHost.Wake(this);
            if (was && !activeInHierarchy) EngineHost.Disable(this);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject root in EngineHost.s_roots.ToArray())
            {
                GameObject go = EngineHost.FindActive(root, parts[0]);
                if (go == null) continue;
                Transform t = parts.Length > 1 ? go.transform.Find(name.Substring(parts[0].Length + 1)) : go.transform;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                // GetMethod throws AmbiguousMatchException when a component has overloads of the
                // name; when no component has the method, this stub only writes a console line,
                // unlike Unity, which by default reports it as an error.
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                received = true;
                EngineHost.Invoke(c, m, value);
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_enabledCalled;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (!m_awoken || !gameObject.activeInHierarchy) return;
                if (value) EngineHost.Wake(this);
                else if (m_enabledCalled) { m_enabledCalled = false; EngineHost.Call(this, "OnDisable"); }
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        private Vector3 m_localEulerAngles;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles
        {
            get { return m_localEulerAngles; }
            set { m_localEulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }
        // Parents are never rotated in these scenes, so world angles are the local ones.
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

        private static float Wrap(float angle) { angle %= 360f; return angle < 0 ? angle + 360f : angle; }

        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }

        public Transform parent
        {
            get { return m_parent; }
            // Only relinks the hierarchy and leaves localPosition, localScale and the angles
            // untouched, unlike Unity, whose parent setter keeps the world position by changing
            // the local values.
            set
            {
                if (m_parent != null) m_parent.m_children.Remove(this);
                else EngineHost.s_roots.Remove(gameObject);
                m_parent = value;
                if (value != null) value.m_children.Add(this);
                else EngineHost.s_roots.Add(gameObject);
            }
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.m_children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localEulerAngles = localEulerAngles + axis * angle;
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            m_localEulerAngles = other.m_localEulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            anchoredPosition = ((RectTransform)other).anchoredPosition;
        }
    }
}
