// The stand-in's coroutine scheduler and Invoke timers (part of the player loop).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static partial class Engine
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName)
        {
            var m = FindMethod(owner.GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = Call(() => m.Invoke(owner, null)) as IEnumerator;
            return StartCoroutine(owner, e, methodName);
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
            if (co.child != null) StopCoroutine(co.child);
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in new List<Coroutine>(coroutines)) if (co.owner == owner && co.routine == routine) StopCoroutine(co);
        }
        internal static void StopCoroutine(MonoBehaviour owner, string methodName)
        {
            foreach (var co in new List<Coroutine>(coroutines)) if (ReferenceEquals(co.owner, owner) && co.methodName == methodName) StopCoroutine(co);
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in new List<Coroutine>(coroutines)) if (ReferenceEquals(co.owner, owner)) StopCoroutine(co);
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        static void Step(Coroutine co)
        {
            if (co.done) return;
            bool more = false;
            Call(() => { more = co.routine.MoveNext(); });
            if (co.done) return;
            if (!more) { co.done = true; coroutines.Remove(co); return; }
            co.yieldFrame = frameCount;
            co.child = null;
            object y = co.routine.Current;
            co.wait = y;
            if (y is IEnumerator nested)
            {
                var child = new Coroutine { owner = co.owner, routine = nested };
                co.child = child;
                co.wait = child;
                coroutines.Add(child);
                Step(child);
            }
            else if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            switch (w)
            {
                case null: return co.yieldFrame < frameCount;
                case WaitForSeconds _: return Time.time + 1e-5f >= co.resumeTime && co.yieldFrame < frameCount;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                // Any other yield, WaitForFixedUpdate among them, resumes on the next frame's
                // normal pass, whereas Unity resumes WaitForFixedUpdate right after the physics
                // step and FixedUpdate.
                default: return co.yieldFrame < frameCount;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in new List<Coroutine>(coroutines))
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { StopCoroutine(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));

        static void RunInvokes()
        {
            for (int i = 0; i < timers.Count; i++)
                if (timers[i].time <= Time.time + 1e-5f) { var a = timers[i].action; timers.RemoveAt(i--); Call(a); }
            for (int i = 0; i < invokes.Count; i++)
            {
                var (owner, method, time) = invokes[i];
                if (owner.destroyed) { invokes.RemoveAt(i--); continue; }
                // If the behaviour lacks the method, Send returns null and nothing is logged,
                // whereas Unity logs an error that the invoked method couldn't be called.
                if (time <= Time.time + 1e-5f) { invokes.RemoveAt(i--); Send(owner, method); }
            }
        }

        static readonly List<(Action action, float time)> timers = new List<(Action, float)>();
        /// <summary>Runs an action after this much game time (the stand-ins' own delays).</summary>
        public static void After(float seconds, Action a) => timers.Add((a, Time.time + seconds));

        /// <summary>Runs an action at the end of this frame.</summary>
        public static void AtEndOfFrame(Action a) => endOfFrameActions.Add(a);
    }
}
