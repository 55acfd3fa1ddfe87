// Stands in for the NGUI toolkit's UIDraggableCamera: a camera that a drag on a UIDragCamera
// widget scrolls. The drag moves the camera against the finger, each axis scaled by scale
// (0 locks that axis).
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
    public Vector2 scale = Vector2.one;

    public void Drag(Vector2 delta)
    {
        if (!enabled) return;
        Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f), new Vector3(-scale.x, -scale.y, 0f));
        transform.localPosition += offset;
    }
}
