// Stands in for DOTween's TweenSettingsExtensions (fluent settings, sequence building) and TweenExtensions
// (controls: Kill, Complete, Pause, Play, PlayBackwards, Restart, IsPlaying, IsActive).
using UnityEngine;

namespace DG.Tweening
{
    public static partial class TweenSettingsExtensions
    {
        /// <summary>
        /// Settings are written even to a killed tween in this stub; DOTween ignores SetAutoKill,
        /// SetDelay and SetLoops on a tween that is no longer active.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, t.loopType);

        // -1 loops forever; 0 plays once.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.amplitude = amplitude;
            t.period = period;
            return t.SetEase(ease);
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.curve = animCurve;
            return t.SetEase(Ease.INTERNAL_Custom);
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>
        /// updateType is dropped in this stub, so the tween still runs in the normal update;
        /// DOTween would run it in LateUpdate, FixedUpdate or only on manual updates.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween => t.SetUpdate(isIndependentUpdate);

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T From<T>(this T t) where T : Tweener
        {
            t.SetFrom();
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.duration, t);
            return s;
        }

        // Starts together with the tween added before it.
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.lastInsert, t);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            s.AddCallback(atPosition, callback);
            return s;
        }

        public static Sequence PrependCallback(this Sequence s, TweenCallback callback) => s.InsertCallback(0, callback);
    }

    public static partial class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t.KillTween(complete);

        public static void Complete(this Tween t) => t.CompleteTween(false);

        // withCallbacks: also fire the sequence callbacks passed over; OnComplete fires either way.
        public static void Complete(this Tween t, bool withCallbacks) => t.CompleteTween(withCallbacks);

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && (t.isBackwards ? t.elapsed > 0 : !t.isComplete)) t.isPlaying = true;
            return t;
        }

        public static void PlayBackwards(this Tween t)
        {
            t.isBackwards = true;
            t.Play();
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1) => t.RestartTween(includeDelay, changeDelayTo);

        public static bool IsPlaying(this Tween t) => t.active && t.isPlaying;

        public static bool IsActive(this Tween t) => t.active;
    }
}
