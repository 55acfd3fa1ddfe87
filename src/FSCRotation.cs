/*
 * Spins the object about its local z axis at fspeed degrees per second.
 */
using UnityEngine;

public class FSCRotation : MonoBehaviour {
    public float fspeed = 360;

    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * fspeed);
    }
}
