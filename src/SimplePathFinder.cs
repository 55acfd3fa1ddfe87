/*
 * Keeps a grid index of building footprints and builds waypoint lists that walk straight toward a
 * target, detouring along building borders. AddBuilding maps every covered cell to one shared
 * PathFindBuilding, so any cell lookup finds its footprint. FindPath steps one cell per loop
 * toward the goal and, on reaching a building, hands off to that building's edge routing. The
 * instance lives in a static field until Clear drops it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimplePathFinder
{
    public static SimplePathFinder instance = null;
    private Dictionary<int, PathFindBuilding> buildingMap = new Dictionary<int, PathFindBuilding>();

    public SimplePathFinder()
    {

    }

    public static SimplePathFinder Instance()
    {
        if (instance == null)
        {
            instance = new SimplePathFinder();
        }

        return instance;
    }

    public static Vector2 GetPathPoint(int x, int y)
    {
        return new Vector2((float)x + 0.5f, (float)y + 0.5f);
    }

    /// <summary>
    /// After Clear, the next Instance() call creates a fresh, empty map.
    /// </summary>
    public static void Clear()
    {
        instance = null;
    }

    public void AddBuilding(Int2 leftDown, int size)
    {
        PathFindBuilding building = new PathFindBuilding(leftDown, size);

        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                int key = MakeGridKey(leftDown.x + i, leftDown.y + j);
                buildingMap[key] = building;
            }
        }
    }

    public void DeleteBuilding(Int2 leftDown, int size)
    {
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                int key = MakeGridKey(leftDown.x + i, leftDown.y + j);
                 buildingMap.Remove(key);
            }
        }
    }

    public PathFindBuilding GetBuilding(Int2 coor)
    {
        int key = MakeGridKey(coor.x, coor.y);
        PathFindBuilding building = null;
        this.buildingMap.TryGetValue(key, out building);
        return building;
    }

    /// <summary>
    /// Waypoints are cell centres; equal start and end give an empty list.
    /// </summary>
    public List<Vector2> FindPath(Int2 startInt2, Int2 endInt2)
    {
        Int2 cur = startInt2;
        List<Vector2> point = new List<Vector2>();
        bool addPoint = true;

        PathFindBuilding startBuil = null;
        PathFindBuilding endBuil = GetBuilding(endInt2);

        int testI = 1;
        while (!cur.Equals(endInt2))
        {
            startBuil = GetBuilding(cur);
            if (startBuil != null)
            {
                // When start and end share one building, that building's own FindPath finishes the
                // route.
                if (endBuil != null && startBuil.Equals(endBuil))
                {
                    point.AddRange(startBuil.FindPath(cur, endInt2));
                    break;
                }

                // Leaves through the corner that minimises border walk plus distance to end, then
                // continues from that corner.
                Int2 minTmp = startBuil.FindNearestVertex(cur, endInt2);
                List<Vector2> tmpPath = startBuil.FindPath(cur, minTmp);
                if (tmpPath != null) {
                    point.AddRange(tmpPath);
                }
                cur = new Int2(minTmp);

                addPoint = true;
            }
            if (cur.x != endInt2.x)
            {
                // Each step moves at most one cell per axis; e.g. from (0,0) toward (3,1) it
                // visits (1,1), (2,1), (3,1).
                cur.x = cur.x + (endInt2.x - cur.x) / Mathf.Abs(endInt2.x - cur.x);
            }

            if (endInt2.y != cur.y)
            {
                cur.y = cur.y + (endInt2.y - cur.y) / Mathf.Abs(endInt2.y - cur.y);
            }

            Vector2 tmpPoint = new Vector2((float)cur.x + 0.5f, (float)cur.y + 0.5f);

            // Only the first step after the start or a detour adds a point; later steps overwrite
            // it, so each free run leaves just its last cell.
            if (addPoint)
            {
                point.Add(tmpPoint);
                addPoint = false;
            }
            else
            {
                point[point.Count - 1] = tmpPoint;
            }
        }
        
        return point;
    }

    public List<Vector2> FindPath(Vector2 start, Vector2 target)
    {
        List<Vector2> path = new List<Vector2>();
        path.Add(target);
        return path;
    }

    private int MakeGridKey(int x, int y)
    {
        // E.g. (3,7) gives 103007; keys stay distinct while y lies in 0..999.
        return (x+100) * 1000 + y;// 保证正数
    }
}
