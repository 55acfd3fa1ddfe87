// Stands in for the NGUI toolkit's UIDragCamera: put on list items so that dragging them scrolls
// the draggable camera of the list (none: the item does not scroll).
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;

    void OnDrag(Vector2 delta)
    {
        if (enabled && draggableCamera != null) draggableCamera.Drag(delta);
    }
}
