// Stands in for the NGUI toolkit's UIGrid: lays its children out in cells of cellWidth x cellHeight,
// left to right (Horizontal) or top to bottom (Vertical) from its own origin, starting a new column
// or row after maxPerLine children (0: never). It lays out once on Start and again in the Update
// after repositionNow is set, then switches itself off.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Inactive children take no cell.</summary>
    public bool hideInactive = true;
    /// <summary>Children are placed in the order of their names rather than as they sit.</summary>
    public bool sorted = false;

    bool mStarted = false;
    bool mReposition = false;

    /// <summary>Setting it to true lays the children out again in the next Update.</summary>
    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    protected virtual void Start()
    {
        mStarted = true;
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    /// <summary>The children in the order they are laid out.</summary>
    List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    /// <summary>Places every child in its cell, keeping its depth (z). Before Start it only marks
    /// the grid to be laid out then.</summary>
    public virtual void Reposition()
    {
        if (!mStarted)
        {
            mReposition = true;
            return;
        }
        mReposition = false;

        int x = 0;
        int y = 0;
        foreach (Transform t in GetChildList())
        {
            float depth = t.localPosition.z;
            t.localPosition = (arrangement == Arrangement.Horizontal)
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
