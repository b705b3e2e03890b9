// Stand-in for DOTween (DG.Tweening): tweens of a Vector3 value that move it to the end value over
// their duration on the frame loop, driven by a hidden "[DOTween]" object, with their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        OutQuad = 6
    }

    public static class DOTween
    {
        /// <summary>
        /// This stub pools no tweens whatever this is set to, unlike DOTween, which recycles killed
        /// tweens when it is true.
        /// </summary>
        public static bool defaultRecyclable;
        public static bool defaultTimeScaleIndependent;
        public static bool defaultAutoKill = true;
        public static Ease defaultEaseType = Ease.OutQuad;

        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _driver;

        internal static void Add(Tween t)
        {
            if (_driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _driver = go.AddComponent<DOTweenComponent>();
            }
            _tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            _tweens.Remove(t);
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in _tweens.ToArray())
            {
                if (t.active)
                {
                    t.Step(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
                }
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }

    public abstract class Tween
    {
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
        internal Ease easeType = DOTween.defaultEaseType;
        internal float delay;
        internal float duration;
        internal float elapsed;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;

        internal void Step(float dt)
        {
            if (!isPlaying || isComplete)
            {
                return;
            }
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f)
                {
                    return;
                }
                dt = -delay;
                delay = 0f;
            }
            if (!Startup())
            {
                KillNow();
                return;
            }
            elapsed += dt;
            float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            Apply(t);
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (t >= 1f && active)
            {
                isComplete = true;
                isPlaying = false;
                if (onComplete != null)
                {
                    onComplete();
                }
                if (autoKill)
                {
                    KillNow();
                }
            }
        }

        internal void KillNow()
        {
            active = false;
            isPlaying = false;
            DOTween.Remove(this);
        }

        /// <summary>Readies the start value on the first step; false when the target is gone.</summary>
        internal abstract bool Startup();

        internal abstract void Apply(float t);
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Sets new start and end values (and duration if not negative) and rewinds.</summary>
        public abstract Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f);
    }

    /// <summary>A tween of a Vector3 through a getter and setter; the axis mask limits which parts move.</summary>
    internal class Vector3Tweener : Tweener
    {
        private readonly Func<Vector3> _getter;
        private readonly Action<Vector3> _setter;
        private readonly Transform _target;
        private readonly bool _onlyX;
        private Vector3 _start;
        private Vector3 _end;
        private bool _startSet;

        internal Vector3Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration, bool onlyX)
        {
            _target = target;
            _getter = getter;
            _setter = setter;
            _end = end;
            _onlyX = onlyX;
            this.duration = duration;
            DOTween.Add(this);
        }

        internal override bool Startup()
        {
            if (_target == null)
            {
                return false;
            }
            if (!_startSet)
            {
                _start = _getter();
                _startSet = true;
            }
            return true;
        }

        internal override void Apply(float t)
        {
            // Easing is ignored in this stub: the value always moves linearly with t, unlike
            // DOTween, which shapes t by the tween's Ease (OutQuad by default).
            Vector3 v = Vector3.Lerp(_start, _end, t);
            if (_onlyX)
            {
                Vector3 current = _getter();
                v = new Vector3(v.x, current.y, current.z);
            }
            _setter(v);
        }

        public override Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f)
        {
            _start = (Vector3)newStartValue;
            _end = (Vector3)newEndValue;
            _startSet = true;
            if (newDuration > 0f)
            {
                duration = newDuration;
            }
            elapsed = 0f;
            isComplete = false;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here and in DOLocalMoveX, unlike DOTween, which rounds
        /// the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Vector3Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, false);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Vector3Tweener(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, 0f, 0f), duration, true);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active)
            {
                t.isPlaying = true;
            }
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.active)
            {
                return;
            }
            if (complete && !t.isComplete && t.Startup())
            {
                t.Apply(1f);
                if (t.onComplete != null)
                {
                    t.onComplete();
                }
            }
            t.KillNow();
        }
    }
}
