// Stands in for the Unity engine's player loop (not a Unity type; the host and the tests drive it):
// it keeps the one scene, runs the scripts' life cycle, coroutines, Invoke and deferred Destroy,
// one frame per call, and advances Time a fixed step per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the scene's roots, its awoken scripts, running coroutines, pending Invoke calls and
    /// timed destroys in static lists shared by every call. This state persists from one run to the
    /// next until Reset, which clears all of it except the reflection caches. GameObject and
    /// Component changes reach this class through ComponentAdded, ActiveChanged and EnabledChanged,
    /// which drive Awake, OnEnable and OnDisable. Frame then calls message methods by reflection
    /// through Call, and FindMethod caches those lookups by type, name and argument type. Each pass
    /// over these lists works on a copy, so scripts may add, destroy or stop things while it runs.
    /// </summary>
    public static class Player
    {
        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
        }

        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<Invocation> s_Invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        private static bool s_QuitSent;
        private const double Eps = 1e-5;

        /// <summary>The scene's root GameObjects, in the order they came.</summary>
        public static GameObject[] Roots
        {
            get { return s_Roots.FindAll(g => !g.m_Destroyed).ToArray(); }
        }

        /// <summary>Application.Quit was called: the host stops.</summary>
        public static bool QuitRequested { get { return Application.isQuitting; } }

        /// <summary>Destroys every object and sets the clock, input and random numbers back to the start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray()) DestroyNow(go);
            s_Roots.Clear();
            s_Scripts.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_QuitSent = false;
            Resources.UnloadUnusedAssets();
            Application.ResetState();
            Time.Reset();
            Input.ResetAll();
            Random.ResetAll();
            Animation.ResetAll();
            Physics.ResetAll();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>One frame: Start for new scripts, FixedUpdate steps with their trigger events, Update, coroutines, Invoke,
        /// LateUpdate, end-of-frame coroutines, deferred Destroy; then the clock moves on.</summary>
        public static void Frame()
        {
            RunStarts();
            while (Time.NextFixedStepDue())
            {
                Time.BeginFixedStep();
                try
                {
                    foreach (MonoBehaviour mb in Live()) Call(mb, "FixedUpdate");
                    Physics.SendTriggerEvents();
                    Resume(c => c.m_Wait is WaitForFixedUpdate);
                }
                finally { Time.s_InFixedStep = false; }
            }
            foreach (MonoBehaviour mb in Live()) Call(mb, "Update");
            Resume(c => ReadyInUpdate(c));
            RunInvokes();
            foreach (MonoBehaviour mb in Live()) Call(mb, "LateUpdate");
            Animation.SendEndEvents();
            Resume(c => c.m_Wait is WaitForEndOfFrame);
            // Unity destroys objects after the Update loop and before rendering, so they are
            // already gone when end-of-frame coroutines resume. In this stub, a Destroy made in
            // Update or LateUpdate takes effect only after those coroutines have run.
            RunDestroys();
            if (Application.isQuitting && !s_QuitSent)
            {
                s_QuitSent = true;
                foreach (MonoBehaviour mb in s_Scripts.ToArray()) if (!mb.m_Destroyed) Call(mb, "OnApplicationQuit");
            }
            Input.EndFrame();
            Time.Advance();
        }

        // ---- the scene ----

        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        /// <summary>Every object of the scene, depth first; with includeInactive false only those active in the hierarchy.</summary>
        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (root.m_Destroyed) continue;
                foreach (GameObject go in root.Subtree(includeInactive)) yield return go;
            }
        }

        /// <summary>A node and its descendants that share its activity (children switched off are skipped).</summary>
        private static List<GameObject> Branch(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform c in list[i].transform.m_Children)
                    if (c.gameObject.m_ActiveSelf && !c.m_Destroyed) list.Add(c.gameObject);
            return list;
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Scripts.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject g in Branch(go))
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || c.m_Destroyed) continue;
                    if (nowActive)
                    {
                        if (g.activeInHierarchy) Wake(mb);
                    }
                    else
                    {
                        StopCoroutines(mb, x => true);
                        Sleep(mb);
                    }
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.m_Awoken || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Wake(mb);
            else Sleep(mb);
        }

        /// <summary>The scripts that take part in this frame: started, enabled, on active objects.</summary>
        private static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour mb in s_Scripts.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) yield return mb;
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_Scripts.ToArray())
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    any = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
            }
        }

        /// <summary>Calls a message method of the script by name (any access, no argument); the
        /// script's exception is logged as the engine does.</summary>
        private static object Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = FindMethod(mb.GetType(), method, null);
            if (m == null || m.GetParameters().Length != 0) return null;
            try
            {
                return m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>The instance method of that name (any access, declared on the type or a base)
        /// taking no argument, or one argument that accepts value; a message (withStatic) also
        /// reaches a static method of that name.</summary>
        internal static MethodInfo FindMethod(Type type, string name, object value, bool withStatic = false)
        {
            string key = type.FullName + "|" + type.Assembly.GetName().Name + "|" + name + "|" + (value == null ? "" : value.GetType().FullName) + "|" + withStatic;
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | (withStatic ? BindingFlags.Static : 0)))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null) none = m;
                    else if (ps.Length == 1 && one == null
                        && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                }
            found = value != null ? one ?? none : none ?? one;
            s_Methods[key] = found;
            return found;
        }

        /// <summary>A type by its simple name in the loaded assemblies (the engine, the UI toolkit, the scripts).</summary>
        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type found)) return found;
            foreach (string asm in new[] { "Assembly-CSharp", "NGUI" })
                try { Assembly.Load(asm); } catch (Exception) { }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (Type t in types)
                    if (t.Name == name && !t.IsNested && (found == null || typeof(Object).IsAssignableFrom(t))) found = t;
            }
            if (found != null) s_Types[name] = found;
            return found;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs the routine to its next yield and notes what it waits on.</summary>
        private static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                bool more;
                try { more = c.m_Routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (c.m_Done) return;
                if (!more) { Finish(c); return; }
                object y = c.m_Routine.Current;
                if (y is IEnumerator nested) y = StartCoroutine(c.m_Owner, nested, null);
                c.m_Wait = y;
                c.m_WaitFrame = Time.frameCount;
                c.m_Seq++;
                // Suspended coroutines resume in the order they yielded, as in the engine: one
                // started inside another and yielding first resumes before it.
                s_Coroutines.Remove(c);
                s_Coroutines.Add(c);
                if (y is WaitForSeconds w) c.m_WaitUntil = Time.exactTime + w.m_Seconds;
                if (!(y is Coroutine inner) || !inner.m_Done) return;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
            foreach (Coroutine waiter in s_Coroutines.ToArray())
                if (waiter.m_Wait == c && !waiter.m_Done) Step(waiter);
        }

        private static bool ReadyInUpdate(Coroutine c)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return false;
            if (w is Coroutine inner) return inner.m_Done;
            if (w is WWW www) return www.isDone;
            if (Time.frameCount <= c.m_WaitFrame) return false;
            return !(w is WaitForSeconds) || Time.exactTime + Eps >= c.m_WaitUntil;
        }

        /// <summary>Resumes, once, each running coroutine whose wait is over.</summary>
        private static void Resume(Func<Coroutine, bool> ready)
        {
            Coroutine[] now = s_Coroutines.ToArray();
            int[] seqs = Array.ConvertAll(now, c => c.m_Seq);
            for (int i = 0; i < now.Length; i++)
            {
                Coroutine c = now[i];
                if (!c.m_Done && seqs[i] == c.m_Seq && ready(c) && !c.m_Owner.m_Destroyed) Step(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Owner == (object)owner && which(c))
                {
                    c.m_Done = true;
                    s_Coroutines.Remove(c);
                }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new Invocation { owner = owner, method = method, at = Time.exactTime + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                while (s_Invokes.Contains(inv) && inv.at <= Time.exactTime + Eps)
                {
                    if (inv.rate > 0f) inv.at += inv.rate;
                    else s_Invokes.Remove(inv);
                    if (inv.owner.m_Destroyed) { s_Invokes.Remove(inv); break; }
                    Call(inv.owner, inv.method);
                }
            }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.exactTime + delay));
        }

        /// <summary>Destroys what is due, and what their OnDestroy destroys in turn, before the frame ends.</summary>
        private static void RunDestroys()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (KeyValuePair<Object, double> d in s_Destroys.ToArray())
                {
                    if (d.Value > Time.exactTime + Eps) continue;
                    s_Destroys.Remove(d);
                    if (!d.Key.m_Destroyed) DestroyNow(d.Key);
                    any = true;
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                List<GameObject> all = new List<GameObject>(go.Subtree(true));
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray()) if (c is MonoBehaviour mb) EndScript(mb);
                Transform p = go.transform.parent;
                if (p != null) p.m_Children.Remove(go.transform);
                else RemoveRoot(go);
                foreach (GameObject g in all)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
                if (comp is MonoBehaviour mb) EndScript(mb);
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
            }
            else obj.m_Destroyed = true;
        }

        private static void EndScript(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            StopCoroutines(mb, c => true);
            CancelInvoke(mb, null);
            Sleep(mb);
            if (mb.m_Awoken) Call(mb, "OnDestroy");
            s_Scripts.Remove(mb);
        }
    }
}
