// Stands in for the NGUI toolkit's SpringPosition: pulls its object's local position toward a
// target each frame, faster the higher the strength, and stops on the target once it is close.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    /// <summary>The spring whose onFinished is running.</summary>
    public static SpringPosition current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool ignoreTimeScale = false;
    public OnFinished onFinished;

    float mThreshold = 0f;

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Transform t = transform;
        // Close enough means within a thousandth of the squared distance at the start.
        if (mThreshold == 0f) mThreshold = (target - t.localPosition).sqrMagnitude * 0.001f;
        t.localPosition = NGUIMath.SpringLerp(t.localPosition, target, strength, delta);
        if (mThreshold >= (target - t.localPosition).sqrMagnitude)
        {
            t.localPosition = target;
            enabled = false;
            if (onFinished != null)
            {
                current = this;
                onFinished();
                current = null;
            }
        }
    }

    /// <summary>Springs go toward pos (a local position), reusing its spring if it has one.</summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        if (!sp.enabled)
        {
            sp.mThreshold = 0f;
            sp.enabled = true;
        }
        return sp;
    }
}
