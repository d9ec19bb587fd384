// Stand-in for DOTween's entry points (DG.Tweening): DOTween.To and the by-id commands, DOVirtual,
// and the Set*/On* settings and Kill/Rewind/... controls on tweens. Like DOTween's, the extension
// methods do nothing on a null or killed tween.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Tweens.Float(null, getter, setter, endValue, duration, false);

        // By id (or target): each returns how many tweens it acted on.
        public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1)
            => TweenManager.ForEach(targetOrId, t => t.DoRestart(includeDelay, changeDelayTo));
        public static int Rewind(object targetOrId, bool includeDelay = true)
            => TweenManager.ForEach(targetOrId, t => t.DoRewind(includeDelay));
        public static int Pause(object targetOrId)
            => TweenManager.ForEach(targetOrId, t => t.DoPause());
        public static int PlayForward(object targetOrId)
            => TweenManager.ForEach(targetOrId, t => t.DoPlay(false));
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after delay seconds (a tween of that length; Kill(true) calls it at once).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
            => new CallbackTween(delay) { onComplete = callback };
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (Usable(t)) t.ease = ease; return t; }
        /// <summary>loops -1 = forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (Usable(t)) { t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops; t.loopType = loopType; }
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (Usable(t)) t.delay = delay; return t; }
        /// <summary>The target jumps to the given value now; the tween runs from there to the value it had.</summary>
        public static T From<T>(this T t) where T : Tweener { if (Usable(t) && !t.started) t.MakeFrom(); return t; }

        // Callbacks run through Engine.Call: an exception is logged and the tweens go on.
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (Usable(t)) t.onComplete = action; return t; }
        /// <summary>Every update while it plays, after the value is set.</summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (Usable(t)) t.onUpdate = action; return t; }
        /// <summary>At the end of each loop (the last one too).</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (Usable(t)) t.onStepComplete = action; return t; }
        /// <summary>When it starts playing after its delay, and each time it plays again after a pause or rewind.</summary>
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (Usable(t)) t.onPlay = action; return t; }

        static bool Usable(Tween t) => t != null && t.active;
    }

    public static class TweenExtensions
    {
        /// <summary>complete: jumps to the end and calls OnComplete first.</summary>
        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
        /// <summary>Back to the start values, paused.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true) => t?.DoRewind(includeDelay);
        /// <summary>Plays backwards to the start (skipping finished loops), then pauses.</summary>
        public static void SmoothRewind(this Tween t) => t?.DoSmoothRewind();
        /// <summary>True while it plays or waits out its delay; false when paused, complete, rewound or killed.</summary>
        public static bool IsPlaying(this Tween t) => t != null && t.Running;
    }
}
