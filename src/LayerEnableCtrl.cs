/*
 * On enable, waits until the end of the frame and deactivates the object if its layer number lies
 * between the StartLayer and EndLayer layers, inclusive.
 */
using System.Collections;
using UnityEngine;

public class LayerEnableCtrl : MonoBehaviour
{
    public string StartLayer;

    public string EndLayer;

    private void OnEnable()
    {
        // Only null names are rejected here; empty or unknown names still reach the check.
        if (StartLayer == null || EndLayer == null)
        {
            UtilLog.LogWarning("Layer's Section Null!" + gameObject.name);
            return;
        }
        StartCoroutine(WaitToCheckLayer());
    }

    private IEnumerator WaitToCheckLayer()
    {
        yield return new WaitForEndOfFrame();
        if (gameObject.layer <= LayerMask.NameToLayer(EndLayer)
             && gameObject.layer >= LayerMask.NameToLayer(StartLayer))
        {
            gameObject.SetActive(false);
        }
    }
}
