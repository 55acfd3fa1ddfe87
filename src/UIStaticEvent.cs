/*
 * Dispatches UI events through a static table that maps each event type to a list of per-panel
 * tables, each of which maps full object paths to handlers. OnStaticEvent first asks
 * BaseMissionGuide whether the sender may respond. It then searches the lists in order, runs the
 * first matching handler, reports the click to EventHook and stops.
 */
using System;
using System.Collections;

using UnityEngine;

public class UIStaticEvent : MonoBehaviour
{
    /// <summary>
    /// This is the handler signature shared by every per-panel click table, and it receives the
    /// sender component.
    /// </summary>
    public delegate void EventHandler(UIEventSender evtSender);

    /// <summary>
    /// Only EVENT_CLICK has tables. The input change, submit and check lists are empty, so those
    /// events find no handler. List order sets lookup priority.
    /// </summary>
    private static Hashtable handlerTable = new Hashtable()
	{
		{ UIEventManager.EVENT_CLICK, new ArrayList()
		{
			UILogin.clickEventTable,
			UIBuildingShop.clickEventTable,
			UIAlertDialog.clickEventTable,
			UIMainInfo.clickEventTable,
			UIBuilding.clickEventTable,
			UITrainArmyCtrl.clickEventTable,
			UIEmail.clickEventTable,
			UIArmyResearch.clickEventTable,
			UIChat.clickEventTable,
			UISoldierInfo.clickEventTable,
			UITaskPanel.clickEventTable,
			UIPvpFightChoose.clickEventTable,
			UICashShop.clickEventTable,
			UIArmyMenu.clickEventTable,
			UIEvpArmyMenu.clickEventTable,
			UIAlliance.clickEventTable,
			UIRanking.clickEventTable,
            UIStarSystem.clickEventTable,
            UITroopReview.clickEventTable,
            UISettings.clickEventTable,
            UILoginReward.clickEventTable,
            UINotice.clickEventTable,
            UIStrategy.clickEventTable,
            UIVip.clickEventTable,
            UIFirstCharge.clickEventTable,
            UIStrengthGuide.clickEventTable,
            UIMonthCard.clickEventTable,
            UIChargeRewards.clickEventTable,
            UIBattleReportInfo.clickEventTable,
            UIWeapon.clickEventTable,
            UIGoldenCompass.clickEventTable,
            UIMainTask.clickEventTable,
            SundriesUIConst.clickEventTable,
            UIFightChoose.clickEventTable,
            UIPveBattleResult.clickEventTable,
            UIPvpBattleResult.clickEventTable,
            UIDiscountSale.clickEventTable,
            UIArena.clickEventTable,
            SpaceSystem.clickEventTable,
		} },
        { UIEventManager.EVENT_INPUT_CHANGE, new ArrayList()
        {
        } },
		{ UIEventManager.EVENT_SUBMIT, new ArrayList()
		{
        } },
		{ UIEventManager.EVENT_CHECK, new ArrayList()
        { 
        } },
	};

    public static void OnStaticEvent(string fullName, int evtType, UIEventSender evtSender)
    {
        // The guide gate runs before any lookup, and a false result drops the event for every
        // table. evtSender must be non-null here.
        if (!BaseMissionGuide.ShouldClickResponse(evtSender.transform)) return;
        ArrayList eventTableArrayList = handlerTable[evtType] as ArrayList;
        if (eventTableArrayList == null) return;

        // The first match wins. If two panels used the same path key, the panel listed earlier in
        // handlerTable would handle it, and the later one never would.
        foreach (Hashtable eventTable in eventTableArrayList)
        {
            EventHandler eventHandler = eventTable[fullName] as EventHandler;
            if (eventHandler != null)
            {
                eventHandler(evtSender);

                // The hook runs after the handler, and only when a handler was found.
                EventHook.OnUIButtonClicked(evtSender);

                return;
            }
        }
    }

}
