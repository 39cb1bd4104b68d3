// Stand-in for the engine's coroutine scheduler and yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame, ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal object m_Wait;           // what the top routine yielded
        internal int m_WaitFrame;         // the frame it yielded in
        internal double m_WaitUntil;      // for the timed waits

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_WaitUntil = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0) m_WaitUntil = Time.s_RealTime + waitTime;
                if (Time.s_RealTime + 1e-6 < m_WaitUntil) return true;
                m_WaitUntil = -1;
                return false;
            }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        bool m_AllowSceneActivation = true;
        internal Action m_OnActivate;     // a scene load waits for the next frame and for allowSceneActivation

        public bool isDone => m_IsDone;
        public float progress => m_Progress;
        public bool allowSceneActivation
        {
            get => m_AllowSceneActivation;
            set => m_AllowSceneActivation = value;
        }
        /// <summary>
        /// Handlers added here after Complete has run are never called. Unity instead calls a
        /// handler at once when it is added to an operation that has already completed.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            if (m_IsDone) return;
            m_OnActivate?.Invoke();
            m_Progress = 1f;
            m_IsDone = true;
            completed?.Invoke(this);
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Reset() => running.Clear();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
                // In this case this stub returns a Coroutine that is already marked done, whereas
                // Unity's StartCoroutine returns null.
                co.m_Done = true;
                return co;
            }
            running.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    Finish(co);
                    // a routine that waits on this one goes on at once
                    foreach (Coroutine waiting in running.ToArray())
                        if (ReferenceEquals(waiting.m_Wait, co) && !waiting.m_Done) Step(waiting);
                    return;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_Owner);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return;    // stopped from inside
                if (!more)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds ws) co.m_WaitUntil = Time.s_Time + ws.m_Seconds;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
            running.Remove(co);
        }

        internal enum Phase { Update, EndOfFrame }

        // Resumes the coroutines whose wait is over at this point of the frame.
        internal static void Resume(Phase phase)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.m_Done) continue;
                if (Object.IsNull(co.m_Owner) || !co.m_Owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, phase)) Step(co);
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.m_Wait;
            switch (w)
            {
                case WaitForEndOfFrame _:
                    return phase == Phase.EndOfFrame;
                default:
                    if (phase != Phase.Update) return false;
                    break;
            }
            if (co.m_WaitFrame >= Time.frameCount) return false;
            switch (w)
            {
                case WaitForSeconds _:
                    return Time.s_Time + 1e-6 >= co.m_WaitUntil;
                case Coroutine other:
                    return other.m_Done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in running.ToArray())
                if (co.m_Owner == (object)owner && co.m_Routine == routine) Finish(co);
        }
        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.m_Owner == (object)owner) Finish(routine);
        }
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in running.ToArray())
                if (co.m_Owner == (object)owner && co.m_MethodName == methodName) Finish(co);
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.m_Owner, owner)) Finish(co);
        }
        internal static void StopAll(GameObject go)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.m_Owner?.m_GameObject, go)) Finish(co);
        }
    }
}
