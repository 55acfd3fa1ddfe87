/*
 * Moves the object around the four points in Coordinate one leg at a time. Each tween's finish
 * callback raises a flag, and the next Update starts the following leg.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideTweener : MonoBehaviour
{
    public TweenPosition Tp;
    public List<Vector2> Coordinate;
    private bool reset = false;
    public float Speed = 1f;
    public int Index
    {
        get;
        set;
    }

    public void OnFinish()
    {
        reset = true;
    }

    void Update()
    {
        if (!reset)
            return;
        StartTween();
        reset = false;
    }

    public void StartTween()
    {
        // Index is incremented before use, so the first call starts at Coordinate[1]. Coordinate
        // needs at least four entries.
        this.Index++;

        int current = this.Index % 4;

        transform.localPosition = Coordinate[current];
        Tp = TweenPosition.Begin(base.gameObject, 1, new Vector3(Coordinate[(Index + 1) % 4].x, Coordinate[(Index + 1) % 4].y, 0));
        float x = Coordinate[(Index + 1) % 4].x - Coordinate[current].x;
        float y = Coordinate[(Index + 1) % 4].y - Coordinate[current].y;
        float dis = Mathf.Max(Mathf.Abs(x), Mathf.Abs(y));
        // Duration uses the larger axis distance. With Speed 1, a leg from (0,0) to (300,-100)
        // takes 300/100 = 3 seconds.
        float time = dis / (100.0f * Speed);
        Tp.duration = time;
        Tp.onFinished = new List<EventDelegate>() { new EventDelegate(OnFinish) };
        Tp.enabled = true;
    }

}
