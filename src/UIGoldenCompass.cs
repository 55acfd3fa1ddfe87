/*
 * Names the hierarchy paths of the golden compass panel under the shared stretch panel, including
 * its ten-draw display and item list, and binds three of its buttons to static GoldenCompass
 * handlers through clickEventTable. Only constants and the static table are declared, although the
 * class derives from MonoBehaviour.
 */
using UnityEngine;
using System.Collections;

public class UIGoldenCompass : MonoBehaviour
{

    // 界面根路径
    public const string ROOT_GOLDENCOMPASS_PATH = UIHierarchy.PATH_STRETCH_PANEL;

    // 界面
    public const string NAME_GOLDENCOMPASS_PANEL = "GoldenCompassPanel";
    public const string PATH_GOLDENCOMPASS_PANEL = ROOT_GOLDENCOMPASS_PATH + "/" + NAME_GOLDENCOMPASS_PANEL;

    // 关闭
    public const string NAME_GOLDENCOMPASS_CLOSE_BT = "CloseBt";
    public const string PATH_GOLDENCOMPASS_CLOSE_BT = PATH_GOLDENCOMPASS_PANEL + "/" + NAME_GOLDENCOMPASS_CLOSE_BT;

    // 购买按钮
    public const string NAME_GOLDENCOMPASS_BUY_BT = "BuyBt";
    public const string PATH_GOLDENCOMPASS_BUY_BT = PATH_GOLDENCOMPASS_PANEL + "/" + NAME_GOLDENCOMPASS_BUY_BT;

    // 价格
    public const string NAME_GOLDENCOMPASS_BUYCOST = "BuyCost";
    public const string PATH_GOLDENCOMPASS_BUYCOST = PATH_GOLDENCOMPASS_PANEL + "/" + NAME_GOLDENCOMPASS_BUYCOST;

    // 购买方式
    public const string NAME_GOLDENCOMPASS_BUYWAY = "BuyWay";
    public const string PATH_GOLDENCOMPASS_BUYWAY = PATH_GOLDENCOMPASS_PANEL + "/" + NAME_GOLDENCOMPASS_BUYWAY;

    // 十连抽按钮
    public const string NAME_GOLDENCOMPASS_BUYTEN_BTN = "BuyTenBtn";
    public const string PATH_GOLDENCOMPASS_BUYTEN_BTN = PATH_GOLDENCOMPASS_PANEL + "/" + NAME_GOLDENCOMPASS_BUYTEN_BTN;

    // 十连抽展示界面
    public const string NAME_GOLDENCOMPASS_BUYTEN_SHOW = "BuyTenShow";
    public const string PATH_GOLDENCOMPASS_BUYTEN_SHOW = PATH_GOLDENCOMPASS_PANEL + "/" + NAME_GOLDENCOMPASS_BUYTEN_SHOW;

    // 十连抽展示界面关闭按钮
    public const string NAME_GOLDENCOMPASS_BUYTEN_CLOSESHOW = "CloseBuyTenBtn";
    /// <summary>
    /// Resolves to ".../GoldenCompassPanel/BuyTenShow/CloseBuyTenBtn"; it nests under the display
    /// panel, not the main panel, and has no entry in clickEventTable.
    /// </summary>
    public const string PATN_GOLDENCOMPASS_BUYTEN_CLOSESHOW = PATH_GOLDENCOMPASS_BUYTEN_SHOW + "/" + NAME_GOLDENCOMPASS_BUYTEN_CLOSESHOW;

    // 抽卡展示面板List
    public const string NAME_GOLDENCOMPASS_BUYTEN_LIST = "ItemList";
    public const string PATH_GOLDENCOMPASS_BUYTEN_LIST = PATH_GOLDENCOMPASS_BUYTEN_SHOW + "/" + NAME_GOLDENCOMPASS_BUYTEN_LIST;

    // 超级奖励
    public const string NAME_GOLDENCOMPASS_SUPERREWARD = "SuperReward";
    public const string PATH_GOLDENCOMPASS_SUPERREWARD = PATH_GOLDENCOMPASS_PANEL + "/" + NAME_GOLDENCOMPASS_SUPERREWARD;
 
    


    /// <summary>
    /// Each key must be a distinct full path: the initializer calls Hashtable.Add, which throws on
    /// a repeated key during static initialization. The cost, way and super-reward nodes get no
    /// click handler here.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
    {
        {PATH_GOLDENCOMPASS_CLOSE_BT, new UIStaticEvent.EventHandler(GoldenCompass.OnCloseBtClick)},
        {PATH_GOLDENCOMPASS_BUY_BT, new UIStaticEvent.EventHandler(GoldenCompass.OnBuyBtClick)},
        {PATH_GOLDENCOMPASS_BUYTEN_BTN, new UIStaticEvent.EventHandler(GoldenCompass.OnClickBuyTenBtn)},
    };
}
