// Stand-in for the engine's delayed calls: MonoBehaviour.Invoke, InvokeRepeating and CancelInvoke.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Invokes
    {
        sealed class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;         // scaled time
            public float repeatRate;   // <= 0: once
            public bool cancelled;
        }

        static readonly List<Pending> pending = new List<Pending>();

        internal static void Reset() => pending.Clear();

        internal static void Add(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            if (Messages.Find(owner.GetType(), methodName, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            pending.Add(new Pending { owner = owner, method = methodName, due = Time.s_Time + time, repeatRate = repeatRate });
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Pending p in pending)
                if (ReferenceEquals(p.owner, owner) && (methodName == null || p.method == methodName)) p.cancelled = true;
            pending.RemoveAll(p => p.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (Pending p in pending)
                if (!p.cancelled && ReferenceEquals(p.owner, owner) && (methodName == null || p.method == methodName)) return true;
            return false;
        }

        // Calls what is due; a repeating call is due again after its rate.
        internal static void Run()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.cancelled) continue;
                if (Object.IsNull(p.owner)) { p.cancelled = true; continue; }
                if (Time.s_Time + 1e-6 < p.due) continue;
                if (p.repeatRate > 0f) p.due += p.repeatRate;
                else p.cancelled = true;
                MethodInfo m = Messages.Find(p.owner.GetType(), p.method, 0);
                Messages.Call(p.owner, m);
            }
            pending.RemoveAll(p => p.cancelled);
        }
    }
}
