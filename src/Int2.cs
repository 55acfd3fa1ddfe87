using UnityEngine;

/// <summary>
/// An integer point of the map grid: x along the world x axis, y along the world z axis. A class:
/// assigning one shares it (new Int2(other) copies it), and "no point" is null. Two points are
/// equal (Equals, ==) when their x and y are.
/// </summary>
public class Int2
{
    public int x;
    public int y;

    public Int2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public Int2(Int2 other)
    {
        this.x = other.x;
        this.y = other.y;
    }

    public static Int2 zero
    {
        get { return new Int2(0, 0); }
    }

    /// <summary>
    /// A point outside every map (the whole map runs from Map.SizeMin to Map.SizeMax), used as
    /// "not set yet".
    /// </summary>
    public static Int2 Invalid
    {
        get { return new Int2(int.MinValue, int.MinValue); }
    }

    /// <summary>
    /// The grid cell holding a point given in grid units: (3.7, 4.2) is cell (3, 4).
    /// </summary>
    public static Int2 FromVector2(Vector2 v)
    {
        return new Int2(Mathf.FloorToInt(v.x), Mathf.FloorToInt(v.y));
    }

    /// <summary>
    /// Straight-line distance from the cell to the map centre (Map.CenterCoor).
    /// </summary>
    public static float DistanceToCenter(Int2 coor)
    {
        int dx = coor.x - Map.CenterCoor.x;
        int dy = coor.y - Map.CenterCoor.y;
        return Mathf.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Dot product of the two points taken as vectors; 0 when they stand at a right angle.
    /// </summary>
    public int Dot(Int2 other)
    {
        return x * other.x + y * other.y;
    }

    public override bool Equals(object obj)
    {
        Int2 other = obj as Int2;
        return !ReferenceEquals(other, null) && x == other.x && y == other.y;
    }

    public override int GetHashCode()
    {
        return x * 73856093 ^ y * 19349663;
    }

    public static bool operator ==(Int2 a, Int2 b)
    {
        if (ReferenceEquals(a, null))
            return ReferenceEquals(b, null);
        return a.Equals(b);
    }

    public static bool operator !=(Int2 a, Int2 b)
    {
        return !(a == b);
    }

    public override string ToString()
    {
        return string.Format("({0}, {1})", x, y);
    }
}
