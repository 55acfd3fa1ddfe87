/*
 * Static hooks that other code calls at game events. Most have empty bodies, so calling them has
 * no effect; the rest forward to the newbie guide, audio and UI handlers. OnUIButtonClicked fans
 * one click out to several menus in a fixed order. It includes the mission guide only when that
 * instance exists.
 */
using NewbieGuide;

public class EventHook : UnityEngine.MonoBehaviour 
{
    


    public static void OnPayOk(string goodsId, int amount)
    {

    }

    public static void OnEnterFight()
    {

    }

    public static void OnOpenShop()
    {

    }

    public static void OnCloseShop()
    {

    }

    public static void OnClickBuyGoods(string goodsId)
    {

    }

    public static void OnShowShopGoodsByType(int type)
    {

    }

    public static void OnShopBackToTypes()
    {

    }

    public static void OnFightEnd()
    {

    }

    public static void OnFinishNewbieGuide()
    {

    }

    public static void OnJunyingUpgraded()
    {

    }

    public static void OnJiaochangUpgraded()
    {

    }

    public static void OnQimentongdingUpgraded()
    {

    }

    public static void OnAchieveBtnLightChange()
    {

    }

    public static void OnReturnHomeFromFight(int fightType)
    {

    }

    public static void OnShieldStatusChanged()
    {

    }

    public static void OnCreateBuilding()
    {

    }

    public static void OnUIButtonClicked(UIEventSender evtSender)
    {
        // A null sender returns before any handler sees it.
        if (evtSender == null)
        {
            return;
        }

        // 引导玩家升级兵营  引导玩家升级军营 引导玩家升级铁匠铺。
        if (BaseMissionGuide.Instance != null)
        {
            BaseMissionGuide.Instance.OnUiButtonClicked(evtSender.transform);
        }

        // Each handler below receives every click and decides for itself whether it applies; none
        // of them can stop the ones after it.
        TrainSoldierTip.OnUiButtonClicked(evtSender.transform);

        SelectArmy.OnUIButtonClicked(evtSender);
        ArmyMenu.OnUIButtonClicked(evtSender);

        SundriesUI.OnUIButtonClicked(evtSender);

    }

    /// <summary>
    /// 打开战斗结算界面的一刻
    /// </summary>
    /// <param name="wndTransform"></param>
    public static void OnOpenFightEndWnd(UnityEngine.Transform wndTransform)
    {
    }

    public static void OnBeginBuild()
    {
    }

    public static void OnShowFinishBuildImmediate()
    {
    }

    public static void OnUpgradeBuilding()
    {
    }

    public static void OnClientClickAddTrain(string trainType)
    {
    }

    public static void OnServerAddTrain()
    {
    }

    public static void OnLoginSuccess()
    {
        // Guide setup runs on each successful login.
        NewbieGuideCtrl.Init();
    }

    public static void OnOneSoldierTainFinished(string soldierType)
    {
        // The trained type string selects the audio to play.
        AudioManager.PlaySoldierTrainFinishAudio(soldierType);
    }

    // 当士兵移动到战斗指定地点之前，通知视觉导向显示和隐藏
    public static void OnSoldierStop(Soldier soldier)
    {
        NewbieGuide.NewbieGuideCtrl.OnSoldierStop(soldier);
    }
}
