// Stands in for DOTween's Tween / Tweener / Sequence and its tween manager: tweens are ticked by a hidden
// DontDestroyOnLoad "[DOTween]" object (scaled time, or unscaled after SetUpdate(true)), with delay, loops
// (Restart, Yoyo, Incremental), ease, callbacks and nested sequence timing. Sequences play linearly
// (no ease of their own), LoopType.Incremental plays like Restart inside sequences, and every UpdateType
// is ticked in Update.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract partial class Tween
    {
        public float timeScale = 1f;
        /// <summary>
        /// Only OnStart, OnUpdate and OnComplete exist in this stub, whereas DOTween also offers
        /// OnPlay, OnPause, OnRewind, OnStepComplete, OnKill and more. For example, a tween played
        /// backwards to its start just stops here, without the OnRewind that DOTween raises.
        /// </summary>
        public TweenCallback onStart, onUpdate, onComplete;
        internal object target;
        internal float duration, delay, elapsedDelay, elapsed, amplitude = 1.70158f, period;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool active = true, isPlaying = true, isComplete, isBackwards, isIndependentUpdate, autoKill = true, startupDone, playedOnce;
        internal Sequence sequenceParent;

        protected Tween() => TweenManager.Add(this);

        public float fullPosition
        {
            get => elapsed;
            set => Goto(value, UpdateMode.Goto);
        }

        internal float FullDuration => duration <= 0 ? 0 : loops < 0 ? float.PositiveInfinity : duration * loops;

        internal virtual void Startup() { }

        // Renders the position `to` (one loop's time, already mirrored for Yoyo) coming from `from`.
        internal abstract void Render(float from, float to, int loop, UpdateMode mode);

        internal void Tick(float dt)
        {
            dt *= timeScale;
            if (isBackwards)
            {
                Goto(elapsed - dt, UpdateMode.Update);
                if (elapsed <= 0) isPlaying = false;
                return;
            }
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            Goto(elapsed + dt, UpdateMode.Update);
        }

        internal void Goto(float to, UpdateMode mode)
        {
            if (!active) return;
            to = Math.Clamp(to, 0, FullDuration);
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            if (mode == UpdateMode.Update && !playedOnce)
            {
                playedOnce = true;
                onStart?.Invoke();
            }
            var (fromLoop, fromPos) = Split(elapsed);
            var (toLoop, toPos) = Split(to);
            elapsed = to;
            if (toLoop > fromLoop)
            {
                // Finish the loop that was running, then start the new one from its beginning.
                Render(Mirror(fromLoop, fromPos), Mirror(fromLoop, duration), fromLoop, mode);
                if (loopType != LoopType.Yoyo) Render(duration, 0, toLoop, UpdateMode.IgnoreOnUpdate);
                fromPos = 0;
                fromLoop = toLoop;
            }
            Render(Mirror(fromLoop, fromPos), Mirror(toLoop, toPos), toLoop, mode);
            // A callback may have killed or moved this tween.
            if (!active || elapsed != to) return;
            if (mode != UpdateMode.IgnoreOnUpdate) onUpdate?.Invoke();
            if (to < FullDuration)
            {
                isComplete = false;
                return;
            }
            if (isComplete) return;
            isComplete = true;
            isPlaying = false;
            onComplete?.Invoke();
            if (autoKill && isComplete && sequenceParent == null) KillTween(false);
        }

        private (int loop, float position) Split(float t)
        {
            if (duration <= 0) return (0, 0);
            if (t >= FullDuration) return (loops - 1, duration);
            var loop = (int)(t / duration);
            return (loop, t - loop * duration);
        }

        private float Mirror(int loop, float position) => loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - position : position;

        internal void KillTween(bool complete)
        {
            if (!active || sequenceParent != null) return;
            if (complete) CompleteTween(true);
            Deactivate();
        }

        internal virtual void Deactivate() => active = false;

        internal void CompleteTween(bool withCallbacks)
        {
            if (!active || sequenceParent != null || loops < 0) return;
            elapsedDelay = delay;
            isBackwards = false;
            Goto(FullDuration, withCallbacks ? UpdateMode.GotoWithCallbacks : UpdateMode.Goto);
        }

        internal void RestartTween(bool includeDelay, float changeDelayTo)
        {
            if (!active || sequenceParent != null) return;
            if (changeDelayTo >= 0) delay = changeDelayTo;
            elapsedDelay = includeDelay ? 0 : delay;
            isBackwards = false;
            Goto(0, UpdateMode.Goto);
            // A completed tween plays again and completes anew, a zero-length one on its next update.
            isComplete = false;
            isPlaying = true;
        }

        internal float Eased(float position)
        {
            if (duration <= 0) return 1;
            return EaseFunctions.Evaluate(ease, position / duration, amplitude, period, curve);
        }
    }

    public abstract partial class Tweener : Tween
    {
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);

        internal abstract void SetFrom();
    }

    public sealed partial class Sequence : Tween
    {
        private List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        internal float lastInsert;

        internal void Insert(float at, Tween tween)
        {
            // A nested tween's delay becomes time in the sequence; infinite loops become one.
            at += tween.delay;
            tween.delay = tween.elapsedDelay = 0;
            if (tween.loops < 0) tween.loops = 1;
            tween.sequenceParent = this;
            lastInsert = at;
            items.Add((at, tween, null));
            duration = Math.Max(duration, at + tween.FullDuration);
        }

        internal void AddCallback(float at, TweenCallback callback)
        {
            items.Add((at, null, callback));
            duration = Math.Max(duration, at);
        }

        internal override void Startup() => items = items.OrderBy(i => i.at).ToList();

        internal override void Render(float from, float to, int loop, UpdateMode mode)
        {
            if (from == to && duration > 0) return;
            var forward = to >= from;
            var callbacks = mode == UpdateMode.Update || mode == UpdateMode.GotoWithCallbacks;
            foreach (var (at, tween, callback) in forward ? items : Enumerable.Reverse(items))
            {
                if (!active) return;
                if (tween == null)
                {
                    var crossed = forward ? at <= to && (at > from || at == 0 && from == 0) : at < from && at >= to;
                    if (callbacks && crossed) callback();
                }
                else if (Math.Max(from, to) >= at && Math.Min(from, to) <= at + tween.FullDuration)
                {
                    tween.Goto(to - at, mode);
                }
            }
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (var item in items) item.tween?.Deactivate();
        }
    }

    // Ticks every running tween once a frame; made on the first tween and again after an engine reset
    // (whose tweens it drops).
    internal static partial class TweenManager
    {
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static DOTweenComponent ticker;

        internal static void Add(Tween tween)
        {
            if (ticker == null)
            {
                Tweens.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                ticker = go.AddComponent<DOTweenComponent>();
            }
            Tweens.Add(tween);
        }

        internal static IEnumerable<Tween> Running => Tweens.Where(t => t.active && t.sequenceParent == null);

        internal static void Update()
        {
            foreach (var tween in Running.ToArray())
                if (tween.active && tween.isPlaying)
                    tween.Tick(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            Tweens.RemoveAll(t => !t.active || t.sequenceParent != null);
        }
    }

    internal partial class DOTweenComponent : MonoBehaviour
    {
        private void Update() => TweenManager.Update();
    }
}

namespace DG.Tweening.Core.Enums
{
    // How a position change fires callbacks: Update (ticking: OnStart, sequence callbacks), Goto (Complete,
    // Restart), GotoWithCallbacks (Complete(true)), IgnoreOnUpdate (set silently, no OnUpdate).
    internal enum UpdateMode
    {
        Update,
        Goto,
        GotoWithCallbacks,
        IgnoreOnUpdate
    }
}
