/*
 * Names and full scene paths of the charge rewards panel's nodes, plus a static table that maps
 * the charge and close button paths to their click handlers in ChargeRewards. The paths match the
 * ones ChargeRewards.Init uses to find the same nodes. Reading a constant is compiled in place and
 * does not run the static constructor; only touching clickEventTable builds the table.
 */
using UnityEngine;
using System.Collections;

public class UIChargeRewards
{
    public const string NAME_CHARGE_REWARDS_PANEL = "ChargeRewardsPanel";
    public const string PATH_CHARGE_REWARDS_PANEL =
        "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel";

    public const string NAME_CHARGE_REWARDS_CHARGE_BTN = "ChargeBtn";
    public const string PATH_CHARGE_REWARDS_CHARGE_BTN =
        "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ChargeBtn";

    public const string NAME_CHARGE_REWARDS_CLOSE_BTN = "CloseBtn";
    public const string PATH_CHARGE_REWARDS_CLOSE_BTN =
        "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/CloseBtn";

    public const string NAME_CHARGE_REWARDS_END_TIME = "EndTime";
    public const string PATH_CHARGE_REWARDS_END_TIME =
        "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/EndTime";

    public const string NAME_CHARGE_REWARDS_CHARGE_COUNT = "ChargeCount";
    public const string PATH_CHARGE_REWARDS_CHARGE_COUNT =
        "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ChargeCount";

    public const string NAME_REWARDS_CONTENT = "ContentLists";
    public const string PATH_REWARDS_CONTENT =
        "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ContentLists";

    public const string NAME_REWARD_ITEMS_PARENT = "ScrollParent";
    public const string PATH_REWARD_ITEMS_PARENT =
        "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ContentLists/ScrollParent";

    public const string NAME_REWARD_ITEMS_CAMERA = "ScrollCamera";
    public const string PATH_REWARD_ITEMS_CAMERA =
        "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ContentLists/ScrollCamera";


    /// <summary>
    /// Keyed by full node path; Hashtable.Add throws on a duplicate key, so each path can appear
    /// once.
    /// </summary>
    public static Hashtable clickEventTable;
    //ui事件
    static UIChargeRewards()
    {
        Hashtable functionTags = new Hashtable();
        functionTags.Add(PATH_CHARGE_REWARDS_CHARGE_BTN, new UIStaticEvent.EventHandler(ChargeRewards.OnChargeBtnClicked));
        functionTags.Add(PATH_CHARGE_REWARDS_CLOSE_BTN, new UIStaticEvent.EventHandler(ChargeRewards.OnCloseBtnClicked));

        clickEventTable = functionTags;
    }

}
