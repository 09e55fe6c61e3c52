// Stand-in for DOTween's Tween, Tweener and Sequence: tweens with ease, loops (restart) and relative values, nested in sequences.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Tween also has callbacks such as OnComplete and OnUpdate, plus Pause and Restart,
    /// none of which exist here.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal bool isRelative, playing = true, started, killed, nested;
        internal float elapsed, seqStart, seqPos = -1;
        internal int curLoop = -1;

        internal float FullDuration => duration * (loops < 0 ? 1 : loops);
        internal abstract bool TargetGone { get; }
        internal abstract void Startup();
        internal abstract void Rewind();
        internal abstract void Render(float pos);

        internal void Start() { if (!started) { started = true; Startup(); } }

        internal void GotoFull(float full)
        {
            if (duration <= 0) { Render(0); return; }
            int n = loops < 0 ? int.MaxValue : loops;
            int loop = (int)(full / duration);
            float pos = loop >= n ? duration : full - loop * duration;
            if (loop >= n) loop = n - 1;
            if (loop > curLoop && curLoop >= 0) Render(duration);
            curLoop = loop;
            Render(pos);
        }

        internal void Tick(float dt)
        {
            Start();
            elapsed += dt;
            bool done = loops >= 0 && elapsed >= FullDuration;
            GotoFull(done ? FullDuration : elapsed);
            if (done) DOTween.Remove(this);
        }
    }

    public sealed class Tweener : Tween
    {
        internal readonly UnityEngine.Object target;
        internal Action startup;
        internal Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration) { this.target = target; this.duration = duration; }
        internal override bool TargetGone => target is not null && target == null;
        internal override void Startup() => startup?.Invoke();
        internal override void Rewind() { curLoop = -1; if (started) apply(0f); }
        internal override void Render(float pos) => apply(duration > 0 ? Eases.Evaluate(ease, pos / duration) : 1f);
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        internal Sequence() { ease = Ease.Linear; }
        internal override bool TargetGone => items.Any(i => i.TargetGone);
        internal override void Startup() { }

        public Sequence Append(Tween t)
        {
            if (t == null || started || t.nested || t.killed || t == this) return this;
            DOTween.Remove(t);
            t.killed = false;
            t.nested = true;
            if (t.loops < 0) t.loops = 1;
            t.seqStart = duration;
            duration += t.FullDuration;
            items.Add(t);
            return this;
        }

        internal override void Rewind()
        {
            curLoop = -1;
            RewindAfter(float.NegativeInfinity);
        }

        // Rewinds, last first, the started items that begin after sequence position p.
        void RewindAfter(float p)
        {
            for (int i = items.Count - 1; i >= 0; i--)
                if (items[i].started && items[i].seqPos >= 0 && p < items[i].seqStart) { items[i].Rewind(); items[i].seqPos = -1; }
        }

        internal override void Render(float pos)
        {
            float p = duration > 0 ? Eases.Evaluate(ease, pos / duration) * duration : duration;
            RewindAfter(p);
            foreach (var it in items)
            {
                if (p < it.seqStart) continue;
                float local = Math.Min(p - it.seqStart, it.FullDuration);
                if (!it.started && isRelative) it.isRelative = true;
                it.Start();
                if (local != it.seqPos) { it.seqPos = local; it.GotoFull(local); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }
        /// <summary>
        /// Only restart loops exist here, because there is no LoopType overload, so DOTween's Yoyo
        /// and Incremental loops cannot be set. -1 or lower means infinite.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.started) t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null && !t.started) t.isRelative = isRelative;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (t != null && !t.killed) t.playing = true; return t; }
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.nested) return;
            if (complete) { t.Start(); t.Render(t.duration); }
            DOTween.Remove(t);
        }
    }
}
