/*
 * Plain holder for one reward's icon, atlas, amount and asset name, all set by the constructor.
 */
using UnityEngine;

public class RewardUIInfo
{
    public string iconName;
    public string altasName;
    public int amount;
    public string assetName;

    public RewardUIInfo(string icon, string altas, int num, string asset)
    {
        this.iconName = icon;
        this.altasName = altas;
        this.amount = num;
        this.assetName = asset;
    }
}
