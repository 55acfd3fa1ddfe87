/*
 * Plans cell-centre waypoints around one square building footprint on an integer grid, so units
 * walk its border cells instead of cutting through it. The footprint spans leftDown to rightUp
 * inclusive, and only border cells are valid path ends. FindPath moves an interior start to the
 * nearest border cell, then FindEdgePath follows the border: straight along one side, around the
 * shorter of two sides, or through the corner two sides share. FindNearestVertex scores the four
 * corners by border length plus straight distance to a target, which lets SimplePathFinder choose
 * where to leave the building.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathFindBuilding
{
    public Int2 leftDown;
    public int size;
    public Int2 rightUp;

    public PathFindBuilding(Int2 leftDown, int size)
    {
        // Bounds are inclusive, so size 5 at (0,0) gives rightUp (4,4).
        this.rightUp = new Int2(leftDown.x + size - 1, leftDown.y + size - 1);
        this.size = size;
        this.leftDown = new Int2(leftDown);
    }

    public List<Vector2> FindPath(Int2 start, Int2 end)
    {
        List<Vector2> path = new List<Vector2>();

        if (start.Equals(end))
        {
            UtilLog.LogNormal("Build FindPath start equals end " + start.ToString());
            return path;
        }

        // Either point outside the footprint gives an empty list, the same as equal points.
        if (!InBuilding(start) || !InBuilding(end))// 不明确
        {
            UtilLog.LogNormal("Build FindPath start or end not in");
            return path;
        }

        // Interior cells cannot be ended on, because the route only walks border cells.
        if (InInside(end))
        {
            UtilLog.LogNormal(string.Format("end:{0} inside building", end.ToString()));
            return path;
        }

        if (InEdge(start))
        {
            return FindEdgePath(start, end);
        }
        else
        {
            // An interior start first moves to its closest border cell, which becomes the first
            // waypoint; the border walk continues from there.
            Int2 tmp = FindNearestEdgeCoor(start);
            path.Add(SimplePathFinder.GetPathPoint(tmp.x, tmp.y));

            // Returning here also avoids FindEdgePath, which gives null for equal points and would
            // make AddRange throw.
            if (tmp.Equals(end))
            {
                return path;
            }

            List<Vector2> tmpPath = FindEdgePath(tmp, end);
            path.AddRange(tmpPath);
            return path;
        }
    }

    /// <summary>
    /// Returns only the waypoints after start, and null when the two are equal.
    /// </summary>
    public List<Vector2> FindEdgePath(Int2 start, Int2 end)
    {
        if (start.Equals(end))
        {
            return null;
        }

        List<Vector2> path = new List<Vector2>();
        // Sharing a border row or column means both cells lie on the same side, so the straight move
        // stays on the border.
        if ((start.x == end.x && (start.x == leftDown.x || start.x == rightUp.x)) ||
            (start.y == end.y && (start.y == leftDown.y || start.y == rightUp.y)))// 在平行轴上
        {// 在平行边上直接直达
            path.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
            return path;
        }
        else if (Mathf.Abs(start.x - end.x) == size - 1)// 在对称轴上,左右边相对
        {// 选择最近边
            // Each sum is how far both points travel vertically to reach that side; e.g. size 5 at
            // (0,0), start (0,3), end (4,2): up 1+2=3, down 3+2=5, so the route runs (0.5,4.5),
            // (4.5,4.5), (4.5,2.5). A tie goes to the bottom.
            int upSumDistance = rightUp.y - start.y + rightUp.y - end.y;
            int downSumDistance = start.y - leftDown.y + end.y - leftDown.y;
            if (upSumDistance < downSumDistance)
            {
                path.Add(SimplePathFinder.GetPathPoint(start.x, rightUp.y));
                path.Add(SimplePathFinder.GetPathPoint(end.x, rightUp.y));
                // The last point is skipped when end already lies on the chosen side, since the
                // second corner point is then end itself.
                if (end.y != rightUp.y)
                {
                    path.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
                }
            }
            else
            {
                path.Add(SimplePathFinder.GetPathPoint(start.x, leftDown.y));
                path.Add(SimplePathFinder.GetPathPoint(end.x, leftDown.y));
                if (end.y != leftDown.y)
                {
                    path.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
                }
            }
            return path;
        }
        else if (Mathf.Abs(start.y - end.y) == size - 1)// 在对称轴上,上下边相对
        {// 这样写方便理清算法，优化重复写
            // Same choice as above with the axes swapped; a tie goes to the left side.
            int rightSumDistance = rightUp.x - start.x + rightUp.x - end.x;
            int leftSumDistance = start.x - leftDown.x + end.x - leftDown.x;
            if (rightSumDistance < leftSumDistance)
            {
                path.Add(SimplePathFinder.GetPathPoint(rightUp.x, start.y));
                path.Add(SimplePathFinder.GetPathPoint(rightUp.x, end.y));
                if (end.x != rightUp.x)
                {
                    path.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
                }
            }
            else
            {
                path.Add(SimplePathFinder.GetPathPoint(leftDown.x, start.y));
                path.Add(SimplePathFinder.GetPathPoint(leftDown.x, end.y));
                if (end.x != leftDown.x)
                {
                    path.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
                }
            }
            return path;
        }
        else// 点在不同边， 转直角坐标，计算点乘判断那个点是分开的
        {
            // The corner joining the two sides sees both points at a right angle; e.g. size 5 at
            // (0,0), start (0,2), end (3,4): at corner (0,4) the vectors (0,-2) and (3,0) have dot
            // 0, so the path turns there.
            for (int i = 0; i <= 1; i++)
            {
                for (int j = 0; j <= 1; j++)
                {
                    Int2 tmp = new Int2(leftDown.x + i * (size - 1), leftDown.y + j * (size - 1));

                    Int2 startV = new Int2(start.x - tmp.x, start.y - tmp.y);
                    Int2 endV = new Int2(end.x - tmp.x, end.y - tmp.y);
                    if (startV.Dot(endV) == 0)
                    {
                        path.Add(SimplePathFinder.GetPathPoint(tmp.x, tmp.y));
                        break;
                    }
                }
            }
            path.Add(SimplePathFinder.GetPathPoint(end.x, end.y));
            return path;
        }
    }

    /// <summary>
    /// Sums straight segment lengths from start through each waypoint in turn; a null or empty
    /// path, which FindEdgePath gives when start is already the corner, counts as zero.
    /// </summary>
    private float GetEdgePathLeng(Vector2 start, List<Vector2> edgePath)
    {
        if (edgePath == null || edgePath.Count == 0)
        {
            return 0f;
        }

        Vector2 tmp = start;
        float length = 0f;
        for (int i = 0; i < edgePath.Count; i++)
        {
            Vector2 cur = edgePath[i];
            Vector2 dir = cur - tmp;
            length += dir.magnitude;

            tmp = cur;
        }

        return length;
    }

    /// <summary>
    /// Each corner costs its border-walk length from start's cell centre plus the straight distance
    /// from corner to target, both components offset by 0.5. Because of &lt;=, a tie goes to the
    /// later corner in the order left-bottom, left-top, right-bottom, right-top.
    /// </summary>
    public Int2 FindNearestVertex(Int2 start, Int2 target)
    {
        // If every cost exceeds this starting value, (0,0) is returned.
        float minDisVertex = 100000f;
        Int2 v = new Int2(0, 0);
        float sd = 0f;
        float dx = 0f;
        float dy = 0f;
        float tmpDis = 0f;

        Vector2 startTmp = new Vector2(start.x + 0.5f, start.y + 0.5f);

        for (int i = 0; i <= 1; i++)
        {
            for (int j = 0; j <= 1; j++)
            {
                Int2 vertex = new Int2(leftDown.x + i * (size - 1), leftDown.y + j * (size - 1));

                List<Vector2> path = FindEdgePath(start, vertex);
                float chadisS2V = GetEdgePathLeng(startTmp, path);

                tmpDis = new Vector2(target.x - vertex.x + 0.5f, target.y - vertex.y + 0.5f).magnitude + chadisS2V;
                if (tmpDis <= minDisVertex)
                {
                    v.x = vertex.x;
                    v.y = vertex.y;
                    minDisVertex = tmpDis;
                }
            }
        }

        return v;
    }

    /// <summary>
    /// Scans the bottom and top rows, then the left and right columns without their corners, by
    /// squared distance; &lt;= lets a later tie win, so for size 5 at (0,0) the centre (2,2) ties
    /// at 4 on all four sides and gets (4,2), while (2,1) gets (2,0).
    /// </summary>
    public Int2 FindNearestEdgeCoor(Int2 target)
    {
        int minDisEdge = 100000;
        Int2 ec = new Int2(0, 0);
        int sd = 0;
        int dx = 0;
        int dy = 0;
        //下
        for (int i = leftDown.x; i <= rightUp.x; i++)
        {
            dx = i - target.x;
            dy = leftDown.y - target.y;
            sd = dx * dx + dy * dy;
            if (sd <= minDisEdge)
            {
                ec.x = i;
                ec.y = leftDown.y;
                minDisEdge = sd;
            }
        }
        //上
        for (int i = leftDown.x; i <= rightUp.x; i++)
        {
            dx = i - target.x;
            dy = rightUp.y - target.y;
            sd = dx * dx + dy * dy;
            if (sd <= minDisEdge)
            {
                ec.x = i;
                ec.y = rightUp.y;
                minDisEdge = sd;
            }
        }
        //左
        for (int j = leftDown.y + 1; j <= rightUp.y - 1; j++)
        {
            dx = leftDown.x - target.x;
            dy = j - target.y;
            sd = dx * dx + dy * dy;
            if (sd <= minDisEdge)
            {
                ec.x = leftDown.x;
                ec.y = j;
                minDisEdge = sd;
            }
        }
        //右
        for (int j = leftDown.y + 1; j <= rightUp.y - 1; j++)
        {
            dx = rightUp.x - target.x;
            dy = j - target.y;
            sd = dx * dx + dy * dy;
            if (sd <= minDisEdge)
            {
                ec.x = rightUp.x;
                ec.y = j;
                minDisEdge = sd;
            }
        }

        return ec;
    }

    /// <summary>
    /// Cells outside the footprint are never edge, even when they share a border coordinate.
    /// </summary>
    public bool InEdge(Int2 coor)
    {
        if (!InBuilding(coor))
        {
            return false;
        }
        return coor.x == leftDown.x ||
               coor.y == leftDown.y ||
               coor.x == rightUp.x ||
               coor.y == rightUp.y;
    }

    public bool InInside(Int2 coor)
    {
        return InBuilding(coor) && !InEdge(coor);
    }

    public bool InBuilding(Int2 coor)
    {
        return coor.x >= this.leftDown.x &&
               coor.x <= this.rightUp.x &&
               coor.y >= this.leftDown.y &&
               coor.y <= this.rightUp.y;
    }

    /// <summary>
    /// Footprints match on leftDown and size, which also fix rightUp.
    /// </summary>
    public bool Equals(PathFindBuilding other)
    {
        if (other == null)
        {
            return false;
        }
        return this.leftDown == other.leftDown && this.size == other.size;
    }
}
