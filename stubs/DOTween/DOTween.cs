// Stands in for DOTween (Demigiant): tweens that the engine stand-in's frame loop moves on.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Linear,
        InCirc
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// Moves on after every frame of EngineLoop by Time.deltaTime. After its duration (times its
    /// loops) it lands exactly on its end value, stops and calls OnComplete; endless loops (-1)
    /// run until Kill. A tween whose target was destroyed stops.
    /// </summary>
    public class Tween
    {
        /// <summary>
        /// Left at its default, Linear, so a tween with no SetEase moves evenly here, unlike
        /// DOTween, whose default ease is OutQuad.
        /// </summary>
        internal Ease _ease;
        internal TweenCallback _onComplete;
        internal int _loops = 1;
        internal LoopType _loopType;
        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        private readonly Action<float> _apply;
        private double _elapsed;
        private bool _alive = true;

        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _apply = apply;
            EngineLoop.FrameUpdated += Update;
        }

        public void Kill()
        {
            _alive = false;
            EngineLoop.FrameUpdated -= Update;
        }

        private void Update()
        {
            if (!_alive)
                return;
            if (!ReferenceEquals(_target, null) && _target == null)
            {
                Kill();
                return;
            }
            _elapsed += Time.deltaTime;
            if (_loops >= 0 && _elapsed >= _duration * _loops - 1e-6)
            {
                _apply(Forward(_loops - 1) ? 1f : 0f);
                Kill();
                _onComplete?.Invoke();
                return;
            }
            var cycle = (int)(_elapsed / _duration);
            var t = (float)(_elapsed / _duration - cycle);
            t = Forward(cycle) ? t : 1f - t;
            _apply(_ease == Ease.InCirc ? 1f - (float)Math.Sqrt(1f - t * t) : t);
        }

        private bool Forward(int cycle)
        {
            return _loopType == LoopType.Restart || cycle % 2 == 0;
        }

        // Exact at both ends: t = 0 gives a, t = 1 gives b.
        internal static float Lerp(float a, float b, float t)
        {
            return a * (1f - t) + b * t;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply) : base(target, duration, apply)
        {
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return new Tweener(null, duration, t => onVirtualUpdate(Tween.Lerp(from, to, t)));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            // The start scale is read when DOScale is called. DOTween reads it when the tween
            // starts, so a localScale change made in between is kept there but overwritten here.
            var start = target.localScale;
            return new Tweener(target, duration, t => target.localScale = new Vector3(
                Tween.Lerp(start.x, endValue.x, t), Tween.Lerp(start.y, endValue.y, t), Tween.Lerp(start.z, endValue.z, t)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t._ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onComplete = action;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t._loops = loops;
            t._loopType = loopType;
            return t;
        }
    }
}
