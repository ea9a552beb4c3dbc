// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and scene manager (UnityEngine.SceneManagement).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<System.Delegate> m_listeners = new List<System.Delegate>();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_listeners.Add(call); }
        public void RemoveListener(UnityAction call) { m_listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction a in m_listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in m_listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { EngineHost.s_pendingScene = sceneName; }
    }
}

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> m_toggles = new List<Toggle>();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        private bool m_isOn;
        private ToggleGroup m_group;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_group; }
            // Only moves the toggle between groups, unlike Unity, whose group setter also turns
            // the group's other toggles off when this one is on and active.
            set { m_group?.m_toggles.Remove(this); m_group = value; m_group?.m_toggles.Add(this); }
        }

        /// <summary>Turning one on turns the others of its group off; each change fires onValueChanged.</summary>
        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value) return;
                m_isOn = value;
                if (value && m_group != null)
                {
                    foreach (Toggle other in m_group.m_toggles.ToArray())
                    {
                        if (other != this) other.isOn = false;
                    }
                }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>A mesh as vertices and triangle indices.</summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> m_verts = new List<UIVertex>();
        private readonly List<int> m_indices = new List<int>();

        public int currentVertCount { get { return m_verts.Count; } }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_verts[i]; }
        public void AddVert(UIVertex v) { m_verts.Add(v); }
        public void AddTriangle(int idx0, int idx1, int idx2) { m_indices.Add(idx0); m_indices.Add(idx1); m_indices.Add(idx2); }

        public void Clear() { m_verts.Clear(); m_indices.Clear(); }

        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            int first = m_verts.Count;
            m_verts.AddRange(verts);
            foreach (int i in indices) m_indices.Add(first + i);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            foreach (UIVertex v in verts)
            {
                m_indices.Add(m_verts.Count);
                m_verts.Add(v);
            }
        }

        /// <summary>Three vertices a triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in m_indices) stream.Add(m_verts[i]);
        }
    }
}
