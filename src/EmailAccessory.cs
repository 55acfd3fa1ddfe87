using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One attachment of an open mail: its icon ("Icon") and amount ("Amount"). The icon follows the
/// reward icons of LoginReward: a soldier shows its type id, a weapon its weapon icon, a picture
/// its quality frame, a resource the resource icon.
/// </summary>
public class EmailAccessory : MonoBehaviour
{
    public string mailKey;
    public EmailRead.AccessoryType type;
    public string iconName;
    public int amount;

    /// <summary>
    /// info is [soldierType, ..., amount] for a soldier, the weapon id for a weapon,
    /// [quality, amount] for a picture and [resourceName, amount] for a resource.
    /// </summary>
    public void setValue(string mailKey, EmailRead.AccessoryType type, object info)
    {
        this.mailKey = mailKey;
        this.type = type;
        switch (type)
        {
            case EmailRead.AccessoryType.Soldier:
            {
                List<object> soldierInfo = (List<object>)info;
                iconName = (string)soldierInfo[0];
                amount = Convert.ToInt32(soldierInfo[soldierInfo.Count - 1]);
                break;
            }
            case EmailRead.AccessoryType.Weapon:
            {
                iconName = WeaponSystem.GetWeaponIconName((string)info);
                amount = 1;
                break;
            }
            case EmailRead.AccessoryType.Picture:
            {
                List<object> pictureInfo = (List<object>)info;
                int quality = Convert.ToInt32(pictureInfo[0]);
                iconName = WeaponSystem.GetQualitySpriteName((WeaponDataStructure.Quality)quality);
                amount = Convert.ToInt32(pictureInfo[1]);
                break;
            }
            case EmailRead.AccessoryType.Resouce:
            {
                List<object> resInfo = (List<object>)info;
                iconName = GetResourceIconName((string)resInfo[0]);
                amount = Convert.ToInt32(resInfo[1]);
                break;
            }
        }

        Transform iconTr = transform.Find("Icon");
        if (iconTr != null)
        {
            iconTr.GetComponent<UISprite>().spriteName = iconName;
        }
        Transform amountTr = transform.Find("Amount");
        if (amountTr != null)
        {
            amountTr.GetComponent<UILabel>().text = "x" + amount;
        }
    }

    /// <summary>
    /// The icons of LoginReward.getIconName, by the resource names a mail uses.
    /// </summary>
    public static string GetResourceIconName(string resName)
    {
        switch (resName)
        {
            case "mine":
                return LoginReward.getIconName(0);
            case "gold":
                return LoginReward.getIconName(1);
            case "cash":
                return LoginReward.getIconName(2);
            case "dark":
                return LoginReward.getIconName(3);
        }
        return string.Empty;
    }
}
