// Stands in for the NGUI toolkit's UIViewport: fits its camera's screen rectangle to the area
// between two corner objects as the source (UI) camera sees them, for scrolling lists shown
// through a camera of their own.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;

    void LateUpdate()
    {
        Camera cam = GetComponent<Camera>();
        if (cam == null || sourceCamera == null || topLeft == null || bottomRight == null) return;
        Vector3 tl = sourceCamera.WorldToViewportPoint(topLeft.position);
        Vector3 br = sourceCamera.WorldToViewportPoint(bottomRight.position);
        cam.rect = new Rect(tl.x, br.y, br.x - tl.x, tl.y - br.y);
    }
}
