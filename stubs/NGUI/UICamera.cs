// Stands in for the NGUI toolkit's UICamera: the event system that sends touch messages to the
// widget under the finger. There is no screen here, so a touch names its object:
// UICamera.Click(go) (a helper of this stand-in, not a toolkit member) delivers OnPress(true),
// OnPress(false) and OnClick to go, as the toolkit does for a tap, and leaves the touched object in
// hoveredObject and selectedObject as the code reads them. An object that is inactive, or whose
// collider is switched off (a disabled button), cannot be touched.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>One touch (or the mouse) and what it is over.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
        public GameObject pressed;
    }

    /// <summary>The touch whose messages are being delivered; null outside them.</summary>
    public static MouseOrTouch currentTouch = null;

    /// <summary>The object the last touch was over.</summary>
    public static GameObject hoveredObject;

    /// <summary>The object that took the last press (the toolkit's selection).</summary>
    public static GameObject selectedObject;

    /// <summary>Taps go: presses, releases and clicks it through its messages.</summary>
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) return;
        MouseOrTouch touch = new MouseOrTouch();
        touch.current = go;
        touch.pressed = go;
        hoveredObject = go;
        selectedObject = go;
        currentTouch = touch;
        try
        {
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        finally
        {
            // the finger has lifted: a touch screen keeps no hover
            currentTouch = null;
            hoveredObject = null;
        }
    }
}
