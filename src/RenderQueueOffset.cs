/*
 * Shifts this renderer's material render queue by offset once at start, then removes the
 * component.
 */
using UnityEngine;

public class RenderQueueOffset : MonoBehaviour
{
    public int offset = -100;

    // Use this for initialization
    void Start()
    {
        gameObject.renderer.material.renderQueue += offset;
        Destroy(this);
    }
}
