// Stand-in for DOTween (Demigiant's tween engine): linear Vector3 tweens, loops and sequences, run by the host once per frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
    public enum LoopType { Restart, Yoyo }

    public static class DOTween
    {
        public static bool useSafeMode = true;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;
        static readonly List<Tween> running = new List<Tween>();

        /// <summary>
        /// recycleAllByDefault is ignored and nothing is returned here, whereas DOTween uses it to
        /// set whether tweens are recycled by default and returns a settings object.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            DOTween.useSafeMode = useSafeMode; DOTween.logBehaviour = logBehaviour;
        }
        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
            => Run(new Tweener(getter, setter, endValue, duration, -1, null));
        public static Sequence Sequence() => Run(new Sequence());
        internal static T Run<T>(T t) where T : Tween { running.Add(t); return t; }

        internal static void HostUpdate(float deltaTime)
        {
            foreach (var t in running.ToArray()) if (t.owner == null && !t.done) t.Advance(deltaTime);
            running.RemoveAll(t => t.done || t.owner != null); // nested tweens are run by their sequence
        }
        internal static void HostReset()
        {
            running.Clear(); useSafeMode = true; logBehaviour = LogBehaviour.ErrorsOnly;
        }
    }

    public abstract class Tween
    {
        internal float duration; // one loop
        internal int loops = 1;  // -1: forever
        internal LoopType loopType;
        internal bool relative, started, done, reached;
        internal Sequence owner;
        internal UnityEngine.Object target;
        float elapsed;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);
        internal bool Dead => (object)target != null && !target;
        internal abstract void Capture();
        internal abstract void Apply(float p); // p: 0..1 through one loop

        // Puts the tween at a time since its start; Yoyo plays odd loops (0-based) backwards.
        internal void Goto(float time)
        {
            int n = Math.Max(loops, 1), loop; float p;
            if (duration <= 0) { loop = loops < 0 ? 0 : n - 1; p = 1; }
            else
            {
                loop = (int)Math.Floor(time / duration); p = time / duration - loop;
                if (loops >= 0 && loop >= n) { loop = n - 1; p = 1; }
            }
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p);
        }

        internal void Advance(float dt)
        {
            if (Dead) { done = true; return; }
            try
            {
                if (!started) { started = true; Capture(); }
                elapsed += dt;
                if (elapsed >= FullDuration) { elapsed = FullDuration; done = true; }
                else if (loops < 0 && duration > 0) elapsed %= 2 * duration; // same phase, bounded
                Goto(elapsed);
            }
            catch (Exception) when (DOTween.useSafeMode)
            {
                done = true;
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> get; readonly Action<Vector3> set; readonly Vector3 end;
        readonly int axis; readonly bool angles; // axis -1: whole vector
        Vector3 from, to;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, int axis, UnityEngine.Object target, bool angles = false)
        {
            get = getter; set = setter; end = endValue; this.duration = duration; this.axis = axis; this.target = target; this.angles = angles;
        }

        internal override void Capture()
        {
            from = get();
            to = relative ? from + end : end;
            if (angles && !relative) to = new Vector3(Near(from.x, to.x), Near(from.y, to.y), Near(from.z, to.z));
        }
        static float Near(float a, float b) => a + (((b - a) % 360 + 540) % 360 - 180); // the shorter way round

        internal override void Apply(float p)
        {
            // Moves linearly between the captured start and end, whereas DOTween's own tweens
            // default to an OutQuad ease unless SetEase is called.
            Vector3 v = p >= 1 ? to : p <= 0 ? from : from + (to - from) * p;
            if (axis >= 0)
            {
                Vector3 cur = get();
                if (axis == 0) cur.x = v.x; else if (axis == 1) cur.y = v.y; else cur.z = v.z;
                v = cur;
            }
            set(v);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween t)> items = new List<(float, Tween)>(); // ordered by start
        float lastStart;

        internal Sequence() { }
        public Sequence Append(Tween t) => Add(duration, t, true);
        public Sequence Join(Tween t) => Add(lastStart, t, true);
        public Sequence Insert(float atPosition, Tween t) => Add(atPosition, t, false);
        public float Duration() => duration;

        Sequence Add(float at, Tween t, bool mark)
        {
            if (t == null || started || t.owner != null || t == this) return this;
            if (mark) lastStart = at;
            t.owner = this;
            if (t.loops < 0) t.loops = 1;
            items.Insert(items.FindLastIndex(x => x.at <= at) + 1, (at, t));
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        internal override void Capture()
        {
            foreach (var (_, t) in items) { t.started = true; t.Capture(); }
        }

        internal override void Apply(float p)
        {
            float time = p * duration;
            foreach (var (at, t) in items)
            {
                if (t.Dead || (!t.reached && time < at)) continue; // not yet begun: left alone
                t.reached = true;
                t.Goto(Math.Clamp(time - at, 0, t.FullDuration));
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.owner == null && !t.started) { t.loops = loops; t.loopType = loopType; }
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) => Move(t, endValue, duration, -1);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) => Move(t, new Vector3(endValue, 0, 0), duration, 0);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) => Move(t, new Vector3(0, endValue, 0), duration, 1);
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
            => DOTween.Run(new Tweener(() => t.eulerAngles, e => t.rotation = Quaternion.Euler(e), endValue, duration, -1, t, true));
        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
            => DOTween.Run(new Tweener(() => t.localScale, v => t.localScale = v, new Vector3(0, endValue, 0), duration, 1, t));
        static Tweener Move(Transform t, Vector3 end, float duration, int axis)
            => DOTween.Run(new Tweener(() => t.position, v => t.position = v, end, duration, axis, t));
    }
}
