/*
 * On start, points the UIViewport on this object, if it has one, at the camera that
 * Email.getUICamera returns.
 */
using UnityEngine;

public class AutoDragSourceCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UIViewport viewport = this.transform.GetComponent<UIViewport>();
        if (viewport!= null) {
            viewport.sourceCamera = Email.getUICamera();
        }
	}
	
}
