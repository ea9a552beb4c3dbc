// Stand-in for the Unity engine's built-in components: AudioSource, Collider, MeshCollider, PhysicMaterial and CanvasGroup.
namespace UnityEngine
{
    /// <summary>Prints what it plays, stops and mutes; a clip plays for its length unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        private bool m_mute;
        private bool m_playing;
        private float m_startTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// Unlike Unity, which reports real playback, isPlaying here only compares the Time.time
        /// elapsed since Play with clip.length. A non-looping clip therefore stops counting as
        /// playing once its length has passed.
        /// </summary>
        public bool isPlaying { get { return m_playing && (loop || Time.time - m_startTime < clip.length); } }

        public bool mute
        {
            get { return m_mute; }
            set { m_mute = value; Debug.Log(string.Format("[{0}] mute {1}", Label, value)); }
        }

        private string Label { get { return name + " AudioSource " + gameObject.m_components.FindAll(c => c is AudioSource).IndexOf(this); } }

        public void Play()
        {
            if (clip == null) return;
            m_playing = true;
            m_startTime = Time.time;
            Debug.Log(string.Format("[{0}] play {1}{2}", Label, clip.name, loop ? " (loop)" : ""));
        }

        public void Pause() { m_playing = false; Debug.Log(string.Format("[{0}] pause", Label)); }

        public void Stop() { m_playing = false; Debug.Log(string.Format("[{0}] stop", Label)); }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }

    public class PhysicMaterial : Object { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
