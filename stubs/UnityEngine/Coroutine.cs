// Stands in for the Unity engine's yield instructions: Coroutine (a running routine that another
// can wait on), WaitForSeconds, WaitForEndOfFrame and WaitForFixedUpdate.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        /// <summary>What the routine waits on: null (next frame), a YieldInstruction, a WWW or a Coroutine.</summary>
        internal object m_Wait;
        internal int m_WaitFrame;
        internal double m_WaitUntil;
        internal int m_Seq;

        internal Coroutine() { }
    }
}
