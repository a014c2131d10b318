// Part of the stand-in for the Unity engine: coroutines and the yield instructions they wait on
// (null = next frame, WaitForSeconds, WaitForEndOfFrame, another coroutine or IEnumerator, a WWW).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;                 // the routine it was started with
        internal string methodName;                   // set when started by name
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();  // nested IEnumerators run inline
        internal bool finished;

        // What it waits for before its next step.
        internal int resumeFrame;                     // not before this frame
        internal double resumeTime;                   // not before this Time.time
        internal bool atEndOfFrame;
        internal Coroutine waitCoroutine;
        internal WWW waitWWW;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine '" + (methodName ?? routine.GetType().Name) + "' couldn't be started because the game object '"
                    + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            c.stack.Push(routine);
            running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner == (object)owner && !c.finished && match(c)) Finish(c);
            }
        }

        internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

        internal static void Clear()
        {
            running.Clear();
        }

        private static void Finish(Coroutine c)
        {
            c.finished = true;
            running.Remove(c);
        }

        // Runs the coroutines that are due: atEndOfFrame false for the pass after Update,
        // true for the pass at the end of the frame.
        internal static void RunDue(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished) continue;
                if (c.owner.destroyed) { Finish(c); continue; }
                if (c.atEndOfFrame != endOfFrame || Time.frameCount < c.resumeFrame) continue;
                if (Time.exactTime < c.resumeTime) continue;
                if (c.waitCoroutine != null && !c.waitCoroutine.finished) continue;
                if (c.waitWWW != null && !c.waitWWW.isDone) continue;
                Step(c);
            }
        }

        // Runs the coroutine up to its next yield and notes what that yield waits for.
        private static void Step(Coroutine c)
        {
            c.atEndOfFrame = false;
            c.waitCoroutine = null;
            c.waitWWW = null;
            c.resumeTime = 0;
            c.resumeFrame = Time.frameCount + 1;
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    if (!c.finished) Finish(c);
                    return;
                }
                if (c.finished) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (yielded is WaitForSeconds wait)
                {
                    c.resumeTime = Time.exactTime + wait.seconds;
                }
                else if (yielded is WaitForEndOfFrame)
                {
                    c.atEndOfFrame = true;
                    c.resumeFrame = PlayerLoop.InFrame ? Time.frameCount : Time.frameCount + 1;
                }
                else if (yielded is Coroutine other)
                {
                    c.waitCoroutine = other;
                }
                else if (yielded is WWW www)
                {
                    c.waitWWW = www;
                }
                return;
            }
        }
    }
}
