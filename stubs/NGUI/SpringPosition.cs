// Stands in for the NGUI toolkit's SpringPosition: pulls its object's local position toward a
// target each frame, faster the higher the strength, and stops on the target once it is close.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    float mThreshold = 0f;

    void Update()
    {
        float delta = Time.deltaTime;
        Transform t = transform;
        // Close enough means within a thousandth of the squared distance at the start.
        if (mThreshold == 0f) mThreshold = (target - t.localPosition).sqrMagnitude * 0.001f;
        t.localPosition = NGUIMath.SpringLerp(t.localPosition, target, strength, delta);
        if (mThreshold >= (target - t.localPosition).sqrMagnitude)
        {
            t.localPosition = target;
            enabled = false;
        }
    }

    /// <summary>Springs go toward pos (a local position), reusing its spring if it has one.</summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        if (!sp.enabled)
        {
            sp.mThreshold = 0f;
            sp.enabled = true;
        }
        return sp;
    }
}
