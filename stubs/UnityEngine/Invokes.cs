// Part of the stand-in for the Unity engine: MonoBehaviour.Invoke / InvokeRepeating, calls of a
// method by name after a delay (and then at a rate), run by the player loop after Update.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Invokes
    {
        private sealed class Pending
        {
            public MonoBehaviour owner;
            public string methodName;
            public double time;
            public float repeatRate;   // < 0: once
            public bool cancelled;
        }

        private static readonly List<Pending> pending = new List<Pending>();

        internal static void Add(MonoBehaviour owner, string methodName, float delay, float repeatRate)
        {
            pending.Add(new Pending { owner = owner, methodName = methodName, time = Time.exactTime + delay, repeatRate = repeatRate });
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.owner == (object)owner && (methodName == null || p.methodName == methodName))
                {
                    p.cancelled = true;
                    pending.Remove(p);
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (Pending p in pending)
            {
                if (p.owner == (object)owner && (methodName == null || p.methodName == methodName)) return true;
            }
            return false;
        }

        internal static void Clear() { pending.Clear(); }

        internal static void RunDue()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.cancelled) continue;
                if (p.owner.destroyed) { pending.Remove(p); continue; }
                if (Time.exactTime < p.time) continue;
                if (p.repeatRate < 0) pending.Remove(p);
                else p.time += p.repeatRate > 0 ? p.repeatRate : Time.deltaTime;
                if (!Messages.Send(p.owner, p.methodName))
                {
                    Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.methodName + " couldn't be called.");
                }
            }
        }
    }
}
