// Stands in for the NGUI toolkit's UIForwardEvents: passes the touch messages of its object on to
// another object, for each kind that is switched on.
using UnityEngine;

public class UIForwardEvents : MonoBehaviour
{
    public GameObject target;
    public bool onPress = false;
    public bool onClick = false;
    public bool onDrag = false;

    void OnPress(bool pressed)
    {
        if (onPress && target != null) target.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
    }

    void OnClick()
    {
        if (onClick && target != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag && target != null) target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
    }
}
