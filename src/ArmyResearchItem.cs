/*
 * Drives one army-type row in the research panel. Init finds the child widgets and registers their
 * click handlers. Refresh turns a soldier level into costs, a SoldierState and the set of visible
 * panels. The click handlers check state and resources before sending research, cancel or
 * instant-finish requests over TcpRpc, each throttled by its own one-second freeze flag.
 * BeginResearch and DoneResearch switch the row between its detail and in-progress layouts, and
 * remaining time is always derived from the shared FusionResearcher's start time and duration
 * against server time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ArmyResearchItem : MonoBehaviour
{
    /// <summary>
    /// Type part of every config id; Refresh, DoneResearch and OnHideDone build level-specific ids
    /// from it with UtilString.GetIdFromTypeLevel.
    /// </summary>
    public string ArmyId;

    /// <summary>
    /// Level passed to the last Refresh: negative values force UnActive and display as 0, and 0
    /// shows the unlock label. DoneResearch reads it as the level before the finished research.
    /// </summary>
    public int CurrentLevel;
    public int CostMineral;
    public int CostGas;
    public int CostDark;
    /// <summary>
    /// Zero when State is Top; otherwise read from the config row of the next level.
    /// </summary>
    public int ResearchDuration;

    public Transform   ArmyResearchDetail;
    public Transform   Tip;
    public Transform   Researching;
    public Transform   ArmyResearchProgress;

    public UISprite          ArmyIcon;
    public UILabel           Level;
    public UILabel           ResearchDurationLabel;
    public UILabel           CostMineralLabel;
    public UILabel           CostGasLabel;
    public UILabel           CostDarkLabel;
    public UISlider          ProgressBar;
    public UILabel           RemainDuration;
    public Transform           ResearchButton;
    public Transform           CancelButton;
    public Transform           FinishButton;
    public UISprite        ResearchSprite;
    public UISprite        ResearchSprite_Dis;
    public UILabel           ResearchLabel;

    public Color DisableColor = new Color(111/255.0f, 111/255.0f, 111/255.0f, 128/255.0f);
    public Color ActiveColor = Color.white;

    public BuildingBase FusionResearcher;
    public int ResearcherLevelLimit;
    public SoldierState State;
    /// <summary>
    /// Set when a cancel is confirmed so DoneResearch skips its success tip; cleared by the next
    /// SendResearchRequest.
    /// </summary>
    private bool hideTips = false;

    /// <summary>
    /// While true, Update keeps the instant-finish dialog's price current; set by OnFinish and
    /// cleared by OnFinishConfirm or by time running out.
    /// </summary>
    private bool isFinishImmediatelyDialogOpening = false;
	/// <summary>
	/// Each freeze flag stays true for one second after its request is sent, so repeated taps in
	/// that second send nothing.
	/// </summary>
	private bool isFreezeResearch = false;
	private bool isFreezeCancelResearch = false;
	private bool isFreezeFinishResearch = false;

    void Update()
    {
        if (!isFinishImmediatelyDialogOpening)
        {
            return;
        }

        // Example: start 1000, duration 600 and server time 1500 give 100 seconds left, which
        // ConvertResearchTimeToGold turns into the price shown.
        int remain = FusionResearcher.ResearchStartTime + FusionResearcher.ResearchDuration - TimeManager.GetServerTime();
 
        // 研究完成，时间已到
        if (remain <= 0)
        {
            // Once time is up the dialog is closed and polling stops, so no price for a zero or
            // negative remainder is offered.
            AlertDialog.Close();
            isFinishImmediatelyDialogOpening = false;
            return;
        }

        int num = UtilMath.ConvertResearchTimeToGold(remain);
        AlertDialog.setMsg(string.Format("是否花费{0}军费立即完成研究", UtilString.FormatGreen(num.ToString())));
    }

    /// <summary>
    /// Must run before Refresh or any click, because those read the widgets and FusionResearcher it
    /// fills in. Clicks are registered by each widget's full hierarchy path.
    /// </summary>
    public void Init()
    {
        //buildinglogic
        FusionResearcher = CityBuildingCtrl.Instance.FusionResearcher;

        //icon
        ArmyIcon = transform.Find("ArmyIcon/Icon").gameObject.GetComponent<UISprite>(); ;
        Level = transform.Find("ArmyIcon/Level").gameObject.GetComponent<UILabel>();

        //detail
        ArmyResearchDetail = transform.Find("ArmyResearchDetail");
        Tip = transform.Find("Tip");

        Researching = transform.Find("Researching");
        // Stays hidden until Refresh or BeginResearch shows it for the row being researched.
        Researching.gameObject.SetActive(false);

        ResearchDurationLabel = transform.Find("ArmyResearchDetail/Duration").gameObject.GetComponent<UILabel>();
        CostMineralLabel = transform.Find("ArmyResearchDetail/CostMineral/Price").gameObject.GetComponent<UILabel>();
        CostDarkLabel = transform.Find("ArmyResearchDetail/CostDark/Price").gameObject.GetComponent<UILabel>();
        CostGasLabel = transform.Find("ArmyResearchDetail/CostGas/Price").gameObject.GetComponent<UILabel>();

        //progress
        ArmyResearchProgress = transform.Find("ArmyResearchProgress");
        ProgressBar = transform.Find("ArmyResearchProgress").gameObject.GetComponent<UISlider>();
        RemainDuration = transform.Find("ArmyResearchProgress/Remain").gameObject.GetComponent<UILabel>();

        //button
        ResearchButton = transform.Find("ActionButton/ResearchBtn");
        CancelButton = transform.Find("ActionButton/CancelBtn");
        FinishButton = transform.Find("ActionButton/FinishBtn");
        ResearchSprite = transform.Find("ActionButton/ResearchBtn/Research").gameObject.GetComponent<UISprite>();
        ResearchSprite_Dis = transform.Find("ActionButton/ResearchBtn/Research_Dis").gameObject.GetComponent<UISprite>();
        ResearchLabel = transform.Find("ActionButton/ResearchBtn/Label").gameObject.GetComponent<UILabel>(); ;

        //event
        string show_armyinfo_path = UtilUnity.GetFullPath(ArmyIcon.transform);
        UIEventManager.RegisterClickEvent(show_armyinfo_path, new UIEventManager.UIEventCallback(OnShowArmyInfo), null, -1);
        string research_path = UtilUnity.GetFullPath(ResearchButton);
        UIEventManager.RegisterClickEvent(research_path, new UIEventManager.UIEventCallback(OnResearch), null, -1);
        string cancel_path = UtilUnity.GetFullPath(CancelButton);
        UIEventManager.RegisterClickEvent(cancel_path, new UIEventManager.UIEventCallback(OnCancel), null, -1);
        string finish_path = UtilUnity.GetFullPath(FinishButton);
        UIEventManager.RegisterClickEvent(finish_path, new UIEventManager.UIEventCallback(OnFinish), null, -1);
    }

    /// <summary>
    /// The key addresses the research that comes next: level -1 maps to 1 (level + 2), 0 to 1 and n
    /// to n + 1, so level 3 reads the row for level 4. At Top the current level's own row is used.
    /// </summary>
    public void Refresh(int level)
    {
        //根据level判断，兵种是否研究过最高级，如果是，直接显示为满级
        if (level >= ArmyNatureInfo.GetMaxLevel(UtilString.GetIdFromTypeLevel(ArmyId,1)))
        {
            State = SoldierState.Top;
        }

        string key = UtilString.GetIdFromTypeLevel(ArmyId, level == -1 ? level + 2 : level + 1);

        //根据level判断，兵种是否研究过最高级，如果是，直接显示为满级
        if (State == SoldierState.Top)
        {
            key = UtilString.GetIdFromTypeLevel(ArmyId, level);
        }

        CurrentLevel = level;

        // Top uses zero costs. Slots 0, 1 and 3 of the cost list give mineral, gas and dark
        // matter; slot 2 is not read here.
        List<int> curCost = State == SoldierState.Top ? new List<int>() { 0, 0, 0, 0 } : ArmyResearchInfo.GetCost(key);
        CostMineral = curCost[0];
        CostGas = curCost[1];
        CostDark = curCost[3];
        ResearcherLevelLimit = ArmyResearchInfo.GetLevelLimit(key);

        //根据level判断，兵种是否研究过最高级，如果对兵种已经研究过最高级，就不用判断是否已经解锁，否则进行判断
        if (State != SoldierState.Top)
        {

            // Order matters: a negative level or a researcher below the limit wins over Locked, so
            // a level-0 type with a low researcher is UnActive.
            if (level < 0 || FusionResearcher.Level < ResearcherLevelLimit)
            {
                State = SoldierState.UnActive;
            }
            else if (level == 0)
            {
                State = SoldierState.Locked;
            }
            else
            {
                State = SoldierState.UnLocked;
            }
        }


        Level.text = string.Format("{0}", level < 0 ? 0 : level);
        ResearchDuration = State == SoldierState.Top ? 0 : ArmyResearchInfo.GetCostTime(key);
        ResearchDurationLabel.text = string.Format("[00FF00]{0}[-]", UtilMath.FormatCdTime(ResearchDuration));
        // NGUI colour tags: a cost turns red when the user holds less than it, white otherwise.
        CostMineralLabel.text = (UserData.Instance.GetMineral() < CostMineral ? "[FF0000]" : "[FFFFFF]") + CostMineral;
        CostDarkLabel.text = (UserData.Instance.GetDarkMatter() < CostDark ? "[FF0000]" : "[FFFFFF]") + CostDark;
        CostGasLabel.text = (UserData.Instance.GetGas() < CostGas ? "[FF0000]" : "[FFFFFF]") + CostGas;
        //如果对兵种已经研究过最高级，则按钮信息需要显示为已经满级
        ResearchLabel.text = State == SoldierState.Top ? "已满级" : level <= 0 ? "解锁" : "升级";

        // Top and UnActive show the Tip text instead of the detail and button. The other two
        // branches depend on whether BeginResearch made this row ArmyResearchCtrl's current
        // processing item.
        if (State == SoldierState.Top)
        {
            ArmyResearchDetail.gameObject.SetActive(false);
            ResearchButton.gameObject.SetActive(false);
            Tip.gameObject.SetActive(true);
            Tip.gameObject.GetComponent<UILabel>().text = "研究已满级";
            Researching.gameObject.SetActive(false);
            // The "_1" sprite variant is used for Top, UnActive and any level of 0 or below; the
            // plain id appears only for a researched level in the last two branches.
            ArmyIcon.spriteName = string.Format("{0}_1", ArmyId);
        }
        else if (State == SoldierState.UnActive)
        {
            ArmyResearchDetail.gameObject.SetActive(false);
            ResearchButton.gameObject.SetActive(false);
            Tip.gameObject.SetActive(true);
            Tip.gameObject.GetComponent<UILabel>().text = string.Format("需要研究所\n达到{0}级", ResearcherLevelLimit);
            Researching.gameObject.SetActive(false);
            ArmyIcon.spriteName = string.Format("{0}_1", ArmyId);
        }
        else if (ArmyResearchCtrl.Instance.CurrentProcessingItem != this)
        {
            ArmyResearchDetail.gameObject.SetActive(true);
            ResearchButton.gameObject.SetActive(true);
            Tip.gameObject.SetActive(false);
            Researching.gameObject.SetActive(false);
            ArmyIcon.spriteName = level > 0 ? ArmyId : string.Format("{0}_1", ArmyId);
        }
        else
        {
            ArmyResearchDetail.gameObject.SetActive(false);
            ResearchButton.gameObject.SetActive(false);
            Researching.gameObject.SetActive(true);
            Tip.gameObject.SetActive(false);
            ArmyIcon.spriteName = level > 0 ? ArmyId : string.Format("{0}_1", ArmyId);
        }

        // Called last because it reads the State computed above.
        RefreshResearchButton();
    }

    public void RefreshResearchButton()
    {
        // The disabled sprite shows while the researcher building is busy or when this type cannot
        // be researched.
        if (FusionResearcher.State == BuildingState.Researching || State == SoldierState.UnActive || State == SoldierState.Top)
        {
            ResearchSprite.gameObject.SetActive(false);
            ResearchSprite_Dis.gameObject.SetActive(true);
        }
        else
        {
            ResearchSprite.gameObject.SetActive(true);
            ResearchSprite_Dis.gameObject.SetActive(false);
        }
        // The collider depends only on whether the researcher is busy, not on this row's State.
        ResearchButton.GetComponent<BoxCollider>().enabled = FusionResearcher.State == BuildingState.Researching ? false : true;
    }

    /// <summary>
    /// Marks this row as the current processing item, which makes later Refresh calls choose the
    /// in-progress layout.
    /// </summary>
    public void BeginResearch()
    {
        ArmyResearchDetail.gameObject.SetActive(false);
        Researching.gameObject.SetActive(true);
        ResearchButton.gameObject.SetActive(false);
        FinishButton.gameObject.SetActive(false);
        ArmyResearchCtrl.Instance.CurrentProcessingItem = this;

        if (BaseMissionGuide.Instance != null)//任务引导中
        {
            BaseMissionGuide.Instance.OnBeginResearch(this);
        }
    }

    public void DoneResearch()
    {
        ArmyResearchDetail.gameObject.SetActive(true);
        Researching.gameObject.SetActive(false);
        ResearchButton.gameObject.SetActive(true);
        FinishButton.gameObject.SetActive(false);
        AudioManager.PlayRearchOrUnlockFinishAudio();
        if (BaseMissionGuide.Instance != null)//任务引导中
        {
            BaseMissionGuide.Instance.OnDoneResearch(this);
        }

        // Set by OnCancelConfirm, so the success tip is skipped; SendResearchRequest clears it
        // again.
        if (hideTips)
        {
            return;
        }

        // CurrentLevel is the level from before this research, so 0 means an unlock (named by its
        // level-1 row, as level 0 has none), and otherwise the new level is CurrentLevel+1.
        if (CurrentLevel == 0)
        {
            TinyTip.Instance().SetTip(ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(ArmyId, CurrentLevel + 1)) + "解锁成功!");
        }
        else
        {
            TinyTip.Instance().SetTip(ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(ArmyId, CurrentLevel)) + (CurrentLevel + 1) + "级已经研究成功!");
        }
    }

    /// <summary>
    /// Checks run in order: maxed, researcher level, storage cap, then shortfalls. Only when every
    /// check passes is the request sent, with zero gold.
    /// </summary>
    private void OnResearch(object args)
    {
        // 判断兵种是否已经满级
        if (State == SoldierState.Top)
        {
            AudioManager.PlayWarningAudio();
            AlertDialog.ShowDialog(null, null, "提示", "研究已满级", new string[] { "确定" }, AlertDialog.Style.UnEnough);
            return;
        }
        
        if (State == SoldierState.UnActive)
        {
            AudioManager.PlayWarningAudio();
            AlertDialog.ShowDialog(null, null, "提示", string.Format("聚变研究所需达{0}级", UtilString.FormatGreen(ResearcherLevelLimit.ToString())), new string[] { "确定" }, AlertDialog.Style.UnEnough);
            return;
        }

        // Only mineral and gas are checked against the storage limit.
        List<int> curCost = new List<int>() { CostMineral, CostGas };
        // 研究资源是否超上限
        if (UserData.Instance.IsExceedResourceLimit(curCost, new AlertDialog.Control(OnExceedResourceLimit)))
        {
            return;
        }
		
		// 消费水晶和天然气同时不足
        if (CostMineral > UserData.Instance.GetMineral() && CostGas > UserData.Instance.GetGas())
        {
            AudioManager.PlayWarningAudio();
            AlertDialog.ShowDialog(new AlertDialog.Control(OnGotoShop), null, "提示", "您的资源不足!", new string[] { "去商城", "取消" }, AlertDialog.Style.Error);
            if (BaseMissionGuide.Instance != null)
            {
                BaseMissionGuide.Instance.Stop();
            }
        }
        // 消费水晶不足
        else if (CostMineral > UserData.Instance.GetMineral())
        {
            AudioManager.PlayLessMineralAudio();
            AlertDialog.ShowDialog(new AlertDialog.Control(OnGotoShop), null, "提示", "您的水晶不足!", new string[] { "去商城", "取消" }, AlertDialog.Style.Error);
            if (BaseMissionGuide.Instance != null)
            {
                BaseMissionGuide.Instance.Stop();
            }
        }
        // 消费天然气不足
        else if (CostGas > UserData.Instance.GetGas())
        {
            AudioManager.PlayLessGasAudio();
            AlertDialog.ShowDialog(new AlertDialog.Control(OnGotoShop), null, "提示", "您的天然气不足!", new string[] { "去商城", "取消" }, AlertDialog.Style.Error);
			if (BaseMissionGuide.Instance != null)
            {
                BaseMissionGuide.Instance.Stop();
            }
        }
        else if (CostDark > UserData.Instance.GetDarkMatter())
        {
            AlertDialog.ShowDialog(new AlertDialog.Control(OnGotoGoldenCompass), null, "提示", "[FF0000]暗物质不足无法解锁![-]", new string[] { "快速获得", "取消" }, AlertDialog.Style.Error);
            if (BaseMissionGuide.Instance != null)
            {
                BaseMissionGuide.Instance.Stop();
            }
        }
        else 
        {
            // Gold 0 means the research is paid with resources alone.
            SendResearchRequest(0);
            AudioManager.PlaySecondLevelBtnAudio();
        }
    }

	/// <summary>
	/// WaitForSeconds follows scaled game time, so the freeze lasts one second of
	/// Time.timeScale-adjusted time.
	/// </summary>
	private IEnumerator WaitForResearchFreezeTime()
    {
        isFreezeResearch = true;
        yield return new WaitForSeconds(1.0f);
        isFreezeResearch = false;
    }

    void OnExceedResourceLimit(bool issure, object args)
    {
        if (issure)
        {
            // do nothing
        }
    }

    void OnGotoShop(bool isSure,object args)
    {
        if (isSure)
        {
            ArmyResearchCtrl.Hide();
            CashShop.OpenResShop();
        }
    }

    void OnGotoGoldenCompass(bool isSure, object args)
    {
        if (isSure)
        {
            ArmyResearchCtrl.Hide();
            GoldenCompass.Open();
        }
    }
    /// <summary>
    /// Reads the gold amount from the first element of the ArrayList args, checks it as slot 2 of a
    /// four-slot cost, and sends the research request with that gold.
    /// </summary>
    void OnResearchInsufficientRes(bool isSure, object args)
    {
        AlertDialog.Close();
        if (!isSure)
        {
            return;
        }
        int gold = Convert.ToInt32((args as ArrayList)[0]);
        List<int> extraCost = new List<int>() { 0, 0, gold, 0 };

        if (UserData.Instance.IsSufficientResources(extraCost, null, new AlertDialog.Control(OnInsufficientGold)))
        {
            SendResearchRequest(gold);
        }
    }
    void OnResearchInsufficientDark(bool isSure, object args)
    {

    }

    private void SendResearchRequest(int gold)
    {
        // Cleared before the freeze check, so even a throttled tap re-enables the success tip.
        hideTips = false;

		if (isFreezeResearch){
			return;
		}
		StartCoroutine(WaitForResearchFreezeTime());
		
        // Payload: researcher building uid, army type and the gold to pay.
        List<object> proto = new List<object>()
        {
            FusionResearcher.Uid,
            ArmyId,
            gold
        };
        TcpRpc.Call(1009, proto);
    }

    public void OnCancel(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // Only a confirmation in OnCancelConfirm sends the cancel request.
        AlertDialog.ShowDialog(new AlertDialog.Control(OnCancelConfirm), null, "提示", "是否取消研究，将返还50%费用", new string[] { "确定", "取消" }, AlertDialog.Style.UnEnough);
        
    }

    private IEnumerator WaitForCancelResearchFreezeTime()
    {
        isFreezeCancelResearch = true;
        yield return new WaitForSeconds(1.0f);
        isFreezeCancelResearch = false;
    }

    private void OnCancelConfirm(bool isSure, object args)
    {
        if (isSure)
        {
            // Set before the freeze check, so a throttled confirmation still suppresses the tip.
            hideTips = true;
			if (isFreezeCancelResearch){
				return;
			}
			StartCoroutine(WaitForCancelResearchFreezeTime());
			
            List<object> proto = new List<object>()
            {
                FusionResearcher.Uid,
                ArmyId,
            };
            TcpRpc.Call(1010, proto);
        }
    }

    public void OnFinish(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        int remain = FusionResearcher.ResearchStartTime + FusionResearcher.ResearchDuration - TimeManager.GetServerTime();
        int gold = UtilMath.ConvertResearchTimeToGold(remain);
        // The gold passed as dialog args is not used by OnFinishConfirm, which recomputes the
        // price.
        AlertDialog.ShowDialog(new AlertDialog.Control(OnFinishConfirm), gold, "提示", string.Format("是否花费{0}军费立即完成研究",UtilString.FormatGreen(gold.ToString())), new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        // Set after the dialog opens, so from the next frame Update rewrites its message as the
        // price falls.
        isFinishImmediatelyDialogOpening = true;
    }

    private IEnumerator WaitForFinishResearchFreezeTime()
    {
        isFreezeFinishResearch = true;
        yield return new WaitForSeconds(1.0f);
        isFreezeFinishResearch = false;
    }

    private void OnFinishConfirm(bool isSure, object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // Cleared on either answer so Update no longer touches the closed dialog.
        isFinishImmediatelyDialogOpening = false;
        if (!isSure)
        {
            return;
        }

        // Recomputed at confirmation because the price keeps shrinking while the dialog is open.
        int remain = FusionResearcher.ResearchStartTime + FusionResearcher.ResearchDuration - TimeManager.GetServerTime();
        int gold = UtilMath.ConvertResearchTimeToGold(remain);
        // The gold goes in slot 2 of a four-slot cost list; OnInsufficientGold handles the dialog
        // if it is not affordable.
        List<int> extracost = new List<int>() { 0, 0, gold, 0 };
        if (UserData.Instance.IsSufficientResources(extracost,null, new AlertDialog.Control(OnInsufficientGold)))
        {
            SendFinishResearchRequest();
        }
    }

    private void OnInsufficientGold(bool isSure, object args)
    {
        AlertDialog.Close();
        if (!isSure)
        {
            return;
        }
    }

    private void SendFinishResearchRequest()
    {
		if (isFreezeFinishResearch){
			return;
		}
		StartCoroutine(WaitForFinishResearchFreezeTime());
		
        List<object> proto = new List<object>()
        {
            FusionResearcher.Uid,
            ArmyId,
        };
        TcpRpc.Call(1011, proto);
    }

    /// <summary>
    /// Closes the research panel first, then opens the soldier info from a callback scheduled with
    /// zero delay.
    /// </summary>
    void OnShowArmyInfo(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        ArmyResearchCtrl.CloseFromotheModule();
        TimeManager.RunAfterTime(0.0f, new ScheduleCallback(OnHideDone), null);
    }

    void OnHideDone(object param)
    {
        int level = UserData.Instance.GetSoldierLevel(ArmyId);
        // Levels of 0 or below are raised to 1 so the info view always gets the id of an existing
        // level row.
        level = level > 0 ? level : 1;
        string key = UtilString.GetIdFromTypeLevel(ArmyId, level);
        SoldierInfoCtrl.Open(key, new SoldierInfoCtrl.CloseCallBack(OnSoldierInfoCallBack));
    }

    /// <summary>
    /// Static callback that reopens the research panel when the soldier info view closes.
    /// </summary>
    public static void OnSoldierInfoCallBack(object args)
    {
        ArmyResearchCtrl.Show();
    }
}
