// Game server stand-in: the rules that stand in each job's own file, found by their attributes, so
// that a job's calls, fight messages, home base pushes and activities stay beside its state:
//   [Call(id)] void Rule(List<object> args, int now)          a proxied call [2, [id, args]]
//   [Message(id)] void Rule(object data, int now)             a socket message [id, data]
//   [AtHomeBase] void Rule(int now)                           with the home base (call 1001)
//   [Activity] void Rule(Dictionary<string, object> list, int now)   entries of the activity list
using System;
using System.Collections.Generic;
using System.Reflection;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
internal sealed class CallAttribute : Attribute
{
    public readonly int[] Ids;
    public CallAttribute(params int[] ids) { Ids = ids; }
}

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
internal sealed class MessageAttribute : Attribute
{
    public readonly int[] Ids;
    public MessageAttribute(params int[] ids) { Ids = ids; }
}

[AttributeUsage(AttributeTargets.Method)]
internal sealed class AtHomeBaseAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Method)]
internal sealed class ActivityAttribute : Attribute
{
}

internal static class Rules
{
    static readonly Dictionary<Type, Dictionary<int, MethodInfo>> byId = new Dictionary<Type, Dictionary<int, MethodInfo>>();
    static readonly Dictionary<Type, List<MethodInfo>> all = new Dictionary<Type, List<MethodInfo>>();

    static void Load()
    {
        lock (byId)
        {
            if (byId.Count > 0)
                return;
            byId[typeof(CallAttribute)] = new Dictionary<int, MethodInfo>();
            byId[typeof(MessageAttribute)] = new Dictionary<int, MethodInfo>();
            all[typeof(AtHomeBaseAttribute)] = new List<MethodInfo>();
            all[typeof(ActivityAttribute)] = new List<MethodInfo>();
            foreach (MethodInfo m in typeof(GameSession).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                foreach (CallAttribute c in m.GetCustomAttributes<CallAttribute>())
                    foreach (int id in c.Ids)
                        byId[typeof(CallAttribute)].Add(id, m);
                foreach (MessageAttribute c in m.GetCustomAttributes<MessageAttribute>())
                    foreach (int id in c.Ids)
                        byId[typeof(MessageAttribute)].Add(id, m);
                foreach (Type t in all.Keys)
                    if (m.IsDefined(t))
                        all[t].Add(m);
            }
        }
    }

    /// <summary>Runs the rule of a call or message id; false when there is none.</summary>
    public static bool Run(GameSession session, Type kind, int id, object data, int now)
    {
        Load();
        MethodInfo m;
        if (!byId[kind].TryGetValue(id, out m))
            return false;
        Invoke(m, session, data, now);
        return true;
    }

    /// <summary>Runs every rule of a kind without an id (home base pushes, activities).</summary>
    public static void RunAll(GameSession session, Type kind, params object[] args)
    {
        Load();
        foreach (MethodInfo m in all[kind])
            Invoke(m, session, args);
    }

    static void Invoke(MethodInfo m, GameSession session, params object[] args)
    {
        try
        {
            m.Invoke(session, args);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }
}
