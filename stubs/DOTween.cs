// Small working replacement for the DG.Tweening library (not the library): the tweens, sequences and
// shortcuts the demo scripts call. Tweens advance each frame from a hidden component; every tween
// eases with OutQuad, the library's default, and a sequence's own time runs linearly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }

    public abstract class Tween
    {
        internal float _insertTime;
        internal float _elapsed;
        internal int _loops = 1;
        internal bool _relative;
        internal bool _started;
        private LoopType _loopType;

        /// <summary>
        /// The length of one loop.
        /// </summary>
        public abstract float Duration();

        internal abstract void Render(float pTime);

        /// <summary>
        /// -1 loops forever; Yoyo plays forward, then back.
        /// </summary>
        public Tween SetLoops(int pLoops, LoopType pLoopType)
        {
            _loops = pLoops;
            _loopType = pLoopType;
            return this;
        }

        /// <summary>
        /// The end becomes the start value plus the given one.
        /// </summary>
        public Tween SetRelative()
        {
            _relative = true;
            return this;
        }

        internal bool IsComplete => _loops > 0 && _elapsed >= Duration() * _loops;

        /// <summary>
        /// Shows the tween at that time since its start, loops included.
        /// </summary>
        internal void Goto(float pTime)
        {
            float duration = Duration();
            float local = Math.Max(0, pTime);
            int loop = duration > 0 ? (int)(local / duration) : 0;
            local -= loop * duration;
            if (_loops > 0 && loop >= _loops)
            {
                loop = _loops - 1;
                local = duration;
            }

            Render(_loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local);
            _started = true;
        }
    }

    /// <summary>
    /// Tweens a value from what the getter gives when it starts to the end value.
    /// </summary>
    public sealed class Tweener : Tween
    {
        private readonly Func<Vector3> _getter;
        private readonly Action<Vector3> _setter;
        private readonly Vector3 _endValue;
        private readonly float _duration;
        private Vector3 _from;
        private Vector3 _to;

        internal Tweener(Func<Vector3> pGetter, Action<Vector3> pSetter, Vector3 pEndValue, float pDuration)
        {
            _getter = pGetter;
            _setter = pSetter;
            _endValue = pEndValue;
            _duration = pDuration;
        }

        public override float Duration() => _duration;

        internal override void Render(float pTime)
        {
            if (!_started)
            {
                _from = _getter();
                _to = _relative ? _from + _endValue : _endValue;
            }

            float t = _duration > 0 ? pTime / _duration : 1;
            _setter(_from + (_to - _from) * (t * (2 - t)));
        }
    }

    /// <summary>
    /// Its tweens run under it, each from its insert time, not alone.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _tweens = new List<Tween>();
        private float _lastInsertTime;

        public override float Duration()
        {
            float duration = 0;
            foreach (Tween t in _tweens)
                duration = Math.Max(duration, t._insertTime + t.Duration() * Math.Max(1, t._loops));
            return duration;
        }

        public Sequence Append(Tween pTween) => Insert(Duration(), pTween);

        public Sequence Join(Tween pTween) => Insert(_lastInsertTime, pTween);

        public Sequence Insert(float pTime, Tween pTween)
        {
            DOTween.Component._tweens.Remove(pTween);
            pTween._insertTime = pTime;
            _lastInsertTime = pTime;
            _tweens.Add(pTween);
            return this;
        }

        internal override void Render(float pTime)
        {
            foreach (Tween t in _tweens)
            {
                if (t._started || pTime >= t._insertTime)
                    t.Goto(pTime - t._insertTime);
            }
        }
    }

    public static class DOTween
    {
        private static DOTweenComponent _component;

        /// <summary>
        /// The hidden component that advances the running tweens, made on first use.
        /// </summary>
        internal static DOTweenComponent Component
        {
            get
            {
                if (_component == null)
                {
                    GameObject holder = new GameObject("[DOTween]");
                    UnityEngine.Object.DontDestroyOnLoad(holder);
                    _component = holder.AddComponent<DOTweenComponent>();
                }
                return _component;
            }
        }

        /// <summary>
        /// Accepted; nothing needs setting up.
        /// </summary>
        public static void Init(bool pRecycleAllByDefault, bool pUseSafeMode, LogBehaviour pLogBehaviour)
        {
        }

        public static Tweener To(Func<Vector3> pGetter, Action<Vector3> pSetter, Vector3 pEndValue, float pDuration)
        {
            return Play(new Tweener(pGetter, pSetter, pEndValue, pDuration));
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        private static T Play<T>(T pTween) where T : Tween
        {
            Component._tweens.Add(pTween);
            return pTween;
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> _tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween t in _tweens.ToArray())
            {
                t._elapsed += Time.deltaTime;
                t.Goto(t._elapsed);
                if (t.IsComplete)
                    _tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform pTarget, Vector3 pEndValue, float pDuration)
        {
            return DOTween.To(() => pTarget.position, v => pTarget.position = v, pEndValue, pDuration);
        }

        public static Tweener DOMoveX(this Transform pTarget, float pEndValue, float pDuration)
        {
            return Axis(() => pTarget.position.x, x => pTarget.position = new Vector3(x, pTarget.position.y, pTarget.position.z), pEndValue, pDuration);
        }

        public static Tweener DOMoveY(this Transform pTarget, float pEndValue, float pDuration)
        {
            return Axis(() => pTarget.position.y, y => pTarget.position = new Vector3(pTarget.position.x, y, pTarget.position.z), pEndValue, pDuration);
        }

        public static Tweener DORotate(this Transform pTarget, Vector3 pEndValue, float pDuration)
        {
            return DOTween.To(() => pTarget.eulerAngles, v => pTarget.eulerAngles = v, pEndValue, pDuration);
        }

        public static Tweener DOScaleY(this Transform pTarget, float pEndValue, float pDuration)
        {
            return Axis(() => pTarget.localScale.y, y => pTarget.localScale = new Vector3(pTarget.localScale.x, y, pTarget.localScale.z), pEndValue, pDuration);
        }

        /// <summary>
        /// A tween of one axis only, carried in x.
        /// </summary>
        private static Tweener Axis(Func<float> pGetter, Action<float> pSetter, float pEndValue, float pDuration)
        {
            return DOTween.To(() => new Vector3(pGetter(), 0, 0), v => pSetter(v.x), new Vector3(pEndValue, 0, 0), pDuration);
        }
    }
}
