using UnityEngine;

/// <summary>
/// Round ground obstacle that moving soldiers steer around: the footprint of a building, radius
/// half its size. fightUnit is the building it belongs to, so a destroyed one can be ignored.
/// (Seldenor.Pathfinding.Obstacle is the unrelated grid-cell block of the pathfinder.)
/// </summary>
public class Obstacle : MonoBehaviour
{
    public float radius;
    public FightUnit fightUnit;

    /// <summary>
    /// Adds (or reuses) the obstacle on a building's object; size is the building's side in cells.
    /// </summary>
    public static Obstacle AddBuildObstacle(Transform buildingT, int size)
    {
        Obstacle obstacle = buildingT.GetComponent<Obstacle>();
        if (obstacle == null)
        {
            obstacle = buildingT.gameObject.AddComponent<Obstacle>();
        }
        obstacle.radius = size / 2f;
        obstacle.fightUnit = buildingT.GetComponent<FightUnit>();
        return obstacle;
    }

    public Vector2 GetV2Pos()
    {
        Vector3 p = transform.position;
        return new Vector2(p.x, p.z);
    }
}
