using UnityEngine;

/// <summary>
/// Relays Unity trigger enter and exit events on this object to whichever callbacks other code
/// assigns, skipping any that are left null.
/// </summary>
public class Sensor : MonoBehaviour
{
    public delegate void TriggerHandler(Collider col);

    public TriggerHandler OnTriggerEnterCB;
    public TriggerHandler OnTriggerStayCB;
    public TriggerHandler OnTriggerExitCB;

    public void OnTriggerEnter(Collider col)
    {
        if (OnTriggerEnterCB != null)
        {
            OnTriggerEnterCB(col);
        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (OnTriggerExitCB != null)
        {
            OnTriggerExitCB(col);
        }
    }
}
