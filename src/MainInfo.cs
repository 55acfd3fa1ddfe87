/// <summary>
/// Builds and drives the main HUD panel through static members only: it instantiates the InfoPanel
/// prefab once, caches its child transforms in static fields, and fills labels, bars and buttons
/// from UserData and other controllers. Open builds the panel on first use, refreshes it and starts
/// a one-second timer for the protection countdown. Close stops that timer and hides the panel,
/// while Clear destroys the panel so the next Open rebuilds it. The main control button switches
/// between expanded and collapsed function buttons, tracked in mainCtrlBtnState and animated with
/// tweens and delayed TimeManager callbacks. The On...Clicked handlers cancel pending mass-point
/// placement, play the button sound and open another window.
/// </summary>
public class MainInfo
{
    #region 成员变量
    /// <summary>
    /// Also serves as the "panel is built" flag. Open, JustActive, Close and several update methods
    /// test it before touching the UI, so Clear must set it back to null.
    /// </summary>
    private static UnityEngine.Transform rootTr = null;                                     //顶层结点
    private static UnityEngine.Transform horizontalPartTr = null;                           //横向按钮部分
    private static UnityEngine.Transform verticalPartTr = null;                             //竖向按钮部分
    private static UnityEngine.Transform mainCtrlIconTr = null;                             //主控制按钮图片结点
    /// <summary>
    /// True after ShowFuncBtns and false after HideFuncBtns. Each of them flips the value rather
    /// than setting it, so it stays correct only while the two are called alternately;
    /// HideMainCtrl, ShowMainCtrl and OnMainCtrlBtnClicked read it to pick which one to call.
    /// </summary>
    private static bool mainCtrlBtnState = false;                                           //存储主控制按钮状态：收起/弹出
    private static UnityEngine.Transform userInfoRoot = null;                               //玩家等级部分
    private static UnityEngine.Transform userResRoot = null;                                //玩家资源部分
    private static UnityEngine.Transform mainCtrlBtnTr = null;                              //主控制按钮
    private static UnityEngine.Transform hidePartTr = null;                                 //点击主控制按钮后从界面中隐藏的结点
    private static UnityEngine.Transform vipTr = null;                                      //充值按钮结点
    /// <summary>
    /// Set in Init. UpdateProtectTime shows or hides this label's whole object, and writes the
    /// countdown text into lab_Def_State, its DefendCdTime child.
    /// </summary>
    private static UILabel lab_Def = null;
    private static UILabel lab_Def_State = null;
    #endregion

    #region 向外提供的函数
    /// <summary>
    /// Handle of the repeating timer that Open starts; -1 means none has been started yet. Close
    /// and Clear pass it to TimeManager.RemoveSchedule.
    /// </summary>
    private static int scheId = -1;

    /// <summary>
    /// Minimum gap in seconds between two accepted main-control clicks, measured with
    /// realtimeSinceStartup. At 0.5 s it is longer than the 0.3 s tweens and delayed callbacks that
    /// one toggle starts.
    /// </summary>
    const float timeScale = 0.5f;

    /// <summary>
    /// Holds the realtimeSinceStartup of the last accepted click. Because it starts at 0, the first
    /// click is accepted only once the game has run for 0.5 s.
    /// </summary>
    private static float lastCallTime = 0f;///记录上次调用到此方法的时间

    /// <summary>
    /// 显示界面
    /// </summary>
    public static void Open()
    {
        UtilLog.LogNormal("Maininfo.open");
        //如果还没有实例化界面，则进行初始化
        if (!rootTr)
        {
            // Init must run before InitFuncBtnsPos, because the latter reads horizontalPartTr and
            // verticalPartTr, which Init caches. Both run only on the first Open or on the first
            // Open after Clear.
            Init();
            InitFuncBtnsPos();
        }
        //刷新各控件显示
        Refresh();
        // UpdateProtectTime then runs once a second. The handle is kept so that Close and Clear
        // can stop the timer.
        scheId = TimeManager.RunTimeEvery(1f, UpdateProtectTime, null);

        //显示界面
        rootTr.gameObject.SetActive(true);
        ShowSDKFloatUI(true);
    }

    /// <summary>
    /// Shows an already built panel again without creating it and without starting the timer. It
    /// does nothing before the first Open. OnActive calls it when another window hands control
    /// back.
    /// </summary>
    public static void JustActive()
    {
        if (!rootTr)
        {
            return;
        }
        rootTr.gameObject.SetActive(true);
        ShowSDKFloatUI(true);
        Refresh();
    }

    /// <summary>
    /// Hides the panel like Close, but leaves the protection timer running. Refresh still updates
    /// the hidden controls.
    /// </summary>
    public static void JustUnActive()
    {
        if (!rootTr)
        {
            return;
        }
        rootTr.gameObject.SetActive(false);
        ShowSDKFloatUI(false);
        Refresh();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public static void Refresh()
    {
        // UpdateUserRes returns early when gas capacity is zero. That early return does not stop
        // the two button updates that follow it.
        UpdateUserInfo();
        UpdateUserRes();
        UpdateChargeBtnState();
        UpdateEvpBtnState();
    }

    public static void UpdateEvpBtnState()
    {
        // Looked up by absolute path on each call, so nothing happens while the panel does not
        // exist.
        UnityEngine.Transform t = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/EvpBtn");
        if (!t)
        {
            return;
        }
        // The button is visible only when an EvpLimit instance exists and its status is anything
        // other than Disabled.
        t.gameObject.SetActive(EvpLimit.Instance != null && EvpLimit.Instance.Status != EvpStatus.Disabled);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public static void Close()
    {
        if (!rootTr)
        {
            return;
        }
        // The panel stays built, so a later Open skips Init and only refreshes the panel and
        // restarts the timer.
        TimeManager.RemoveSchedule(scheId);

        rootTr.gameObject.SetActive(false);
        ShowSDKFloatUI(false);
    }

    /// <summary>
    /// 清除成员数据（需再重置或登出时调用，否则界面将不能再次打开）
    /// </summary>
    public static void Clear()
    {

        // The SDK float UI is hidden first, whatever state the panel is in.
        ShowSDKFloatUI(false);
        mainCtrlIconTr = null;
        hidePartTr = null;
        mainCtrlBtnState = false;
        userInfoRoot = null;
        userResRoot = null;
        mainCtrlBtnTr = null;
        horizontalPartTr = null;
        verticalPartTr = null;
        //安全处理
        if (scheId != -1)
        {
            // The -1 check skips removal only when no timer has ever been started.
            TimeManager.RemoveSchedule(scheId);
        }
        UIManager.DestoryUI(rootTr);
        // Once rootTr is null, the next Open runs Init and InitFuncBtnsPos again on a new
        // instance.
        rootTr = null; //必须加，不释放
    }
	
	///战斗开始界面更新
	public static void HideMainCtrl()
	{
        // The if has no braces, so it guards only the HideFuncBtns call. The buttons are collapsed
        // only when they are currently expanded, so the state is never flipped twice.
        if (mainCtrlBtnState)

		HideFuncBtns();
    }
	
	///战斗结束界面更新
	public static void ShowMainCtrl()
	{
        // Expands the buttons only when they are collapsed, so repeated calls leave
        // mainCtrlBtnState consistent.
        if (!mainCtrlBtnState)
        {
            ShowFuncBtns();
        }
	}
    #region 聊天相关
    /// <summary>
    /// 显示聊天框
    /// </summary>
    /// <param name="chat"></param>
    public static bool ShowChat(string chat)
    {
        // Returns false when the panel is not built, which tells the caller the text was not
        // shown. Otherwise the text goes to the MainInfoChat component on ChatBtn.
        if (rootTr == null)
        {
            return false;
        }
         
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn").gameObject.GetComponent<MainInfoChat>().ShowChat(chat);
        return true;
    }

    /// <summary>
    /// 显示chat相关
    /// </summary>
    /// <param name="laba"></param>
	public static bool ShowLaba(MainInfoLaba.laba laba)
    {
        if (rootTr == null)
        {
            return false;
        }
        UnityEngine.GameObject gobj = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba").gameObject;

        // The Laba object is activated before the message is added, so a hidden ticker becomes
        // visible with its new message.
        gobj.SetActive(true);
		gobj.GetComponent<MainInfoLaba>().AddMessage(laba);
        return true;
    } 
    #endregion


    public static string GetDefendCdTime()
    {
        // Compares the stored protection end time with server time. A difference of zero or less,
        // such as Protecttime 1000 against server time 1000, gives the first label; any positive
        // difference gives the second.
        if (UserData.Instance.Protecttime - TimeManager.GetServerTime() <= 0)
        {
            return "没有护盾";
        }
        else
        {
            return "护盾中";
        }
    }

    /// <summary>
    /// 更新图标上面新功能的数量
    /// </summary>
    /// <param name="num"></param>
    public static void UpdateCanBuildNum(int num)
    {
        if (rootTr == null)
        {
            return;
        }

        UnityEngine.Transform t = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/CreateBtn/NewCount");
        if (!t)
        {
            return;
        }

        // Zero hides the badge. Any other value, negative included, shows it with the number as
        // text: 3 becomes "3".
        if (num == 0)
        {
            t.gameObject.SetActive(false);
        }
        else
        {
            t.gameObject.SetActive(true);
            t.Find("Label").gameObject.GetComponent<UILabel>().text = num.ToString();
        }
    }

    private static void ShowSDKFloatUI(bool show)
    {
        // Each helper checks Config.chanelId itself, so on other channels this call does nothing.
        ShowUCFloatBtn(show);
        ShowIOSFloatUI(show);
    }

    private static void ShowUCFloatBtn(bool show)
    {
        if (Config.chanelId == ConfigDef.ChanelId.UC)
        {
            // The UC SDK receives a fixed screen position of 100, 20 together with the visibility
            // flag.
            UCGameSdk.showFloatButton(100f, 20f, show);//UC浮动按钮
        }
    }

    private static void ShowIOSFloatUI(bool show)
    {
        if (Config.chanelId == ConfigDef.ChanelId.NineOneIOS
            || Config.chanelId == ConfigDef.ChanelId.Tongbutui)
        {
            // The iOS bridge takes a string flag that is the inverse of show: "0" when showing,
            // "1" when hiding.
            string s = show ? "0" : "1";
            IOSInterface.ShowFloatUI(s);
        }
    }
    #endregion //向外提供的函数

    #region 私有函数
    ///创建界面
    private static void Init()
    {
        string uiTransformRelativePath = "InfoPanel";
        string uiPath = "UI/Panels/InfoPanel";
        // Every later lookup uses absolute paths under StretchPanel/InfoPanel, so they depend on
        // this instance being placed there under that name.
        rootTr = UIManager.InstantiateToParent(uiPath,"/UIRoot/Camera/Stretch/StretchPanel",uiTransformRelativePath);

        horizontalPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal");
        verticalPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical");
        // This local variable hides the static field of the same name and is used only to find
        // Icon. The static field is filled separately a few lines below, from the same path.
        UnityEngine.Transform mainCtrlBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainCtrlBtn");
        mainCtrlIconTr = mainCtrlBtnTr.Find("Icon");

        userInfoRoot = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo");
        userResRoot = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes");

        MainInfo.mainCtrlBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainCtrlBtn");
        MainInfo.hidePartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart");

        // lab_Def is the Label child of UserRes. DefendCdTime is then searched for beneath it with
        // UtilUnity.FindChild.
        MainInfo.lab_Def = userResRoot.Find("Label").GetComponent<UILabel>();
        MainInfo.lab_Def_State = UtilUnity.FindChild(lab_Def.transform, "DefendCdTime").GetComponent<UILabel>();
        Chat.ShowMessage();
        // Needs userResRoot, so it must come after that field is assigned.
        RegistTips();
    }

    private static void RegistTips()
    {
        // Gas, Mineral and DarkMatter each get the same ShowLittleTip handler on their tip object.
        // Gold gets no tip.
        UIEventListener.Get(userResRoot.Find(@"Gas/GasTip").gameObject).onClick += ShowLittleTip;

        UIEventListener.Get(userResRoot.Find(@"Mineral/MineralTip").gameObject).onClick += ShowLittleTip;

        UIEventListener.Get(userResRoot.Find(@"DarkMatter/DarkMatterTip").gameObject).onClick += ShowLittleTip;
    }

    private static void ShowLittleTip(UnityEngine.GameObject go)
    {
        // Shows the Tips child of the clicked object and gives that Tips object a click handler
        // that hides it again.
        UnityEngine.Transform t = UtilUnity.FindChild(go.transform, "Tips");
        t.gameObject.SetActive(true);
        UIEventListener.Get(t.gameObject).onClick += (UnityEngine.GameObject obj)=>
        {
            obj.SetActive(false);
        };
    }

    ///更新显示的用户信息
    private static void UpdateUserInfo()
    {
        // Before login data exists, nothing is updated. Otherwise it sets nickname, VIP level,
        // experience progress, rank name from Jungong and the level effect.
        if (UserData.Instance == null)
        {
            return;
        }
        userInfoRoot.Find("NickName").GetComponent<UILabel>().text = UserData.Instance.Nickname;
        userInfoRoot.Find("VIP").GetComponent<UILabel>().text = string.Format("{0}", VipCtrl.vipLevel);
        userInfoRoot.Find("ExpInfo/Progress Bar").GetComponent<UISlider>().value = ExpInfo.GetLevelUpProgress(UserData.Instance.Exp);
        userInfoRoot.Find("Rank").GetComponent<UILabel>().text = string.Format("{0}", RankInfo.GetNameByJungong(UserData.Instance.Jungong));
        userInfoRoot.Find("Level").GetComponent<LevelScrollingIconShaking>().ShowEffect(UserData.Instance.Exp);
    }

    ///更新显示的用户资源信息
    private static void UpdateUserRes()
    {
        if (UserData.Instance == null)
        {
            return;
        }

        // A gas capacity of zero ends the method before any resource, gold or PlaneOfMoney update.
        if (CityBuildingCtrl.GetGasTotalCapacity() == 0)
            return;

            userResRoot.Find("Gas").GetComponent<NumScrollingIconShaking>().ShowEffect(
                UserData.Instance.GetGas(), CityBuildingCtrl.GetGasTotalCapacity());

            userResRoot.Find("Mineral").GetComponent<NumScrollingIconShaking>().ShowEffect(
                UserData.Instance.GetMineral(), CityBuildingCtrl.GetMineralTotalCapacity());

            userResRoot.Find("DarkMatter").GetComponent<NumScrollingIconShaking>().ShowEffect(
                UserData.Instance.GetDarkMatter(), CityBuildingCtrl.GetDarkMatterTotalCapacity());

            // Gold has no storage cap, so 0 is passed as its capacity.
            userResRoot.Find("Gold").GetComponent<NumScrollingIconShaking>().ShowEffect(
                UserData.Instance.Gold, 0);

            PlaneOfMoney.RefreshGoldShow();
	}

	public static void ShowFlyEffectToUI(CapacityType type, UnityEngine.Vector3 origin)
	{
		// userResRoot is null before Init and after Clear, so the call is ignored then.
		if (userResRoot == null)
		{
			return;
		}
		
		// Only Mineral and Gas have a fly-to-bar effect. Every other CapacityType falls to default
		// and does nothing.
		switch (type)
		{
		case CapacityType.Mineral:
			userResRoot.Find("Mineral").GetComponent<NumScrollingIconShaking>().ShowFlyToBarEffect(origin);
			break;
			
		case CapacityType.Gas:
			userResRoot.Find("Gas").GetComponent<NumScrollingIconShaking>().ShowFlyToBarEffect(origin);
			break;

		default:
			break;
		}	
	}
    
    private static void UpdateChargeBtnState()
    {
        // FirstCharge decides whether the button shows the first-charge version or the normal
        // version.
        ChangeChargeBtnLabel(FirstCharge.CanFirstChargeBtnShow());
    }

	///更改充值按钮上文字为首充或充值
	public static void ChangeChargeBtnLabel(bool firstTime)
	{
        UnityEngine.Transform t = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChargeBtn");
        if (!t)
        {
            return;
        }
        // True selects the first-charge text and FirstIcon, false selects the normal text and
        // NormalIcon. The two icons are always set to opposite states.
        t.Find("Label").GetComponent<UILabel>().text = firstTime ? "首充" : "充值";
        t.Find("FirstIcon").gameObject.SetActive(firstTime);
        t.Find("NormalIcon").gameObject.SetActive(!firstTime);
	}

    //刷新保护时间
    public static void UpdateProtectTime(object args)
    {
        // Runs from the one-second timer. The args parameter only matches the callback shape; Open
        // passes null.
        if (!UserData.Instance)
        {
            return;
        }

        // Example: Protecttime 5000 with server time 4940 gives 60, so the label is shown with
        // UtilMath.FormatCdTime(60). At zero or below, the whole label is hidden.
        int tempTime = (UserData.Instance.Protecttime - TimeManager.GetServerTime());
        if (   tempTime > 0 )
        {
            lab_Def.gameObject.SetActive(true);
            lab_Def_State.text = UtilMath.FormatCdTime(tempTime);
        }
        else 
        {
            lab_Def.gameObject.SetActive(false);
        }
    }

    public static void UpdateProductList(int productcurlist, int producttotallist)
    {
        if (!rootTr)
        {
            return;
        }
        // Writes "current/total", so 2 and 5 become "2/5".
        userInfoRoot.Find("pruductlist").gameObject.GetComponent<UILabel>().text = productcurlist.ToString() + "/" + producttotallist.ToString();  
    }

	/// <summary>
	/// 给物体增加移动动画
	/// </summary>
	/// <param name="gameObjTr">物体的Transform对象</param>
	/// <param name="from">初始点</param>
	/// <param name="to">目标点</param>
	/// <param name="duration">移动时间</param>
	private static void AddTweenPostion(UnityEngine.Transform gameObjTr, UnityEngine.Vector3 from, UnityEngine.Vector3 to, float duration)
	{
		if (!gameObjTr)
		{
			UtilLog.LogWarning("gameObjTr is null!");
			
			return;
		}
		// Starts an NGUI position tween toward the target over duration seconds with ease-out. A
		// null transform only logs a warning.
		TweenPosition tween = TweenPosition.Begin(gameObjTr.gameObject, duration, to);
		tween.method = UITweener.Method.EaseOut;
	}

    ///弹出功能按钮
    private static void ShowFuncBtns()
    {
        // HidePart disappears at once, while the function buttons arrive through the delayed
        // callback below.
        hidePartTr.gameObject.SetActive(false);
        //主控制按钮变成  < 形状
        UnityEngine.Quaternion tempQ;
		tempQ = new UnityEngine.Quaternion();
        tempQ.eulerAngles = new UnityEngine.Vector3(0f, 0f, 180);
        mainCtrlIconTr.localRotation = tempQ;
        mainCtrlIconTr.localPosition = new UnityEngine.Vector3(11.39f, 0f, 0f);
        //横排菜单移动
		UnityEngine.Vector3 from = new UnityEngine.Vector3(510f, 25f, 0f);
        UnityEngine.Vector3 to;
        int i = 0;

        // The background show-in animation plays at double speed.
        rootTr.Find("HorizontalBg").gameObject.animation["uispriteshowin05"].speed = 2;
        rootTr.Find("HorizontalBg").gameObject.animation.Play("uispriteshowin05");

        // Children must be named Btn1 to BtnN, where N is childCount. Button k moves to x = 387 -
        // (k-1)*105 at y 25, so Btn1 goes to 387, Btn2 to 282 and Btn3 to 177. A missing name
        // yields a null transform, and AddTweenPostion only warns about it.
        for (int childIdx = 1; childIdx <= horizontalPartTr.childCount; childIdx++)
        {
            to = new UnityEngine.Vector3(387 - i*105, 25, 0);
            AddTweenPostion(horizontalPartTr.Find(@"Btn"+childIdx), from, to, 0.3f);
            i++;
        }
        // The boxed true makes HideRemoveablePart activate both menus 0.1 s after the tweens
        // begin.
        TimeManager.RunAfterTime(0.1f, HideRemoveablePart, true);
        mainCtrlBtnState = !mainCtrlBtnState;
        // While the function buttons are out, the building menu is hidden, any selected building
        // is deselected and the chat button is hidden.
        BuildingMenu.Hide();

        //取消建筑选中
        if (CityBuildingCtrl.Instance.SelectedBuilding != null)
        {
            CityBuildingCtrl.DeselectBuildings();
        }

        SetChatBtnActive(false);
    }

    ///初始化功能按钮位置
    private static void InitFuncBtnsPos()
    {
        // Horizontal buttons start at x 510 and vertical buttons at y -270. HideFuncBtns collapses
        // the buttons back to x 510, but with y 25.
        foreach (UnityEngine.Transform t in horizontalPartTr)
        {
            t.transform.localPosition = new UnityEngine.Vector3(510, 0, 0);
        }
        foreach (UnityEngine.Transform t in verticalPartTr)
        {
            t.transform.localPosition = new UnityEngine.Vector3(0, -270, 0);
        }
        HideRemoveablePart(false); //建筑详细界面未显示：隐藏横竖按钮菜单
        ActiveHidePart(true);    //点击小按钮之前不希望看到显现的画面
    }

    ///隐藏功能按钮
    private static void HideFuncBtns()
    {
        //主控制按钮变成  + 形状
        UnityEngine.Quaternion tempQ;
        tempQ = new UnityEngine.Quaternion();
        tempQ.eulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
        mainCtrlIconTr.localRotation = tempQ;
        mainCtrlIconTr.localPosition = new UnityEngine.Vector3(11.39f, 5.5f, 0);
        //横排菜单移动
		UnityEngine.Vector3 to = new UnityEngine.Vector3(510f, 25f, 0f);
        UnityEngine.Vector3 from;
        // Every horizontal child tweens from where it is now to 510, 25 over 0.3 s.
        foreach (UnityEngine.Transform t in horizontalPartTr)
        {
            from = t.transform.localPosition;
            AddTweenPostion(t, from, to, 0.3f);
        }
        rootTr.Find("HorizontalBg").gameObject.animation["uispritehidein05"].speed = 2;
        rootTr.Find("HorizontalBg").gameObject.animation.Play("uispritehidein05");
        // The menus are hidden at 0.2 s and HidePart returns at 0.3 s. Afterwards the state flips,
        // mass-point placement is cancelled, and the building menu and chat button come back,
        // which mirrors ShowFuncBtns.
        TimeManager.RunAfterTime(0.2f, HideRemoveablePart, false);
        TimeManager.RunAfterTime(0.3f, ActiveHidePart,null);
        mainCtrlBtnState = !mainCtrlBtnState;
        BuildingMenu.CancelSetMassPoint(null);
        BuildingMenu.Show();
        SetChatBtnActive(true);
    }

    ///显示点击按钮图标之前的界面
    private static void ActiveHidePart(object args)
    {
        // This runs as a delayed callback and may fire after Clear has set hidePartTr to null.
        if (hidePartTr)
        {
            hidePartTr.gameObject.SetActive(true);
        }
    }

    ///隐藏或者显示横向和纵向菜单部分
    private static void HideRemoveablePart(object args)
    {
        // args must be a boxed bool; callers pass true or false. The null checks cover callbacks
        // that fire after Clear.
        bool isActive = (bool)args;
        if (horizontalPartTr)
        {
            horizontalPartTr.gameObject.SetActive(isActive);
        }
        if (verticalPartTr)
        {
            verticalPartTr.gameObject.SetActive(isActive);
        }
    }

	///点击任务按钮：显示任务界面
	public static void OnRenwuBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnRenwuBtnClicked");
        AudioManager.PlayFirstLevelBtnAudio();
        BuildingMenu.CancelSetMassPoint(null); 

        MainTask.Open();
        // The newbie guide is told about the click only after the task window has been opened.
        NewbieGuide.NewbieGuideCtrl.OnRenwuBtnClicked(evt);
    }

    ///点击聊天按钮：显示聊天界面
    public static void OnChatBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnChatBtnClicked");
        AudioManager.PlayFirstLevelBtnAudio();
        BuildingMenu.CancelSetMassPoint(null); 

        Chat.Instance().SetDynamicVisible(true);
    }

    ///点击战斗按钮：进入战场
    public static void OnFightBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnFightBtnClicked");
        AudioManager.PlayFirstLevelBtnAudio();
        BuildingMenu.CancelSetMassPoint(null);
        // When fighting is not allowed, the sound and cancellation still happen but
        // FightChooseCtrl is not opened.
        if (!StarUserInfo.IsCanFight())
        {
            return;
        }
        FightChooseCtrl.Open();
    }

    ///点击建造按钮：显示建造界面
    public static void OnCreateBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnCreateBtnClicked");
        BuildingMenu.CancelSetMassPoint(null); 
        AudioManager.PlayFirstLevelBtnAudio();
        BuildingShop.Open();
    }
    
    ///点击活动按钮：显示活动界面
    public static void OnHuodongBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnHuodongBtnClicked");
        BuildingMenu.CancelSetMassPoint(null); 
        AudioManager.PlayFirstLevelBtnAudio();
        LoginActivity.Open();
    }

    ///点击主控制按钮：弹出或收起功能按钮
    public static void OnMainCtrlBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnMainCtrlBtnClicked");
        // Example: the last click was accepted at 10.0 s. A click at 10.3 s gives 0.3 < 0.5 and is
        // ignored without sound; a click at 10.6 s is accepted and sets lastCallTime to 10.6.
        if (UnityEngine.Time.realtimeSinceStartup - lastCallTime < timeScale)
        {
            return;
        }
        lastCallTime = UnityEngine.Time.realtimeSinceStartup;

        AudioManager.PlayFirstLevelBtnAudio();
        if (mainCtrlBtnState)
        {
            HideFuncBtns();
        }
        else
        {
            ShowFuncBtns();
        }
    }

    ///点击战斗广场按钮：显示战斗广场界面
    public static void OnFightSquareBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnFightSquareBtnClicked");
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
        ArenaCtrl.Open();
    }

    ///点击军情按钮：显示军情界面
    public static void OnJunqingBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnJunqingBtnClicked");
        BuildingMenu.CancelSetMassPoint(null); 
        AudioManager.PlayFirstLevelBtnAudio();
        Email.ShowEmail(Email.EmailType.Report);
    }

    ///点击信件按钮：显示信件界面
    public static void OnMailBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnMailBtnClicked");
        BuildingMenu.CancelSetMassPoint(null); 
        AudioManager.PlayFirstLevelBtnAudio();
        Email.ShowEmail(Email.EmailType.Email); 
    }

    ///点击设置按钮：显示设置界面
    public static void OnSettingBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnSettingBtnClicked");
        BuildingMenu.CancelSetMassPoint(null); 
        AudioManager.PlayFirstLevelBtnAudio();
        Settings.Open();
    }

    /// <summary>
    /// 点击排名按钮
    /// </summary>
    /// <param name="evt"></param>
	public static void OnRankBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnRankBtnClicked");
        BuildingMenu.CancelSetMassPoint(null);
		Ranking.Open();
        AudioManager.PlayFirstLevelBtnAudio();
        }

    /// <summary>
    /// 点击了商店按钮
    /// </summary>
    /// <param name="evt"></param>
    public static void OnShopBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnShopBtnClicked");
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
		CashShop.OpenTimeShop();
    }

    /// <summary>
    /// 点击攻略按钮
    /// </summary>
    /// <param name="evt"></param>
	public static void OnStrategyBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnStrategyBtnClicked");
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
        Strategy.Open();
        }

    /// <summary>
    /// 点击玩家头像
    /// </summary>
    /// <param name="evt"></param>
	public static void OnPlayerInfoBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnPlayerInfoBtnClicked");
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
        AccountInformation.Instance().SetVisible(true);
        
    }

    /// <summary>
    /// 点击敌人基地按钮
    /// </summary>
    /// <param name="evt"></param>
	public static void OnStarSystemClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnStarSystemClicked");
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
        StarSystem.Open();
    }

	public static void OnReviewClicked(UIEventSender evt)
	{
		UtilLog.LogNormal("OnReviewClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		TroopReview.Open();
	}

    /// <summary>
    /// 公告按钮点击
    /// </summary>
    /// <param name="evt"></param>
    public static void OnNewsBtnClicked(UIEventSender evt)
    {
        UtilLog.LogNormal("OnNewsBtnClicked");
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
        Notice.Open();
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    /// <param name="evt"></param>
    public static void OnRankClicked(UIEventSender evt)
    {
		UtilLog.LogNormal("OnRankBtnClicked");
		BuildingMenu.CancelSetMassPoint(null);
		AudioManager.PlayFirstLevelBtnAudio();
		// The Rank window gets OnActive, which lets it hide this panel and show it again through
		// JustUnActive and JustActive.
		Rank.Instance(OnActive).SetVisible(true);
    }
/// <summary>
/// 首充
/// </summary>
/// <param name="evtsender"></param>
    public static void OnChargeClicked(UIEventSender evtsender)
    {
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
       
		FirstCharge.Open();
    }
    
    ///提升战力
    public static void OnStrengthGuideClicked(UIEventSender evtsender)
    {
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
        StrengthGuide.Open();
    }

    public static void OnBuyGoldBtnClicked(UIEventSender evtsender)
    {
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
        VipCtrl.Open();
    }

    public static void OnFarmerBtnClicked(UIEventSender evtsender)
    {
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();
        // Opens the same time shop as OnShopBtnClicked.
        CashShop.OpenTimeShop();
    }

    #endregion


    /// <summary>
    /// Does nothing before the panel is built, because the chat button is found by absolute path
    /// under it.
    /// </summary>
    public static void  SetChatBtnActive(bool active)
    {
        if (rootTr == null)
        {
            return;
        }
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn").gameObject.SetActive(active);
    }

	private static void OnActive(bool active)
	{
		// True calls JustActive and false calls JustUnActive. Neither one creates the panel or
		// stops its timer.
		if (active)
		{
			MainInfo.JustActive();
		}
		else
		{
			MainInfo.JustUnActive();
		}
	}

    public static void OnEvpClicked(UIEventSender evtsender)
    {
        BuildingMenu.CancelSetMassPoint(null);
        AudioManager.PlayFirstLevelBtnAudio();

        // Opens the Evp window with EvpCtrl.EvpMainMenuActive as the callback it receives.
        EvpCtrl.IntoEvpWnd(EvpCtrl.EvpMainMenuActive);
    }
}
