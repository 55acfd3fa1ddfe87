// Stands in for the NGUI toolkit's UIRect: the common base of widgets and panels, whose alpha the
// alpha tween drives.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>Opacity from 0 (hidden) to 1.</summary>
    public abstract float alpha { get; set; }
}
