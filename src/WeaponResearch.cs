/*
 * Drives the research sub-panel of the weapon screen, which shows the player's score, gold and
 * research-picture counts and lets the player research parts with gold or with pictures of a
 * chosen quality. Open creates the panel through the base class, fills the labels and then
 * registers click handlers whose payloads select the action. Clicks are checked locally (picture
 * count, gold, free library space) before a WeaponRpc request is sent. The answer comes back
 * through OnOperateResult, which refreshes the labels and opens the result window. Two TimeManager
 * schedule ids are kept in fields so that a pending panel flip or item-got sequence can be
 * cancelled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WeaponDataStructure;

public class WeaponResearch : WeaponSubSystem {
    private Dictionary<Quality, string> qualityItemTable = new Dictionary<Quality, string> {
        {Quality.White, "White"},
        {Quality.Green, "Green"},
        {Quality.Blue, "Blue"},
        {Quality.Purple, "Purple"},
        {Quality.Orange, "Orange"},
    };

    /// <summary>
    /// Id of the next pending IterItemGot step; Clear and ShowItemGot cancel it through
    /// ClearShowItemGot.
    /// </summary>
    private int itemGotScheduleID;
    private Quality curSelectQuality;

    /// <summary>
    /// Id of the pending flip completion from SwitchDetail, -1 when none; a positive value means a
    /// flip is still running and is cancelled before a new one starts.
    /// </summary>
    private int mSwitchScheduleID = -1;
    public override void Open() {
        // Must run first: the setters below return early, and the button update and RegisterEvents
        // rely on panelTr, which the base call creates or reactivates.
        base.Open();
        WeaponUserData weaponData = WeaponSystem.GetWeaponData();
        SetScore(weaponData.GetScore());
        SetGold(UserData.Instance.Gold);
        SetPictureAmount(weaponData.GetPictureTable());
        UpdateButtonState(weaponData);

        // Registered after the labels are filled; every Open registers the handlers again.
        RegisterEvents();
    }

    public override string GetPrefabPath() {
        return UIWeapon.RESEARCH_PREFAB;
    }

    public override string GetName() {
        return UIWeapon.NAME_RESEARCH;
    }
    public void ShowSheet(bool havePicture) {
    }

    public void SetScore(int score) {
        // Does nothing before the panel exists or after Close has cleared panelTr; SetGold and
        // SetPictureAmount follow the same rule.
        if (panelTr == null) {
            return;
        }
        Transform panel = panelTr.Find("Score/score");
        UILabel label = panel.gameObject.GetComponent<UILabel>();
        label.text = "" + score;
    }

    public void SetGold(int gold) {
        if (panelTr == null) {
            return;
        }
        Transform panel = panelTr.Find("Gold/gold");
        UILabel label = panel.gameObject.GetComponent<UILabel>();
        label.text = "" + gold;
    }
    /// <summary>
    /// Sums the counts of every quality; for example 3 white and 2 blue pictures give 5, and an
    /// empty table gives 0.
    /// </summary>
    public int GetTotalPictureAmount(Dictionary<Quality, int> picTab) {
        int amount = 0;
        foreach (KeyValuePair<Quality, int> pair in picTab) {
            int result = 0;
            picTab.TryGetValue(pair.Key, out result);
            amount += result;
        }
        return amount;
    }

    public void SetPictureAmount(Dictionary<Quality, int> picTab) {
        if (panelTr == null) {
            return;
        }

        // This label shows the total over all qualities; the per-quality counts on the detail face
        // are written by UpdatePictureAmount.
        Transform panel = panelTr.Find("PictureResearch");
        UILabel own = panel.Find("Own").gameObject.GetComponent<UILabel>();
        own.text = String.Format("当前拥有图纸[97FBFF]{0}[-]张",
            GetTotalPictureAmount(picTab));
    }

    public override void OnRefresh() {
        WeaponUserData weaponData = WeaponSystem.GetWeaponData();
        SetScore(weaponData.GetScore());
        SetGold(UserData.Instance.Gold);
        SetPictureAmount(weaponData.GetPictureTable());
        UpdateButtonState(weaponData);
        // Unlike Open, this also updates the main-scene weapon display and the per-quality counts
        // on the picture detail face, and UpdatePictureAmount has no panel null check.
        MainSceneAccesories.UpdateWeapon();

        UpdatePictureAmount();
    }

    public override void OnOperateResult(ModifyResult result) {
        UtilLog.LogNormal("WEAPON RESEARCH OnOperateResult:"
            + result.gotWeapons.Count);
        bool researchCode = false;
        // Only the three research results are handled here; put-on, take-off, merge and exchange
        // codes are ignored by this panel.
        if (result.code == WeaponConst.RESULT_GOLD_RESEARCH ||
            result.code == WeaponConst.RESULT_PICTURE_RESEARCH ||
            result.code == WeaponConst.RESULT_PICTURE_RESEARCH_ALL) {
             researchCode = true;
        }
        if (researchCode) {
            // Labels are refreshed before the result window opens, so they already show the new
            // totals.
            OnRefresh();
            ShowResearchResult(result);
        }
    }

    private void ShowResearchResult(ModifyResult result) {
        // While the newbie guide runs, the result window is not opened, though the labels were
        // already refreshed by the caller.
        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide()) {
            return;
        }
        WeaponResearchResult.Open(result);
    }
    private void UpdateButtonState(WeaponUserData weaponData) {
    }

    public override void RegisterEvents() {
        // Same value as UIWeapon.PATH_RESEARCH. Payloads tell the shared handlers what to do. A
        // bool shows or hides a detail face. An object[] of quality and count drives picture
        // research, where count 0 means all pictures of that quality. An int is the number of gold
        // researches: 1, 10, or 50 for senior research.
        string prefix = "/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/WeaponResearch";
        // Button AddGold
        UIEventManager.RegisterClickEvent(prefix + "/Gold/AddGold",
            new UIEventManager.UIEventCallback(OnClickAddGold), null);
        // Button ResearchAllPicture 
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureResearch/Research",
            new UIEventManager.UIEventCallback(OnClickResearchAllPicture), 
            null);
        
            // Button ShowPictureDetail
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureResearch/BgBtn",
            new UIEventManager.UIEventCallback(OnShowPictureDetail), 
            true);

        // Button HidePictureDetail
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/BgBtn",
            new UIEventManager.UIEventCallback(OnShowPictureDetail), 
            false);

        // Button Res Picture By White
        object[] args = new object[] {Quality.White, 1};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/WhiteResearch",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);

        // Button Res Picture By Green
        args = new object[] {Quality.Green, 1};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/GreenResearch",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);

        // Button Res Picture By Blue
        args = new object[] {Quality.Blue, 1};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/BlueResearch",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);
        
        // Button Res Picture By Purple
        args = new object[] {Quality.Purple, 1};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/PurpleResearch",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);

        // Button Res Picture By Orange
        args = new object[] {Quality.Orange, 1};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/OrangeResearch",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);

        // Button Res All Pictures By White
        args = new object[] {Quality.White, 0};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/WhiteResearchAll",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);

        // Button Res All Pictures By Green
        args = new object[] {Quality.Green, 0};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/GreenResearchAll",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);

        // Button Res All Pictures By Blue
        args = new object[] {Quality.Blue, 0};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/BlueResearchAll",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);
        
        // Button Res All Pictures By Purple
        args = new object[] {Quality.Purple, 0};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/PurpleResearchAll",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);

        // Button Res All Pictures By Oragne
        args = new object[] {Quality.Orange, 0};
        UIEventManager.RegisterClickEvent(
            prefix + "/PictureDetail/OrangeResearchAll",
            new UIEventManager.UIEventCallback(OnClickResearchByPicture),
            args);

        // Button Gold 1 Research
        UIEventManager.RegisterClickEvent(
            prefix + "/GoldResearch/Research1",
            new UIEventManager.UIEventCallback(OnClickResearchByGold),
            1);

        // Button Gold 10 Research
        UIEventManager.RegisterClickEvent(
            prefix + "/GoldResearch/Research10",
            new UIEventManager.UIEventCallback(OnClickResearchByGold),
            10);

        // Button ShowGoldDetai
        UIEventManager.RegisterClickEvent(
            prefix + "/GoldResearch/BgBtn",
            new UIEventManager.UIEventCallback(OnShowGoldDetail),
            true);

        // Button HideGoldDetail
        UIEventManager.RegisterClickEvent(
            prefix + "/GoldDetail/BgBtn",
            new UIEventManager.UIEventCallback(OnShowGoldDetail),
            false);

        // Button Senior Research
        UIEventManager.RegisterClickEvent(
            prefix + "/SeniorResearch/Research",
            new UIEventManager.UIEventCallback(OnClickResearchByGold),
            50);

        // Button ShowSeniorDetail
        UIEventManager.RegisterClickEvent(
            prefix + "/SeniorResearch/BgBtn",
            new UIEventManager.UIEventCallback(OnShowSeniorDetail),
            true);

        // Button HideSeniorDetail
        UIEventManager.RegisterClickEvent(
            prefix + "/SeniorDetail/BgBtn",
            new UIEventManager.UIEventCallback(OnShowSeniorDetail),
            false);
    }

    // Button ShowPictureDetail
    private void OnShowPictureDetail(object param) {
        // true flips to the detail face and false back to the research face; the cast throws if a
        // payload other than bool is registered for these buttons.
        bool flag = (bool)param;
        SwitchDetail("PictureResearch", "PictureDetail", flag);
    }

    // Button ShowGoldDetai
    private void OnShowGoldDetail(object param) {
        bool flag = (bool)param;
        SwitchDetail("GoldResearch", "GoldDetail", flag);
    }

    // Button ShowSeniorDetail
    private void OnShowSeniorDetail(object param) {
        bool flag = (bool)param;
        SwitchDetail("SeniorResearch", "SeniorDetail", flag);
    }

    /// <summary>
    /// Flips between a research face and its detail face. The face being hidden rotates to 90
    /// degrees about X over half a second, edge-on to the camera, and only then does OnActiveObject
    /// swap which face is active. With showDetail true, from is the detail face to show and to is
    /// the research face to hide.
    /// </summary>
    private void SwitchDetail(string researchName, string detailName,
        bool showDetail) {
        // A second click mid-flip cancels the pending swap, so the earlier swap does not fire
        // after the new flip has begun.
        if (mSwitchScheduleID > 0) {
            TimeManager.RemoveSchedule(mSwitchScheduleID);
        }
        Transform research = panelTr.Find(researchName);
        Transform detail = panelTr.Find(detailName);
        Transform from;
        Transform to;
        if (showDetail) {
            from = detail;
            to = research;
        } else {
            from = research;
            to = detail;
        }
        float duration = 0.5f;
        // Both faces are reset to no rotation, so a face left turned by an earlier flip is upright
        // when it is shown again.
        from.localRotation = Quaternion.identity;
        to.localRotation = Quaternion.identity;
        TweenRotation.Begin(to.gameObject, duration,
            Quaternion.Euler(90, 0, 0));
        mSwitchScheduleID = TimeManager.RunAfterTime(duration,
            new ScheduleCallback(OnActiveObject),
            new object[] {from.gameObject , to.gameObject });

        // Picture counts are written as soon as the picture detail face is requested, before the
        // flip ends.
        if (showDetail && detailName == "PictureDetail") {
            UpdatePictureAmount();
        }
    }

    private string GetAmountText(int amount) {
        return "x" + amount;
    }

    /// <summary>
    /// Writes each quality's count as text such as x3 onto the picture detail face; assumes panelTr
    /// is set.
    /// </summary>
    private void UpdatePictureAmount() {
        Transform panel = panelTr.Find("PictureDetail");
        WeaponUserData weaponData = WeaponSystem.GetWeaponData();
        int white = weaponData.GetPictureCount(Quality.White);
        int green = weaponData.GetPictureCount(Quality.Green);
        int blue = weaponData.GetPictureCount(Quality.Blue);
        int purple = weaponData.GetPictureCount(Quality.Purple);
        int orange = weaponData.GetPictureCount(Quality.Orange);

        panel.Find("WhiteAmount").gameObject.GetComponent<UILabel>().text =
            GetAmountText(white);
        panel.Find("GreenAmount").gameObject.GetComponent<UILabel>().text =
            GetAmountText(green);
        panel.Find("BlueAmount").gameObject.GetComponent<UILabel>().text =
            GetAmountText(blue);
        panel.Find("PurpleAmount").gameObject.GetComponent<UILabel>().text =
            GetAmountText(purple);
        panel.Find("OrangeAmount").gameObject.GetComponent<UILabel>().text =
            GetAmountText(orange);
    }

    /// <summary>
    /// Runs when the flip duration ends: pair[0] is the face to show and pair[1] the face to hide,
    /// matching the from and to order in SwitchDetail.
    /// </summary>
    private void OnActiveObject(object param) {
        object[] pair = (object[])param;
        GameObject prefab = (GameObject)pair[0];
        GameObject target = (GameObject)pair[1];
        UtilUnity.ActiveObject(prefab, true);
        UtilUnity.ActiveObject(target, false);
        // Marks that no flip is pending, so the next SwitchDetail does not try to cancel a
        // schedule that has already run.
        mSwitchScheduleID = -1;
    }

    /// <summary>
    /// Researches every picture of every quality in one request; the library must have room for one
    /// part per picture, so 5 pictures need 5 free slots.
    /// </summary>
    private void OnClickResearchAllPicture(object param) {
        WeaponUserData weaponData = WeaponSystem.GetWeaponData();
        int totalCnt = GetTotalPictureAmount(weaponData.GetPictureTable());
        if (totalCnt <= 0) {
            TinyTip.ShowTips("你当前没有图纸");
            return;
        }
        if (!HaveEnoughLibSpace(totalCnt)) {
            TinyTip.ShowTips("配件库空间不足");
            return;
        }
        WeaponRpc.C2SAllPictureResearch();
    }
    private void OnClickAddGold(object args) {
        UtilLog.LogNormal("OnClickAddGold");
        VipCtrl.Open();
        WeaponSystem.TempLeave(true);
    }
    /// <summary>
    /// Price in gold is 20 per research, with ten costing 180 instead of 200; 1 gives 20, and the
    /// senior button's 50 gives 1000.
    /// </summary>
    private int CalcResearchGold(int cnt) {
        if (cnt == 10) {
            return 180;
        } else {
            return cnt * 20;
        }
    }
    /// <summary>
    /// True when cnt more parts still fit; with a size of 50 and 45 held, cnt 5 passes and cnt 6
    /// fails.
    /// </summary>
    private bool HaveEnoughLibSpace(int cnt) {
        WeaponUserData weaponData = WeaponSystem.GetWeaponData();
        int libSize = weaponData.GetMaxLibSize();
        int count = weaponData.GetLibWeaponCount();
        return (cnt + count <= libSize);
    }
    /// <summary>
    /// Dialog callback for a gold shortfall; only on confirm does it close the weapon screen and
    /// open the top-up screen.
    /// </summary>
    private static void GoToCashShop(bool isSure, object args) {
        if (!isSure) {
            return;
        }
        AudioManager.PlaySecondLevelBtnAudio();
        WeaponSystem.Close();
        VipCtrl.Open();
    }
    /// <summary>
    /// Checks, in order, a positive count, enough gold for CalcResearchGold(cnt) and enough library
    /// space; each failure shows its own message and returns false.
    /// </summary>
    private bool CheckCanGoldResearch(int cnt) {
        if (cnt <= 0) {
            UtilLog.LogError("weapon bad gold research cnt:" + cnt);
            ShowTips("错误的军费研发次数：" + cnt);
            return false;
        }
        int curGold = CalcResearchGold(cnt);
        if (UserData.Instance.Gold < curGold) {
            AlertDialog.ShowDialog(
                new AlertDialog.Control(GoToCashShop),
                null, "军费不足!", string.Empty,
                new string[]{"去充值", "取消"}, AlertDialog.Style.Welcome
            );
            return false;
        }
        if (!HaveEnoughLibSpace(cnt)) {
            ShowTips("配件库空间不足");
            return false;
        }
        return true;
    }

    // Button Gold 1 Research
    // Button Gold 10 Research
    public void OnClickResearchByGold(object args) {
        int cnt = (int) args;
        UtilLog.LogNormal("OnClickResearchByGold " + cnt);
        // Checked before the confirm dialog so the player is not asked to confirm a research that
        // would fail.
        if (!CheckCanGoldResearch(cnt)) {
            return;
        }
        string msg = string.Format("确认用[00FF00]{0}[-]军费研发[00FF00]{1}[-]次吗",
            CalcResearchGold(cnt), cnt);
        AlertDialog.ShowDialog(new AlertDialog.Control(OnConfirmGoldResearch),
            cnt, "确认研发", msg, new string[]{"确定", "取消"}, AlertDialog.Style.Welcome);
    }

    private void OnConfirmGoldResearch(bool ok, object param) {
        if (!ok) {
            return;
        }
        int cnt = (int) param;
        // Checked again after confirmation because gold and library space can change while the
        // dialog is open.
        if (!CheckCanGoldResearch(cnt)) {
            return;
        }
        WeaponRpc.C2SGoldResearch(cnt);
    }

    private void OnClickResearchByPicture(object param) {
        object[] pair = (object[]) param;
        Quality q = (Quality) pair[0];
        int cnt = (int) pair[1];

        int curPicCnt = WeaponSystem.GetWeaponData().GetPictureCount(q);
        if (curPicCnt <= 0) { 
            ShowTips("您的该品质图纸不足");
            return;
        }
        // A count of 0 or less means all pictures of this quality: with 4 blue pictures and count
        // 0, space is 4 and the request asks for 4 researches, while count 1 asks for one.
        int space = (cnt <= 0) ? curPicCnt : cnt;
        if (!HaveEnoughLibSpace(space)) {
            ShowTips("配件库空间不足");
            return;
        }
        WeaponRpc.C2SPictureResearch((int)q, space);
    }

    private void OnClickOpenSheet(object args) {
        UtilLog.LogDebug("WEAPON OnClickOpenSheet");
        bool havePicture = (bool)args;
    }

    public override void Clear() {
        ClearShowItemGot();
    }

    /// <summary>
    /// Stops only the pending item-got step; the effect and items already created are still
    /// destroyed after their two-second timers.
    /// </summary>
    public void ClearShowItemGot() {
        TimeManager.RemoveSchedule(itemGotScheduleID);
    }
    /// <summary>
    /// Plays a research effect on the panel, then reveals up to five gained parts, one every 0.2
    /// seconds, under the picture or gold research area.
    /// </summary>
    public void ShowItemGot(List<WeaponDataStructure.Weapon> weapons, bool isPictureResearch) {
        if (panelTr == null || weapons == null || weapons.Count <= 0) {
            return;
        }
        GameObject efxAsset = AssetManager.GetAsset("Effect/UI/UI_junxie.prefab") as GameObject;
        GameObject efxObj = GameObject.Instantiate(efxAsset) as GameObject;
        Transform efxTrans = efxObj.transform;
        // Local position and scale are read before reparenting and written back afterwards,
        // because assigning Transform.parent keeps the world values and would change the local
        // ones.
        Vector3 pos = efxTrans.localPosition;
        Vector3 scale = efxTrans.localScale;
        efxTrans.parent = panelTr;
        efxTrans.localPosition = pos;
        efxTrans.localScale = scale;

        GameObject.Destroy(efxObj, 2);

        // At most five items are shown; GetRange gives a new list, so only with five or fewer does
        // the later RemoveAt shrink the caller's own list.
        if (weapons.Count > 5) {
            weapons = weapons.GetRange(0, 5);
        }
        // Cancels any earlier sequence so that two do not interleave under the same parent.
        ClearShowItemGot();
        Transform parent = (isPictureResearch) ?
            panelTr.Find("PictureResearch/Weapon") :
            panelTr.Find("GoldResearch/Weapon");
        List<object> param = new List<object> {weapons, parent};
        IterItemGot(param);
    }

    /// <summary>
    /// Each step shows the first remaining weapon, removes it and schedules itself again; three
    /// weapons give items at 0, 0.2 and 0.4 seconds, then a fourth call finds the list empty and
    /// stops.
    /// </summary>
    private void IterItemGot(object param) {
        List<object> pair = (List<object>) param;
        List<WeaponDataStructure.Weapon> weapons = (List<WeaponDataStructure.Weapon>) pair[0];
        Transform parent = (Transform) pair[1];
        // Also stops when the parent area is inactive, for example after a detail flip has hidden
        // its research face, so no items appear on a hidden face.
        if (weapons == null || weapons.Count <= 0 || parent == null ||
            !parent.gameObject.active) {
            ClearShowItemGot();
            return;
        }
        WeaponDataStructure.Weapon weapon = weapons[0];
        weapons.RemoveAt(0);
        // The item is named by the weapon's serverID under the parent's full path and is destroyed
        // after two seconds.
        Transform item = UIManager.GetOrCreateUI(UtilUnity.GetFullPath(parent),
            weapon.serverID, "UI/Weapon/ItemGot");
        GameObject.Destroy(item.gameObject, 2);
        List<object> next = new List<object> {weapons, parent};
        itemGotScheduleID = TimeManager.RunAfterTime(0.2f,
            new ScheduleCallback(IterItemGot), next);
    }
}
