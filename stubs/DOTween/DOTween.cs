// Stand-in for the DOTween plug-in (DG.Tweening): a Tweener moves a value from the start it reads
// when it starts to its end over its duration on the engine's frames (the Update of one hidden
// DontDestroyOnLoad object), then calls OnComplete and is killed. Yoyo loops, Pause, Play and
// Rewind work; a tween whose target was destroyed, or whose getter/setter throws, dies quietly.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public enum LoopType { Yoyo }

    public static class DOTween
    {
        /// <summary>Tweens the alpha of the getter's color to endValue, keeping the current rgb.</summary>
        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter().a;
                return p => { Color c = getter(); c.a = from + (endValue - from) * p; setter(c); };
            });
        }
    }

    public class Tweener
    {
        readonly Object m_target;
        readonly float m_duration;
        readonly Func<Action<float>> m_startup;  // reads the start value, gives the setter of a progress 0..1
        readonly int m_frame;                    // the frame it was made in: it moves from the next one
        Action<float> m_apply;
        TweenCallback m_onComplete;
        bool m_linear, m_independent, m_yoyo, m_paused;
        int m_loops = 1, m_loop;
        float m_elapsed;                         // seconds into the current loop
        internal bool m_killed;

        internal Tweener(Object target, float duration, Func<Action<float>> startup)
        {
            m_target = target; m_duration = duration; m_startup = startup; m_frame = Time.frameCount;
            DOTweenComponent.Instance.m_tweens.Add(this);
        }

        public Tweener OnComplete(TweenCallback action) { m_onComplete = action; return this; }
        /// <summary>Linear; a tween left unset follows DOTween's default, OutQuad.</summary>
        public Tweener SetEase(Ease ease) { m_linear = ease == Ease.Linear; return this; }
        /// <summary>true: runs on unscaled time, ignoring Time.timeScale.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate) { m_independent = isIndependentUpdate; return this; }
        /// <summary>loops times in all (-1: endless); a yoyo loop plays back from the end.</summary>
        public Tweener SetLoops(int loops, LoopType loopType) { m_loops = loops; m_yoyo = loopType == LoopType.Yoyo; return this; }
        public Tweener Pause() { m_paused = true; return this; }
        public Tweener Play() { m_paused = false; return this; }
        public void Kill() { m_killed = true; }
        /// <summary>Back to the start value of the first loop, and paused; a killed tween stays dead.</summary>
        public void Rewind(bool includeDelay)
        {
            if (m_killed) return;
            m_paused = true; m_loop = 0; m_elapsed = 0f;
            if (m_apply != null) Apply(0f);
        }

        internal void Advance(float deltaTime, float unscaledDeltaTime)
        {
            if (m_killed || m_paused || m_frame == Time.frameCount) return;
            if (!ReferenceEquals(m_target, null) && m_target == null) { m_killed = true; return; }
            if (m_apply == null)
            {
                try { m_apply = m_startup(); }
                catch (Exception) { m_killed = true; return; }
            }
            m_elapsed += m_independent ? unscaledDeltaTime : deltaTime;
            bool done = false;
            if (m_elapsed >= m_duration - 1e-4f)
            {
                if (m_loops >= 0 && m_loop + 1 >= m_loops) { done = true; m_elapsed = m_duration; }
                else { m_loop++; m_elapsed = Math.Max(0f, m_elapsed - m_duration); }
            }
            float f = m_duration > 0f ? Math.Min(1f, m_elapsed / m_duration) : 1f;
            Apply(m_yoyo && m_loop % 2 == 1 ? 1f - f : f);
            if (!done || m_killed) return;
            try { m_onComplete?.Invoke(); }
            catch (Exception e) { Engine.Report(e); }
            m_killed = true;
        }

        void Apply(float f)
        {
            try { m_apply(m_linear ? f : f * (2f - f)); }
            catch (Exception) { m_killed = true; }
        }
    }

    /// <summary>The hidden object whose Update moves every live tween.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent s_instance;
        internal readonly List<Tweener> m_tweens = new List<Tweener>();
        float m_unscaledTime;

        internal static DOTweenComponent Instance
        {
            get
            {
                if (s_instance == null)  // none yet, or destroyed (Engine.Reset destroys every object)
                {
                    var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<DOTweenComponent>();
                }
                return s_instance;
            }
        }

        void Awake() { m_unscaledTime = Time.unscaledTime; }

        void Update()
        {
            float unscaled = Time.unscaledTime - m_unscaledTime;
            m_unscaledTime = Time.unscaledTime;
            foreach (Tweener t in m_tweens.ToArray()) t.Advance(Time.deltaTime, unscaled);
            m_tweens.RemoveAll(t => t.m_killed);
        }
    }
}
