// Stand-in for the DOTween tweening library (namespace DG.Tweening): float tweens that the stand-in
// engine's frame loop steps once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutSine }

    /// <summary> Moves a value from where it is at its first step to the end value over the duration. </summary>
    public class Tween
    {
        private readonly Func<float> _getter;
        private readonly Action<float> _setter;
        private readonly float _endValue, _duration;
        private float _startValue, _elapsed;
        private bool _begun;
        private Ease _ease = Ease.Linear;

        internal Tween(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _duration = duration;
        }

        public Tween SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        /// <summary> False once the end value is reached. </summary>
        internal bool Step()
        {
            if (!_begun) {
                _startValue = _getter();
                _begun = true;
            }
            _elapsed += Time.deltaTime;
            float t = _duration > 0 ? Math.Min(1f, _elapsed / _duration) : 1f;
            if (_ease == Ease.InOutSine) t = (1f - MathF.Cos(MathF.PI * t)) / 2f;
            _setter(_startValue + (_endValue - _startValue) * t);
            return t < 1f;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            var tween = new Tween(getter, setter, endValue, duration);
            tweens.Add(tween);
            return tween;
        }

        internal static void Step() => tweens.RemoveAll(tween => !tween.Step());
        internal static void Clear() => tweens.Clear();
    }
}
