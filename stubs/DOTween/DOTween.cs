// Stand-in for DOTween's DOTween class: keeps the live tweens and a hidden runner object whose Update advances them each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        static DOTween() => Host.HostReset += () => { tweens.Clear(); runner = null; };

        /// <summary>
        /// DOTween's Init takes recycling, safe-mode and log options and returns an IDOTweenInit;
        /// this one takes nothing and returns nothing.
        /// </summary>
        public static void Init() => EnsureRunner();
        public static Sequence Sequence() => Add(new DG.Tweening.Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureRunner();
            tweens.Add(t);
            return t;
        }
        internal static void Remove(Tween t) { t.killed = true; tweens.Remove(t); }

        static void EnsureRunner()
        {
            if (runner != null) return;
            runner = new GameObject("[DOTween]");
            runner.AddComponent<Core.DOTweenComponent>();
            Object.DontDestroyOnLoad(runner);
        }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || !t.playing) continue;
                if (t.TargetGone) { Remove(t); continue; }
                try { t.Tick(dt); }
                catch (System.Exception e) { Debug.LogWarning("DOTween: tween killed after an error: " + e.Message); Remove(t); }
            }
        }
    }

    namespace Core
    {
        sealed class DOTweenComponent : MonoBehaviour
        {
            void Update() => DOTween.Update(Time.deltaTime);
        }
    }
}
