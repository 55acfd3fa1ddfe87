/*
 * Open shows the info popup for the player's first owned star over the space panel, or a tip
 * saying no planet is occupied yet. Close does nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SpaceOccupy
{
    public SpaceOccupy()
    {
    }

    public static void Open()
    {
        List<SpaceDataManager.Star> stars = SpaceDataManager.GetInstance().GetMyStars();
        if (stars == null || stars.Count <= 0)
        {
            TinyTip.ShowTips("你还没有占领星球");
            return;
        }
        SpaceDataManager.Star currentStar = stars[0];

        SpaceStarInfo.ShowStarInfo(currentStar, SpaceConsts.PATH_SPACE_PANEL);
        return;
    }

    public static void Close()
    {
    }
}
