/*
 * Forwards drag deltas from this child to its parent's OnDrag handler.
 */
using UnityEngine;

public class TopActivityDrag : MonoBehaviour 
{
    private void OnDrag(Vector2 delta)
    {
        transform.parent.SendMessage("OnDrag", delta);
    }
}
