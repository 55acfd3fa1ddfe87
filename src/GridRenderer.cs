using UnityEngine;

/// <summary>
/// Grid renderer, show different color when mouse over.
/// </summary>
public class GridRenderer : MonoBehaviour
{
    public Color SelectedColor;

    private Color _cachedColor;

    void OnMouseEnter()
    {
        // The colour is saved on enter and put back on exit; if Refresh recolours the tile in
        // between, that new colour is lost on exit.
        _cachedColor = renderer.material.color;
        renderer.material.color = SelectedColor;
    }

    void OnMouseExit()
    {
        renderer.material.color = _cachedColor;
    }
}
