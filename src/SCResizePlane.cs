/*
 * MonoBehaviour whose Start builds a local vector and whose Update is empty.
 */
using UnityEngine;


public class SCResizePlane : MonoBehaviour 
{
	void Start () {

		Vector2 z = new Vector2(100,-100);
	}

	void Update () 
	{
	}
}
