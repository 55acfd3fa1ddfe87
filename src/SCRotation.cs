/*
 * Spins the object about its local y axis at speed degrees per second.
 */
using UnityEngine;

public class SCRotation : MonoBehaviour {

    public float speed = 360;

	void Update () {
        transform.Rotate(Vector3.up * Time.deltaTime * speed);	
	}
}
