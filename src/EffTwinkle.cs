/*
 * Scales the object back and forth between minScale and maxScale times its starting scale, moving
 * one unit per second of game time.
 */
using UnityEngine;

public class EffTwinkle : MonoBehaviour
{
    public float minScale = 0.8f;
    public float maxScale = 1.2f;
    float maxDelta;

    Vector3 rawScale = Vector3.one;
    void Awake()
	{
        maxDelta = maxScale - minScale;
        rawScale = transform.localScale;
	}
	void Update () 
	{
        float delta = Mathf.PingPong(Time.time,maxDelta);

        this.transform.localScale = (minScale + delta) * rawScale;
	}


}
