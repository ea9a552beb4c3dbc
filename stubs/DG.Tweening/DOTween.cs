// Small working replacement of DOTween (DG.Tweening): sequences, intervals, callbacks, loops and the Transform tweens the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { Fast }

    /// <summary>
    /// One step of time. A value tween reads its start value when it begins and interpolates
    /// linearly to the end value; it stops when its target is destroyed.
    /// </summary>
    public class Tween
    {
        internal float m_duration;
        internal UnityEngine.Object m_target;
        internal Func<Action<float>> m_begin;
        private Action<float> m_apply;
        private bool m_begun;
        private float m_elapsed;

        internal virtual bool TargetDestroyed { get { return !ReferenceEquals(m_target, null) && m_target == null; } }

        /// <summary>Stops the tween where it is; it never completes.</summary>
        public void Kill() { DOTween.s_playing.Remove(this); }

        internal virtual void Restart() { m_begun = false; m_elapsed = 0; }

        /// <summary>Runs dt seconds: the time left over once it has completed, else -1.</summary>
        internal virtual float Advance(float dt)
        {
            if (!m_begun)
            {
                m_begun = true;
                m_apply = m_begin?.Invoke();
            }
            m_elapsed += dt;
            // Values move linearly from start to end. DOTween's default ease is OutQuad, so the
            // in-between values differ from the real library's.
            m_apply?.Invoke(m_duration <= 0 ? 1 : Math.Min(1f, m_elapsed / m_duration));
            return m_elapsed >= m_duration ? m_elapsed - m_duration : -1;
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_steps = new List<Tween>();
        private int m_index;
        private int m_loops = 1;
        private int m_loopsDone;
        internal bool m_autoKill = true;

        internal override bool TargetDestroyed { get { return m_steps.Exists(s => s.TargetDestroyed); } }

        public Sequence Append(Tween t)
        {
            DOTween.s_playing.Remove(t);
            m_steps.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval) { return Append(new Tween { m_duration = interval }); }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return Append(new Tween { m_begin = () => { callback(); return null; } });
        }

        /// <summary>-1 loops forever.</summary>
        public Sequence SetLoops(int loops) { m_loops = loops; return this; }

        public Sequence SetAutoKill(bool autoKillOnCompletion) { m_autoKill = autoKillOnCompletion; return this; }

        public Sequence Play() { return this; }

        internal override float Advance(float dt)
        {
            while (true)
            {
                if (m_index == m_steps.Count)
                {
                    if (m_loops != -1 && ++m_loopsDone >= m_loops) return dt;
                    m_index = 0;
                    m_steps.ForEach(s => s.Restart());
                }
                float left = m_steps[m_index].Advance(dt);
                if (left < 0) return -1;
                dt = left;
                m_index++;
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_playing = new List<Tween>();

        public static Sequence Sequence() { return Play(new Sequence()); }

        internal static T Play<T>(T t) where T : Tween
        {
            s_playing.Add(t);
            return t;
        }

        /// <summary>Advances every playing tween; completed ones are killed unless auto-kill is off.</summary>
        internal static void Tick(float dt)
        {
            foreach (Tween t in s_playing.ToArray())
            {
                if (t.TargetDestroyed) s_playing.Remove(t);
                else if (t.Advance(dt) >= 0 && !(t is Sequence s && !s.m_autoKill)) s_playing.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(Transform target, float duration, Func<Action<float>> begin)
        {
            return DOTween.Play(new Tweener { m_target = target, m_duration = duration, m_begin = begin });
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return a + (b + a * -1) * k; }

        /// <summary>Each angle turns the short way round (RotateMode.Fast).</summary>
        private static Vector3 LerpAngles(Vector3 a, Vector3 b, float k)
        {
            return new Vector3(a.x + Delta(a.x, b.x) * k, a.y + Delta(a.y, b.y) * k, a.z + Delta(a.z, b.z) * k);
        }

        private static float Delta(float from, float to)
        {
            return ((to - from) % 360f + 540f) % 360f - 180f;
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => { Vector3 from = target.localPosition; return k => target.localPosition = Lerp(from, endValue, k); });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return k => target.localPosition = new Vector3(from.x + (endValue - from.x) * k, from.y, from.z);
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(target, duration, () => { Vector3 from = target.localEulerAngles; return k => target.localEulerAngles = LerpAngles(from, endValue, k); });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(target, duration, () => { Vector3 from = target.eulerAngles; return k => target.eulerAngles = LerpAngles(from, endValue, k); });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => { Vector3 from = target.localScale; return k => target.localScale = Lerp(from, new Vector3(endValue, endValue, endValue), k); });
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return k => target.localScale = new Vector3(from.x + (endValue - from.x) * k, from.y, from.z);
            });
        }
    }
}
