/*
 * Relays OnRunningEnded to the MainInfoLaba component three parents up.
 */
using UnityEngine;

public class LabaShow : MonoBehaviour
{
    public void OnRunningEnded()
    {
        transform.parent.parent.parent.gameObject.GetComponent<MainInfoLaba>().OnRunningEnded();
    }
}
