// Stand-in for DOTween's core (DG.Tweening, DG.Tweening.Core, DG.Tweening.Plugins.Options): tweens,
// eases and loop types, and the hidden [DOTween] object whose Update steps every running tween by
// Time.deltaTime, so tweens play on the stand-in's simulated time. As with DOTween's safe mode, a
// tween whose target was destroyed is killed silently.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using StandIn;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The eases the game uses, numbered as in DOTween so serialized values keep their meaning.</summary>
    public enum Ease { Unset = 0, Linear = 1, InOutSine = 4, InQuad = 5, OutQuad = 6, InOutQuad = 7, InCubic = 8, OutCubic = 9, OutQuart = 12, InBack = 26, OutBack = 27, InOutBack = 28, OutBounce = 30 }
    public enum LoopType { Restart, Yoyo, Incremental }
    /// <summary>Fast: shortest way; FastBeyond360: the euler difference as given; *AxisAdd: adds the euler angles to the start rotation.</summary>
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    /// <summary>
    /// A running tween. Time goes 0..duration per loop (after the delay); each update sets the
    /// target to start + change * k, where k is the eased progress (plus the loop number when
    /// loops are Incremental; mirrored on the way back of a Yoyo loop).
    /// </summary>
    public abstract class Tween
    {
        internal object id, target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal TweenCallback onPlay, onUpdate, onStepComplete, onComplete;

        internal bool active = true;      // false once killed
        internal bool playing = true;     // playing (or waiting out its delay); false when paused, complete or rewound
        internal bool backwards, complete;
        internal bool started;            // start values read: on the first update after the delay, or by From
        bool playDue = true;              // OnPlay fires when it next plays past its delay
        // Times are summed in double, so 60 frames of 1/60 s make a whole second.
        double delayElapsed;
        double elapsed;                   // time into the tween over all its loops, delay excluded
        const double Epsilon = 1e-5;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            TweenManager.Add(this);
        }

        /// <summary>Reads the start values from the target.</summary>
        internal abstract void ReadStart();
        /// <summary>Sets the target to start + change * k.</summary>
        internal abstract void Apply(float k);

        internal bool TargetGone => target is UnityEngine.Object o && o == null;

        // ------------------------------------------------------------------ stepping

        internal void Step(float dt)
        {
            if (!playing) return;
            double step = dt;
            if (!backwards && delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - Epsilon) return;
                step = Math.Max(0, delayElapsed - delay);
                delayElapsed = delay;
            }
            if (!started && !Startup()) return;
            if (playDue)
            {
                playDue = false;
                Fire(onPlay);
                if (!active || !playing) return;
            }
            if (backwards) { StepBack(step); return; }

            double before = elapsed;
            elapsed += step;
            bool done = loops >= 0 && (duration <= 0 || elapsed >= (double)duration * loops - Epsilon);
            if (done) elapsed = Math.Max(duration, 0f) * (double)loops;
            if (!Show(done ? Progress(LastLoop, 1f) : ProgressAt(elapsed))) return;
            Fire(onUpdate);
            int steps = (done ? loops : LoopsDone(elapsed)) - LoopsDone(before);
            for (int i = 0; i < steps && active; i++) Fire(onStepComplete);
            if (done && active) Finish();
        }

        void StepBack(double dt)
        {
            elapsed -= dt;
            bool rewound = elapsed <= Epsilon;
            if (rewound) elapsed = 0;
            if (!Show(ProgressAt(elapsed))) return;
            Fire(onUpdate);
            if (rewound) playing = false;
        }

        void Finish()
        {
            complete = true;
            playing = false;
            Fire(onComplete);
            if (active && autoKill && complete) KillNow();
        }

        int LoopsDone(double time) => duration <= 0 ? 0 : (int)Math.Floor(time / duration + Epsilon);
        int LastLoop => Math.Max(loops, 1) - 1;

        /// <summary>k at this time (a zero-length tween is only ever shown here at its start).</summary>
        float ProgressAt(double time)
        {
            if (duration <= 0) return 0f;
            int loop = LoopsDone(time);
            if (loops > 0 && loop >= loops) loop = loops - 1;
            return Progress(loop, Mathf.Clamp01((float)((time - (double)loop * duration) / duration)));
        }

        float Progress(int loop, float t)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            float k = Eases.Evaluate(ease, t);
            return loopType == LoopType.Incremental ? loop + k : k;
        }

        /// <summary>Reads the start values; false (and killed) if the target is gone.</summary>
        bool Startup()
        {
            if (!Safely(ReadStart)) return false;
            started = true;
            return true;
        }

        /// <summary>Sets the target at progress k; false (and killed) if the target is gone.</summary>
        internal bool Show(float k) => Safely(() => Apply(k));

        /// <summary>DOTween's safe mode: a destroyed target, or a getter or setter that throws, kills the tween.</summary>
        bool Safely(Action a)
        {
            if (TargetGone) { KillNow(); return false; }
            try { a(); return true; }
            catch (Exception e)
            {
                Engine.Output("[warning] DOTween safe mode: a tween was killed because its target threw " + e.GetType().Name + ": " + e.Message);
                KillNow();
                return false;
            }
        }

        static void Fire(TweenCallback callback)
        {
            if (callback != null) Engine.Call(() => callback());
        }

        // ------------------------------------------------------------------ commands

        internal void KillNow()
        {
            if (!active) return;
            active = false;
            playing = false;
            TweenManager.Remove(this);
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete && !this.complete && (started || Startup()))
            {
                // Infinite loops complete at the end of the loop they are in.
                if (loops >= 0) elapsed = Math.Max(duration, 0f) * (double)loops;
                if (!Show(Progress(loops >= 0 ? LastLoop : LoopsDone(elapsed), 1f))) return;
                this.complete = true;
                playing = false;
                Fire(onComplete);
            }
            KillNow();
        }

        internal bool DoPause()
        {
            if (!active || !playing) return false;
            playing = false;
            return true;
        }

        /// <summary>Plays forward or backward; false if already doing so or nothing is left that way.</summary>
        internal bool DoPlay(bool back)
        {
            if (!active) return false;
            if (back ? elapsed <= 0 : complete) { backwards = back; return false; }
            if (playing && backwards == back) return false;
            backwards = back;
            complete = false;
            if (!playing) playDue = true;
            playing = true;
            return true;
        }

        internal bool DoRewind(bool includeDelay)
        {
            if (!active) return false;
            playing = false;
            backwards = false;
            complete = false;
            playDue = true;
            if (includeDelay) delayElapsed = 0;
            elapsed = 0;
            if (started) Show(ProgressAt(0));
            return active;
        }

        internal bool DoRestart(bool includeDelay, float changeDelayTo)
        {
            if (changeDelayTo >= 0) delay = changeDelayTo;
            if (!DoRewind(true)) return false;
            if (!includeDelay) delayElapsed = delay;
            playing = true;
            return true;
        }

        /// <summary>Plays back to the start, skipping the loops already done (except Incremental ones), then pauses.</summary>
        internal void DoSmoothRewind()
        {
            if (!active) return;
            if (!started) { DoRewind(true); return; }
            if (loopType != LoopType.Incremental && duration > 0)
            {
                int loop = LoopsDone(elapsed);
                if (loops > 0 && loop >= loops) loop = loops - 1;
                double t = Math.Clamp((elapsed - (double)loop * duration) / duration, 0, 1);
                if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
                elapsed = t * duration;
            }
            delayElapsed = delay;
            DoPlay(true);
        }

        internal bool Running => active && playing;
        internal bool Matches(object targetOrId) => targetOrId != null && (Equals(targetOrId, id) || Equals(targetOrId, target));

        /// <summary>From(): the target jumps to the given value now and the tween runs back to the value it had.</summary>
        internal void StartFrom(Action swapStartAndEnd)
        {
            if (!active || !Safely(swapStartAndEnd)) return;
            started = true;
            elapsed = 0;
            Show(ProgressAt(0));
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration) { }
        internal abstract void MakeFrom();
    }

    /// <summary>The DOTween call tweens: DOVirtual.DelayedCall (a tween of its delay's length that only calls back).</summary>
    internal sealed class CallbackTween : Tween
    {
        internal CallbackTween(float duration) : base(null, duration) { ease = Ease.Linear; }
        internal override void ReadStart() { }
        internal override void Apply(float k) { }
    }

    /// <summary>DOTween's ease curves (progress 0..1 to eased 0..1; Back overshoots).</summary>
    internal static class Eases
    {
        const float Overshoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            float u;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: u = t - 1f; return u * u * u + 1f;
                case Ease.OutQuart: u = 1f - t; return 1f - u * u * u * u;
                case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack: u = t - 1f; return u * u * ((Overshoot + 1f) * u + Overshoot) + 1f;
                case Ease.InOutBack:
                    {
                        const float s = Overshoot * 1.525f;
                        u = t * 2f;
                        if (u < 1f) return 0.5f * u * u * ((s + 1f) * u - s);
                        u -= 2f;
                        return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                    }
                case Ease.OutBounce: return OutBounce(t);
                default: return 1f - (1f - t) * (1f - t);   // OutQuad: DOTween's default ease (also for Unset)
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // What kind of value a TweenerCore tweens (type markers in the shortcuts' return types).
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { }
    public struct NoOptions { }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// A tween of a T1 value (the target's), tweened as a T2 (e.g. a rotation tweened as euler
    /// angles). The shortcut that makes it says how to read the start, work out the change and
    /// set the target.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal T2 startValue, endValue, changeValue;
        readonly Func<T2> read;
        readonly Func<T2, T2, T2> changeOf;
        readonly Action<T2, T2, float> write;

        internal TweenerCore(object target, T2 endValue, float duration, Func<T2> read, Func<T2, T2, T2> changeOf, Action<T2, T2, float> write)
            : base(target, duration)
        {
            this.endValue = endValue;
            this.read = read;
            this.changeOf = changeOf;
            this.write = write;
        }

        internal override void ReadStart()
        {
            startValue = read();
            changeValue = changeOf(startValue, endValue);
        }

        internal override void Apply(float k) => write(startValue, changeValue, k);

        internal override void MakeFrom() => StartFrom(() =>
        {
            var now = read();
            startValue = endValue;
            endValue = now;
            changeValue = changeOf(startValue, endValue);
        });
    }

    /// <summary>The hidden [DOTween] object's behaviour: its Update steps every tween.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { if (TweenManager.IsRunner(this)) TweenManager.Update(Time.deltaTime); }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        static TweenManager()
        {
            Engine.ResetSubsystems += () =>
            {
                foreach (var t in tweens) { t.active = false; t.playing = false; }
                tweens.Clear();
                runner = null;
            };
            // A destroyed [DOTween] object is made again before the next frame's updates.
            Engine.BeforeUpdate += () => { if (tweens.Count > 0) EnsureRunner(); };
        }

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            EnsureRunner();
        }

        internal static void Remove(Tween t) => tweens.Remove(t);
        internal static bool IsRunner(DOTweenComponent c) => c == runner;

        static void EnsureRunner()
        {
            if (runner != null && runner.isActiveAndEnabled) return;
            if (runner != null) UnityEngine.Object.DestroyImmediate(runner.gameObject);
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenComponent>();
        }

        /// <summary>Tweens created during this update start with the next one.</summary>
        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetGone) t.KillNow();
                else t.Step(dt);
            }
        }

        /// <summary>Runs the command on every tween with this id or target; returns how many it acted on.</summary>
        internal static int ForEach(object targetOrId, Func<Tween, bool> command)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && t.Matches(targetOrId) && command(t)) n++;
            return n;
        }
    }
}
