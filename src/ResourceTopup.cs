/*
 * Returns this object's parent to ResourceTopupEffect's label pool when OnAnimationStop is called.
 */
using UnityEngine;

public class ResourceTopup : MonoBehaviour {



    public void OnAnimationStop()
    {
        ResourceTopupEffect.RecycleTr(transform.parent);
    }

}
