// Stand-in for Unity 4 coroutines and yield instructions: Coroutine, WaitForSeconds (scaled
// Time.time), WaitForEndOfFrame, AsyncOperation; the scheduler that PlayerLoop runs each frame
// (null or any other object = next frame, a nested Coroutine = until it finishes, WWW and
// AsyncOperation = until isDone), and Invoke/InvokeRepeating by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal bool m_Stopped;
        internal int m_WaitFrame;
        internal float m_WaitTime;
        internal object m_WaitFor;
        internal int m_EndOfFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always done, with progress 1, in this stub, so a coroutine that yields one resumes on
        /// the next frame; Unity reports the real state of the load.
        /// </summary>
        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }
    }

    internal static class Coroutines
    {
        private sealed class PendingInvoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float time;
            internal float repeatRate;
        }

        private static readonly List<Coroutine> s_Running = new List<Coroutine>();
        private static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            s_Running.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            if (co.m_Done || co.m_Stopped)
            {
                return;
            }
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.m_Stopped)
            {
                return;
            }
            if (!more)
            {
                Finish(co);
                return;
            }
            Wait(co, co.m_Routine.Current);
        }

        private static void Wait(Coroutine co, object instruction)
        {
            int frame = Time.frameCount;
            co.m_WaitFrame = frame + 1;
            co.m_WaitTime = 0f;
            co.m_WaitFor = null;
            co.m_EndOfFrame = -1;
            if (instruction is WaitForSeconds)
            {
                co.m_WaitTime = Time.time + ((WaitForSeconds)instruction).m_Seconds;
            }
            else if (instruction is WaitForEndOfFrame)
            {
                co.m_EndOfFrame = PlayerLoop.s_InFrame && !PlayerLoop.s_InEndOfFrame ? frame : frame + 1;
            }
            else if (instruction is Coroutine)
            {
                if (!((Coroutine)instruction).m_Done)
                {
                    co.m_WaitFor = instruction;
                }
            }
            else if (instruction is WWW || instruction is AsyncOperation)
            {
                co.m_WaitFor = instruction;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.m_Done = true;
            foreach (Coroutine waiter in s_Running.ToArray())
            {
                if (waiter.m_WaitFor == co && !waiter.m_Done && !waiter.m_Stopped)
                {
                    waiter.m_WaitFor = null;
                    Step(waiter);
                }
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (endOfFrame)
            {
                return co.m_EndOfFrame >= 0 && co.m_EndOfFrame <= Time.frameCount;
            }
            if (co.m_EndOfFrame >= 0 || co.m_WaitFrame > Time.frameCount || co.m_WaitTime > Time.time)
            {
                return false;
            }
            if (co.m_WaitFor is Coroutine)
            {
                return false;
            }
            if (co.m_WaitFor is WWW)
            {
                return ((WWW)co.m_WaitFor).isDone;
            }
            if (co.m_WaitFor is AsyncOperation)
            {
                return ((AsyncOperation)co.m_WaitFor).isDone;
            }
            return true;
        }

        // Resumes the coroutines whose wait is over (endOfFrame: those waiting for the frame end).
        internal static void Resume(bool endOfFrame)
        {
            s_Running.RemoveAll(co => co.m_Done || co.m_Stopped);
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done || co.m_Stopped)
                {
                    continue;
                }
                if (!Object.IsAlive(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    co.m_Stopped = true;
                    continue;
                }
                if (Ready(co, endOfFrame))
                {
                    Step(co);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running)
            {
                if (co.m_Owner == (object)owner)
                {
                    co.m_Stopped = true;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            s_Invokes.Add(new PendingInvoke { owner = owner, method = method, time = Time.time + time, repeatRate = repeatRate });
        }

        internal static void RunInvokes()
        {
            foreach (PendingInvoke invoke in s_Invokes.ToArray())
            {
                if (!Object.IsAlive(invoke.owner))
                {
                    s_Invokes.Remove(invoke);
                    continue;
                }
                if (invoke.time > Time.time)
                {
                    continue;
                }
                if (invoke.repeatRate > 0f)
                {
                    invoke.time += invoke.repeatRate;
                }
                else
                {
                    s_Invokes.Remove(invoke);
                }
                MethodInfo method = Messages.Find(invoke.owner.GetType(), invoke.method, false, null);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + invoke.owner.GetType().Name + "." + invoke.method + " couldn't be called.");
                    continue;
                }
                Messages.Invoke(invoke.owner, method, null);
            }
        }

        internal static void Reset()
        {
            foreach (Coroutine co in s_Running)
            {
                co.m_Stopped = true;
            }
            s_Running.Clear();
            s_Invokes.Clear();
        }
    }
}
