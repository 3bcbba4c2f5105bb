// Stands in for UnityEngine's coroutine types: Coroutine, YieldInstruction and the wait instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    /// A running coroutine: a stack of enumerators (nested IEnumerators) owned by a MonoBehaviour.
    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Waiting;   // the current yield value
        internal float m_WakeTime;   // for WaitForSeconds (scaled time)
        internal int m_YieldFrame;   // frame of the last yield: `null` resumes on a later frame
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed partial class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_WaitUntil = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0f) m_WaitUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_WaitUntil) return true;
                m_WaitUntil = -1f;
                return false;
            }
        }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
}
