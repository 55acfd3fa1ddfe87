// Stands in for the Unity engine's MonoBehaviour: the base of every script. The life-cycle calls
// (Awake, OnEnable, Start, Update, ...) come from Player; this class holds the script's coroutines
// and its calls by name (Invoke).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableCalled;

        public bool useGUILayout { get; set; } = true;

        /// <summary>Runs the routine up to its first yield now, then on from frame to frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Player.FindMethod(GetType(), methodName, value);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return routine == null ? null : Player.StartCoroutine(this, routine, methodName);
        }

        /// <summary>Stops the coroutines of this script started by that method name.</summary>
        public void StopCoroutine(string methodName) { Player.StopCoroutines(this, c => c.m_MethodName == methodName); }

        public void StopCoroutine(IEnumerator routine) { Player.StopCoroutines(this, c => c.m_Routine == routine); }

        public void StopCoroutine(Coroutine routine) { Player.StopCoroutines(this, c => c == routine); }

        public void StopAllCoroutines() { Player.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Player.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }

        public bool IsInvoking() { return Player.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Player.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
