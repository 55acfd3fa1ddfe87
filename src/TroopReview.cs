/*
 * Shows a panel listing the player's soldier types and defense buildings, two entries per row,
 * with one tab for each. Open reloads the data into static lists, builds the panel on first use,
 * adds pooled rows up to the needed row count and fills them for the current tab. The tab handlers
 * refill the same rows. Close starts the hide effect, then after a short scheduled delay hides the
 * panel and runs Clear, which destroys it and empties the lists, so the next Open rebuilds it. All
 * state is static, so only one panel exists at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TroopReview
{
    /// <summary>
    /// The selected tab, which decides which list UpdateTroopList fills.
    /// </summary>
    private enum BtnPos
    {
        FIGHT,
        DEFEND,
    }

    private static Transform rootTr = null;
    private static Transform listCameraTr = null;
    private static Transform listParentTr = null;

    private static UILabel tips = null;
    private static UILabel armyScore = null;

    private static BtnPos curPos = BtnPos.FIGHT;

    /// <summary>
    /// One entry per soldier type with its amount, rebuilt from SoldierUtil on every Open.
    /// </summary>
    private static List<SoldierInfo> armyMap = new List<SoldierInfo>();
    private static List<BuildingBase> defendBuildings = new List<BuildingBase>();

    /// <summary>
    /// Pooled row objects, each showing two entries. The pool only grows until Clear empties it.
    /// </summary>
    private static List<Transform> troopItems = new List<Transform>();

    private static int curPopulation = 0;
    private static int populationCapacity = 0;

    public static void Open()
    {
        // Data is loaded first so the row count computed in UpdateTroopList reflects the current
        // soldiers and towers.
        InitTroopData();
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        // Init builds the panel when it has not been built since the last Clear; otherwise the
        // existing panel is shown again.
        if (rootTr) rootTr.gameObject.SetActive(true);
        else Init();
        UpdateTroopList();
        // Close turned this collider off; turning it back on lets the panel be closed again.
        rootTr.Find("CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
        ShowEffect(true);
    }

    public static void JustUnActive()
    {
        if (rootTr != null)
        {
            rootTr.gameObject.SetActive(false);
        }
    }

    public static void Close()
    {
        ShowEffect(false);
        // The panel is hidden and Clear runs 0.01 s later through TimeManager, after
        // ShowEffect(false) has started.
        TimeManager.RunAfterTime(0.01f, new ScheduleCallback(HideRootTr), null);
        // With its collider off, the close button takes no further clicks while the hide is
        // pending.
        rootTr.Find("CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
        MainInfo.JustActive();
        BuildingMenu.Show();
    }

    /// <summary>
    /// Resets the cached transforms, the lists and the tab to FIGHT, and destroys the panel, so a
    /// later Open goes through Init again. tips and armyScore are not reset here, because Init
    /// reassigns them.
    /// </summary>
    public static void Clear()
    {
        listCameraTr = null;
        listParentTr = null;
        curPos = BtnPos.FIGHT;
        armyMap.Clear();
        defendBuildings.Clear();
        troopItems.Clear();
        if (rootTr)
        {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }

    public static void Hide()
    {
        if (rootTr == null) return;
        rootTr.gameObject.SetActive(false);
    }

    /// <summary>
    /// Instantiates the panel prefab under the stretch panel and caches the scroll camera, scroll
    /// parent and labels that the list updates use.
    /// </summary>
    private static void Init()
    {
        var prefabName = "TroopReviewPanel";
        var prefabPath = "UI/TroopReview/TroopReviewPanel";
        var parentPath = "/UIRoot/Camera/Stretch/StretchPanel";
        rootTr = UIManager.InstantiateToParent(prefabPath, parentPath, prefabName);
        listCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollCamera");
        listParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollParent");
        tips = rootTr.Find("Tips/Tips").GetComponent<UILabel>();
        armyScore = rootTr.Find("ArmyScore").GetComponent<UILabel>();
        // The army score is written only here, when the panel is built, and is not refreshed while
        // the panel stays alive.
        armyScore.text = "士兵战斗力" + FamouseMan.GetUserArmyScore();
        // 外部摄像头
        UIViewport viewport = listCameraTr.GetComponent<UIViewport>();
        viewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }

    private static void InitTroopData()
    {
        if (armyMap.Count > 0) { armyMap.Clear(); }
        foreach (var item in SoldierUtil.GetSoldierTypeAmountMap())
             armyMap.Add(new SoldierInfo(item.Key, item.Value));
        if (defendBuildings.Count > 0) { defendBuildings.Clear(); }
        // The field is replaced by the list CityBuildingCtrl returns; the Clear above empties the
        // previous list object first.
        defendBuildings = CityBuildingCtrl.GetCustCategoryBuiidingIds(BuildingCategory.Defense);
        // Population values are cached here and shown by UpdatePopulationUI as "current/max", for
        // example 30/50.
        curPopulation = UserData.Instance.GetCurPopulation();
        populationCapacity = UserData.Instance.GetMaxPopulation();
    }

    private static void UpdateTroopList()
    {
        // Rows are created only for the shortfall. For example, 5 rows needed with 2 pooled
        // creates 3. Extra pooled rows are left for the tab updates to hide.
        int needCreateNum = GetTroopItemCount() - troopItems.Count;
        if (needCreateNum > 0)
        {
            InitTroopItems(needCreateNum);
        }
        UpdatePopulationUI();
        switch (curPos)
        {
            case BtnPos.FIGHT:
                UpdateFightTroopList();
                break;
            case BtnPos.DEFEND:
                UpdateDefendTroopList();
                break;
        }
    }

    private static void UpdatePopulationUI()
    {
        if (rootTr)
            rootTr.Find("Population/Num").gameObject.GetComponent<UILabel>().text 
                = string.Format("{0}/{1}", curPopulation, populationCapacity);
    }

    private static void FixScrollCameraPos()
	{
		if (listCameraTr.gameObject.GetComponent<SpringPosition>())
		{
			listCameraTr.gameObject.GetComponent<SpringPosition>().enabled = false;
		}
        // The spring is disabled first so it cannot move the camera away from this fixed reset
        // position.
        listCameraTr.localPosition = new Vector3(3000.0f, -49.39658f, 0.0f);
    }

    /// <summary>
    /// Rows needed for soldiers, two types per row rounded up: 5 types give 2 + 1 = 3 rows, and 4
    /// types give 2.
    /// </summary>
    private static int GetFightTroopNum()
    {
        int troopNum = armyMap.Count;
        return troopNum % 2 == 0 ? troopNum / 2 : (troopNum / 2) + 1;
    }

    private static int GetDefendTroopNum()
    {
        int troopNum = defendBuildings.Count;
        return troopNum % 2 == 0 ? troopNum / 2 : (troopNum / 2) + 1;
    }

    /// <summary>
    /// The pool size covers soldiers and towers together: 5 soldier types and 4 towers give 9
    /// entries, so 5 rows.
    /// </summary>
    private static int GetTroopItemCount()
    {
        int troopNum = defendBuildings.Count + armyMap.Count;
        return troopNum % 2 == 0 ? troopNum / 2 : (troopNum / 2) + 1;
    }

    /// <summary>
    /// Appends num rows below the existing ones, each 111 units lower than the last and named by
    /// its pool index. With 2 rows pooled and num 3, TroopItem2 to TroopItem4 go to y -222, -333
    /// and -444. Each row's UIDragCamera points at the list's draggable camera, so dragging a row
    /// scrolls the list.
    /// </summary>
    private static void InitTroopItems(int num)
    {
        Transform itemTr = null;
        float itemHeight = 111f;
        UIDraggableCamera draggableCamera = listCameraTr.GetComponent<UIDraggableCamera>();
        int baixiaoBiao = troopItems.Count;
        for (var i = 0; i < num; i++)
        {
            itemTr = UIManager.InstantiateToParent("UI/TroopReview/TroopItem", "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollParent", string.Format("TroopItem{0}", baixiaoBiao + i));
            itemTr.gameObject.AddComponent<TroopItem>();
            itemTr.transform.localPosition = new Vector3(0, -itemHeight * (i + baixiaoBiao), 0);
            itemTr.GetComponent<UIDragCamera>().draggableCamera = draggableCamera;
            troopItems.Add(itemTr);
        }
    }

    /// <summary>
    /// Fills the first GetFightTroopNum rows with soldier pairs, taking entries i*2 and i*2+1 for
    /// row i, and hides the remaining pooled rows.
    /// </summary>
    private static void UpdateFightTroopList()
    {
        ActiveFightUI(true);
        tips.gameObject.SetActive(armyMap.Count == 0);
        tips.text = "您还没有一兵一卒";
        Transform itemTr = null;
        TroopItem itemComponent = null;
        int index = 0;
        for (int i = 0; i < troopItems.Count; i++)
        {
            itemTr = troopItems[i];
            if (i < GetFightTroopNum())
            {
                // Row colliders, through which drags reach UIDragCamera, are on only when there
                // are more than three rows.
                itemTr.gameObject.GetComponent<BoxCollider>().enabled = GetFightTroopNum() > 3;
                index = i * 2;
                itemTr.gameObject.SetActive(true);
                itemComponent = itemTr.GetComponent<TroopItem>();
                string sType = armyMap[index].sType;
                // With an odd count, the last row's second slot gets an empty type, amount 0 and
                // level 0. With 5 types, row 2 shows entry 4 and an empty slot.
                string nextSType = index + 1 < armyMap.Count ? armyMap[index + 1].sType : string.Empty;
                int sMount = armyMap[index].sMount;
                int nextSMount = nextSType != string.Empty ? armyMap[index + 1].sMount : 0;
                int sLevel = UserData.Instance.GetSoldierLevel(sType);
                int nextSLevel = nextSType != string.Empty ? UserData.Instance.GetSoldierLevel(nextSType) : 0;
                itemComponent.InitData(new TroopItemData(sType, sMount, sLevel), new TroopItemData(nextSType, nextSMount, nextSLevel));
            }
            else
            {
                itemTr.gameObject.SetActive(false);
            }
        }
        FixScrollCameraPos();
    }

    /// <summary>
    /// Lays towers out after the soldier rows, continuing the two-per-row pairing. Rows before the
    /// soldier row count keep what the fight view last wrote into them.
    /// </summary>
    private static void UpdateDefendTroopList ()
    {
        ActiveFightUI(false);
        tips.gameObject.SetActive(defendBuildings.Count == 0 && armyMap.Count == 0);
        tips.text = "没有任何士兵或防御塔";
        // With no towers, no rows are rewritten and the scroll position is not reset.
        if (defendBuildings.Count == 0) return;
        Transform itemTr = null;
        TroopItem itemComponent = null;
        // An odd soldier count leaves the last soldier row's second slot free, so tower 0 goes
        // there and the loop below starts at tower 1.
        if (armyMap.Count % 2 != 0)
        {
            itemTr = troopItems[GetFightTroopNum() - 1];
            itemComponent = itemTr.gameObject.GetComponent<TroopItem>();
            itemComponent.gameObject.SetActive(true);
            itemComponent.InitSecondItem(new TroopItemData(defendBuildings[0]));
            if (defendBuildings.Count == 1) return;
        }
        int index = 0;
        int baixiaobiao = 0;
        // Tower rows start after the soldier rows and run to the end of troopItems; rows beyond
        // the last tower are hidden.
        for (int i = GetFightTroopNum(); i < troopItems.Count; i++)
        {
            baixiaobiao = i - GetFightTroopNum();
            // With 5 soldier types and 4 towers, tower 0 fills row 2's second slot, row 3 takes
            // towers 1 and 2, and row 4 takes tower 3 and an empty slot.
            if (armyMap.Count % 2 != 0)
                index = baixiaobiao * 2 + 1;
            else
                index = baixiaobiao * 2;
            itemTr = troopItems[i];
            if (index >= defendBuildings.Count)
            {
                itemTr.gameObject.SetActive(false);
                continue;
            }
            itemTr.gameObject.SetActive(true);
            itemComponent = itemTr.gameObject.GetComponent<TroopItem>();
            if (index + 1 >= defendBuildings.Count)
            {
                itemComponent.InitData(new TroopItemData(defendBuildings[index]), new TroopItemData((BuildingBase)null));
            }
            else
            {
                itemComponent.InitData(new TroopItemData(defendBuildings[index]), new TroopItemData(defendBuildings[index + 1]));
            }
        }
        index = 0;
        for (; index < troopItems.Count; index++)
        {
            // Same drag rule as the fight view, but counted over all rows of soldiers and towers
            // together.
            troopItems[index].gameObject.GetComponent<BoxCollider>().enabled = GetTroopItemCount() > 3;
        }
        FixScrollCameraPos();
    }

    /// <summary>
    /// The create button shows only on the defend tab, and the chosen tab's button gets its
    /// selected background.
    /// </summary>
    private static void ActiveFightUI(bool active)
    {
        Transform createBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/CreateBtn");
        if (createBtnTr)
            createBtnTr.gameObject.SetActive(!active);
        if (active)
        {
            SetBtnBg("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightTroopBtn", true);
            SetBtnBg("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/DefendTroopBtn", false);
        }
        else
        {
            SetBtnBg("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightTroopBtn", false);
            SetBtnBg("/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/DefendTroopBtn", true);
        }
    }

    /// <summary>
    /// Shows exactly one of the button's two child backgrounds.
    /// </summary>
    private static void SetBtnBg(string btnPath, bool isChoosed)
    {
        Transform btnTr = UIManager.GetUITransform(btnPath);
        GameObject bg_choosed = UtilUnity.FindChild(btnTr, "Bg_Choosed").gameObject;
        GameObject bg_unchoosed = UtilUnity.FindChild(btnTr, "Bg_Unchoosed").gameObject;
        if (isChoosed)
        {
            bg_choosed.gameObject.SetActive(true);
            bg_unchoosed.gameObject.SetActive(false);
        }
        else
        {
            bg_choosed.gameObject.SetActive(false);
            bg_unchoosed.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing before the panel exists or when the panel has no FightChooseEffect.
    /// </summary>
    private static void ShowEffect(bool show)
    {
        if (!rootTr) return;
        FightChooseEffect chooseEffect = rootTr.gameObject.GetComponent<FightChooseEffect>();
        if (null != chooseEffect)
            chooseEffect.DelayShow(show);
    }

    /// <summary>
    /// Scheduled by Close. After hiding the panel, it calls Clear, which destroys it.
    /// </summary>
    private static void HideRootTr(object args)
    {
        if (rootTr)
            rootTr.gameObject.SetActive(false);
        Clear();
    }

	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
	}

    public static void OnFightTroopBtnClicked(UIEventSender evtSender)
    {
        // Clicking the current tab does nothing, and no sound plays.
        if (curPos == BtnPos.FIGHT) return;
        curPos = BtnPos.FIGHT;
        UpdateFightTroopList();
        AudioManager.PlaySecondLevelBtnAudio();
    }

    public static void OnDefendTroopBtnClicked(UIEventSender evtSender)
    {
        if (curPos == BtnPos.DEFEND) return;
        curPos = BtnPos.DEFEND;
        UpdateDefendTroopList();
        AudioManager.PlaySecondLevelBtnAudio();
    }

    public static void OnResearchBtnClicked(UIEventSender evtSender)
    {
        // Research needs a building of type b1014 to exist.
        if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1014"))
        {
            TinyTip.Instance().SetTip("[FF0000]无法研究，请建造聚变研究所[-]");
            return;
        }
        // Only the first entry of the upgrading list is compared with b1014.
        if (CityBuildingCtrl.Instance.GetUpgradingBuildings().Count > 0
             && CityBuildingCtrl.Instance.GetUpgradingBuildings()[0].Type == "b1014")
        {
            TinyTip.Instance().SetTip("[FF0000]聚变研究所正在建造中[-]");
            return;
        }
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
        ArmyResearchCtrl.Show();
    }

    /// <summary>
    /// Like the research and exercise handlers, this closes the panel before opening the target
    /// screen.
    /// </summary>
    public static void OnCreateBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
        BuildingShop.OpenDefendBuildingShop();
    }

    public static void OnFightExerciseBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
        FightCtrl.StartExercise();
    }
}
