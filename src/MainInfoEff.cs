/*
 * Tells the parent's MainInfoChat that its ticker run has ended.
 */
using UnityEngine;

public class MainInfoEff : MonoBehaviour
{
    public void End()
    {
        this.transform.parent.gameObject.GetComponent<MainInfoChat>().End();
    }
}
