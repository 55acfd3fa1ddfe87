using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the touches of Input into gestures and hands each gesture to the handlers registered for
/// its type, in rising order: a handler returning true takes the gesture and the later ones do not
/// see it. One handler per type and order; registering again replaces it. It must sit on an
/// object of the scene, whose Update reads Input each frame.
///
/// The parameter of every handler is a List&lt;object&gt;:
/// Tap, DoubleTap, LongPress, FingerUp, DragBegin: [finger id (int), position (Vector2)];
/// DragMove, DragEnd: [finger id, position, move since the last frame (Vector2)];
/// PinchBegin, PinchMove, PinchEnd, TwoFingersDown, TwoFingersUp: [first finger id, its position,
/// second finger id, its position, a float]: the change of the distance between the fingers since
/// the last frame for the pinch, the seconds between the two fingers touching down (or lifting)
/// for TwoFingersDown (TwoFingersUp).
/// </summary>
public class FingerManager : MonoBehaviour
{
    public enum GestureType
    {
        Tap,
        DoubleTap,
        LongPress,
        DragBegin,
        DragMove,
        DragEnd,
        PinchBegin,
        PinchMove,
        PinchEnd,
        FingerUp,
        TwoFingersDown,
        TwoFingersUp,
    }

    /// <summary>
    /// Orders with a meaning of their own. Default comes before every numbered handler (guides
    /// register at 1, the army at 1000, the camera at 9000), so it sees each gesture first.
    /// </summary>
    public static class GestureAction
    {
        public const int Default = 0;
    }

    public delegate bool GestureFunc(object param);

    /// <summary>Pixels a finger must travel before a press becomes a drag.</summary>
    const float DRAG_DISTANCE = 10f;
    /// <summary>Seconds a finger must rest to make a long press.</summary>
    const float LONG_PRESS_TIME = 0.8f;
    /// <summary>Seconds and pixels within which a second tap makes a double tap.</summary>
    const float DOUBLE_TAP_TIME = 0.3f;
    const float DOUBLE_TAP_DISTANCE = 30f;

    class Finger
    {
        public int id;
        public Vector2 startPos;
        public Vector2 pos;
        public Vector2 lastDelta;
        public float downTime;
        public bool dragging;
        public bool longPressed;
        public bool tapCanceled;
    }

    private static Dictionary<GestureType, SortedList<int, GestureFunc>> handlers =
        new Dictionary<GestureType, SortedList<int, GestureFunc>>();

    private List<Finger> fingers = new List<Finger>();
    private bool pinching = false;
    private float lastTapTime = -1f;
    private Vector2 lastTapPos;
    private Finger[] lastPair = null;
    private float firstUpTime = -1f;

    public static void RegisterEvent(GestureType type, int order, GestureFunc func)
    {
        SortedList<int, GestureFunc> list;
        if (!handlers.TryGetValue(type, out list))
        {
            list = new SortedList<int, GestureFunc>();
            handlers[type] = list;
        }
        list[order] = func;
    }

    public static void UnregisterEvent(GestureType type, int order)
    {
        SortedList<int, GestureFunc> list;
        if (handlers.TryGetValue(type, out list))
            list.Remove(order);
    }

    /// <summary>
    /// Hands the gesture to its handlers in order until one takes it; true if one did.
    /// </summary>
    static bool Fire(GestureType type, List<object> param)
    {
        SortedList<int, GestureFunc> list;
        if (!handlers.TryGetValue(type, out list))
            return false;
        // A handler may register or unregister others, so the handlers of this moment are called.
        foreach (GestureFunc func in new List<GestureFunc>(list.Values))
        {
            if (func != null && func(param))
                return true;
        }
        return false;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        List<Finger> lifted = new List<Finger>();

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Finger finger = fingers.Find(f => f.id == touch.fingerId);
            if (finger == null)
            {
                // A touch may begin and end within one frame: it still goes down, then up.
                finger = new Finger();
                finger.id = touch.fingerId;
                finger.startPos = touch.position;
                finger.pos = touch.position;
                finger.downTime = now;
                fingers.Add(finger);
                OnFingerDown(finger, now);
            }
            else
            {
                Vector2 oldPos = finger.pos;
                finger.pos = touch.position;
                finger.lastDelta = finger.pos - oldPos;
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                lifted.Add(finger);
        }

        // A finger the touches no longer hold was lifted without its Ended phase being seen.
        foreach (Finger f in fingers)
        {
            if (!lifted.Contains(f) && !HasTouch(f.id))
                lifted.Add(f);
        }

        if (fingers.Count >= 2 && !pinching)
            pinching = true;
        else if (pinching)
            UpdatePinch(lifted.Count > 0);
        else if (fingers.Count == 1 && !lifted.Contains(fingers[0]))
            UpdateSingle(fingers[0], now);

        foreach (Finger f in lifted)
            OnFingerUp(f, now);
    }

    static bool HasTouch(int fingerId)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).fingerId == fingerId)
                return true;
        }
        return false;
    }

    void OnFingerDown(Finger finger, float now)
    {
        if (fingers.Count != 2)
            return;

        Finger first = fingers[0];
        // The first finger's drag gives way to the two-finger gesture.
        if (first.dragging)
        {
            first.dragging = false;
            Fire(GestureType.DragEnd, new List<object> { first.id, first.pos, Vector2.zero });
        }
        first.tapCanceled = true;
        finger.tapCanceled = true;
        lastPair = new Finger[] { first, finger };
        firstUpTime = -1f;
        Fire(GestureType.TwoFingersDown, PairParam(first, finger, now - first.downTime));
        Fire(GestureType.PinchBegin, PairParam(first, finger, 0f));
    }

    void UpdateSingle(Finger finger, float now)
    {
        if (!finger.dragging && (finger.pos - finger.startPos).magnitude >= DRAG_DISTANCE)
        {
            finger.dragging = true;
            finger.tapCanceled = true;
            Fire(GestureType.DragBegin, new List<object> { finger.id, finger.startPos });
        }

        if (finger.dragging)
        {
            if (finger.lastDelta != Vector2.zero)
                Fire(GestureType.DragMove, new List<object> { finger.id, finger.pos, finger.lastDelta });
        }
        else if (!finger.longPressed && now - finger.downTime >= LONG_PRESS_TIME)
        {
            finger.longPressed = true;
            finger.tapCanceled = true;
            Fire(GestureType.LongPress, new List<object> { finger.id, finger.pos });
        }
    }

    void UpdatePinch(bool anyLifted)
    {
        if (lastPair == null)
            return;
        Finger a = lastPair[0];
        Finger b = lastPair[1];
        float distance = (a.pos - b.pos).magnitude;
        float lastDistance = ((a.pos - a.lastDelta) - (b.pos - b.lastDelta)).magnitude;
        if (!anyLifted && distance != lastDistance)
            Fire(GestureType.PinchMove, PairParam(a, b, distance - lastDistance));
    }

    void OnFingerUp(Finger finger, float now)
    {
        fingers.Remove(finger);
        Fire(GestureType.FingerUp, new List<object> { finger.id, finger.pos });

        if (pinching)
        {
            if (firstUpTime < 0)
            {
                firstUpTime = now;
                Fire(GestureType.PinchEnd, PairParam(lastPair[0], lastPair[1], 0f));
            }
            if (fingers.Count == 0)
            {
                Fire(GestureType.TwoFingersUp, PairParam(lastPair[0], lastPair[1], now - firstUpTime));
                pinching = false;
                lastPair = null;
            }
            return;
        }

        if (finger.dragging)
        {
            Fire(GestureType.DragEnd, new List<object> { finger.id, finger.pos, finger.lastDelta });
            return;
        }
        if (finger.tapCanceled)
            return;

        List<object> param = new List<object> { finger.id, finger.pos };
        bool isDouble = lastTapTime >= 0 && now - lastTapTime <= DOUBLE_TAP_TIME
            && (finger.pos - lastTapPos).magnitude <= DOUBLE_TAP_DISTANCE;
        if (isDouble)
        {
            lastTapTime = -1f;
            Fire(GestureType.DoubleTap, param);
            return;
        }
        lastTapTime = now;
        lastTapPos = finger.pos;
        Fire(GestureType.Tap, param);
    }

    static List<object> PairParam(Finger a, Finger b, float value)
    {
        return new List<object> { a.id, a.pos, b.id, b.pos, value };
    }
}
