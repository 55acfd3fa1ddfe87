using UnityEngine;

/// <summary>
/// Feeler that a soldier points along its heading (Soldier.ChangeDetectorDirection); length is how
/// far ahead it reaches, which sets how early the soldier swerves from an obstacle.
/// </summary>
public class ObstDetector : MonoBehaviour
{
    public float length;
}
