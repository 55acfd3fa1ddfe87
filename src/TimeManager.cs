using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed callbacks and the server clock. Main adds it as a module; its Update runs every schedule
/// that is due, each with the parameter it was given. Every Run* call returns a schedule id for
/// RemoveSchedule; ids are never reused, so removing an id that already ran does nothing.
/// Delays are in game time (Time.time), frame counts in Update calls.
/// </summary>
public class TimeManager : MonoBehaviour
{
    enum ScheduleKind
    {
        AfterTime,
        AfterFrame,
        Every,
        NewDay,
    }

    class Schedule
    {
        public int id;
        public ScheduleKind kind;
        public ScheduleCallback callback;
        public object param;
        public float dueTime;
        public float interval;
        public int dueFrame;
        public int day;
    }

    /// <summary>
    /// The server day turns at midnight of UTC+8, the zone UtilTime.GetServerDateTime shows.
    /// </summary>
    const int SERVER_ZONE_SECONDS = 8 * 3600;

    private static List<Schedule> schedules = new List<Schedule>();
    private static int nextId = 0;
    private static int frameCount = 0;

    private static bool isServerTimeSet = false;
    private static int serverTime = 0;
    private static float serverTimeSetAt = 0;

    /// <summary>
    /// Without the module nothing runs the schedules any more, so they go with it.
    /// </summary>
    void OnDestroy()
    {
        schedules.Clear();
    }

    void Update()
    {
        frameCount++;
        float now = Time.time;
        int today = isServerTimeSet ? GetServerDay() : -1;

        // A callback may add or remove schedules, so the due ones are picked first and each is
        // checked again before it runs.
        List<Schedule> due = new List<Schedule>();
        foreach (Schedule s in schedules)
        {
            if (IsDue(s, now, today))
                due.Add(s);
        }

        foreach (Schedule s in due)
        {
            if (!schedules.Contains(s))
                continue;

            switch (s.kind)
            {
                case ScheduleKind.Every:
                    s.dueTime += s.interval;
                    if (s.dueTime <= now)
                        s.dueTime = now + s.interval;
                    break;
                case ScheduleKind.NewDay:
                    s.day = today;
                    break;
                default:
                    schedules.Remove(s);
                    break;
            }

            if (s.callback != null)
                s.callback(s.param);
        }
    }

    static bool IsDue(Schedule s, float now, int today)
    {
        switch (s.kind)
        {
            case ScheduleKind.AfterFrame:
                return frameCount >= s.dueFrame;
            case ScheduleKind.NewDay:
                if (today < 0)
                    return false;
                // Registered before the clock was known: the day it is now is the first one.
                if (s.day < 0)
                    s.day = today;
                return today > s.day;
            default:
                return now >= s.dueTime;
        }
    }

    static int Add(Schedule s)
    {
        s.id = ++nextId;
        schedules.Add(s);
        return s.id;
    }

    /// <summary>
    /// Runs callback(param) once, delay seconds of game time from now (a delay of 0 runs it in the
    /// next Update).
    /// </summary>
    public static int RunAfterTime(float delay, ScheduleCallback callback, object param = null)
    {
        Schedule s = new Schedule();
        s.kind = ScheduleKind.AfterTime;
        s.callback = callback;
        s.param = param;
        s.dueTime = Time.time + delay;
        return Add(s);
    }

    /// <summary>
    /// Runs callback(param) once, in the frames-th Update from now (1 is the next Update).
    /// </summary>
    public static int RunAfterFrame(int frames, ScheduleCallback callback, object param = null)
    {
        Schedule s = new Schedule();
        s.kind = ScheduleKind.AfterFrame;
        s.callback = callback;
        s.param = param;
        s.dueFrame = frameCount + Mathf.Max(frames, 1);
        return Add(s);
    }

    /// <summary>
    /// Runs callback(param) every interval seconds of game time, the first time one interval from
    /// now, until RemoveSchedule.
    /// </summary>
    public static int RunTimeEvery(float interval, ScheduleCallback callback, object param = null)
    {
        Schedule s = new Schedule();
        s.kind = ScheduleKind.Every;
        s.callback = callback;
        s.param = param;
        s.interval = interval;
        s.dueTime = Time.time + interval;
        return Add(s);
    }

    /// <summary>
    /// Runs callback(param) each time the server clock passes into a new day, until
    /// RemoveSchedule.
    /// </summary>
    public static int RunAtNewDay(ScheduleCallback callback, object param = null)
    {
        Schedule s = new Schedule();
        s.kind = ScheduleKind.NewDay;
        s.callback = callback;
        s.param = param;
        s.day = isServerTimeSet ? GetServerDay() : -1;
        return Add(s);
    }

    public static void RemoveSchedule(int scheduleId)
    {
        schedules.RemoveAll(s => s.id == scheduleId);
    }

    /// <summary>
    /// Sets the server clock (seconds since 1970) from a timestamp the server just sent.
    /// </summary>
    public static void SetServerTime(int time)
    {
        serverTime = time;
        serverTimeSetAt = Time.realtimeSinceStartup;
        isServerTimeSet = true;
    }

    /// <summary>
    /// The server clock: the last timestamp the server sent, advanced by the whole seconds passed
    /// since it came.
    /// </summary>
    public static int GetServerTime()
    {
        return serverTime + (int)(Time.realtimeSinceStartup - serverTimeSetAt);
    }

    static int GetServerDay()
    {
        return (GetServerTime() + SERVER_ZONE_SECONDS) / UtilTime.ONE_DAY_SECONDS;
    }
}
