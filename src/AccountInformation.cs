/*
 * Shows the player's account panel with identity, level and experience, resource stock against
 * capacity, production rates, population and military rank. It also opens three child panels:
 * nickname, rank detail and dark-matter exchange. The main panel and the three children are held
 * in static fields, so only one set exists at a time. Instance() builds the main panel and its
 * component, Awake caches widgets and binds clicks, and SetVisible(true) fills the labels through
 * InitUI. Closing the panel or jumping to a shop goes through Clear, which destroys every panel
 * and drops the singleton, so the next Instance() call rebuilds everything. Static handlers take
 * server replies for nickname changes and random names and write them into whichever panel is
 * open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccountInformation : MonoBehaviour
{
    /// <summary>
    /// Resource paths of the prefabs that UIManager.InstantiateToParent loads for the main panel
    /// and for the nickname, rank and dark-matter child panels.
    /// </summary>
    private static string MAIN_UI_PATH = "UI/Panels/AccountInformation";
    private static string NICHNAME_UI_PATH = "UI/Panels/NickName";
    private static string RANK_UI_PATH = "UI/Panels/Rank";
    private static string DARK_UI_PATH = "UI/Panels/ChangeDark";

    /// <summary>
    /// Root of the main panel. Awake reads every widget field from it, so it must be assigned
    /// before the component is added, as Instance() does.
    /// </summary>
    private static GameObject myui;
    /// <summary>
    /// myui2 is the nickname panel, myui3 the rank panel and myui4 the dark-matter panel. Each
    /// opening handler destroys the other two, so these handlers keep at most one of them open.
    /// </summary>
    private static GameObject myui2;
    private static GameObject myui3;
    private static GameObject myui4;
    private GameObject background;
    private GameObject bg2;
    private GameObject changegas;
    private GameObject changedark;
    private GameObject changejing;
    private GameObject changename;
    private GameObject changenamecertain;
    private GameObject changenamerandon;
    private GameObject darknum;
    private GameObject gaschanliang;
    private GameObject gasnum;
    private GameObject jingchanliang;
    private GameObject jingnum;
    private GameObject level;
    private GameObject nickname;
    private GameObject personnum;
    private GameObject uid; 
    private GameObject Progress;
    private GameObject markLvName;
    private GameObject btn_markInfo;
    private GameObject markExtra;

    private GameObject btn_close;
    private GameObject nextlevel;
    
    //是否第一次设置昵称
    public static int firstsetnickname;

    //单例
    private static AccountInformation instance;

    /// <summary>
    /// Instances are created by AddComponent in Instance(), not with new.
    /// </summary>
    protected AccountInformation()
    {
    }
    /// <summary>
    /// Showing activates the panel, fades the background from 0 to 1 over 0.25 s and enables its
    /// collider so taps reach background_callback. Hiding fades it back to 0 and schedules Clear,
    /// so a hidden panel is destroyed rather than kept.
    /// </summary>
    public void SetVisible(bool visible)
    {
        if (visible == true)//第一次弹出或刷新界面
        {
            // If the panel is already active and has a TweenPosition, a repeated show call returns
            // here without restarting the fades or refilling the labels.
            if (myui.GetComponent<TweenPosition>() != null && myui.activeSelf == true)
            {
                return;
            }
            myui.SetActive(true);
            //设置初始状态
            changenamecertain.SetActive(false);
            changenamerandon.SetActive(false);
            // The building menu stays hidden while this panel is up; YieldSetActive shows it again
            // after closing.
            BuildingMenu.Hide();
            //设置背景渐显
            background.GetComponent<UISprite>().alpha = 0;
            TweenAlpha.Begin(background, 0.25f, 1.0f);
            background.GetComponent<BoxCollider>().enabled = true;
            InitUI();
        }
        else//关闭界面
        {
            //设置背景渐隐
            background.GetComponent<UISprite>().alpha = 1;
            TweenAlpha.Begin(background.gameObject, 0.25f, 0f);
            //弹出最下层界面
            StartCoroutine(YieldSetActive(0f));
            //关闭BG碰撞盒
            background.GetComponent<BoxCollider>().enabled = false;
        }
        //设置每个子物体的滑动显示或关闭
        FightChooseEffect[] fightChooseEffects = myui.GetComponentsInChildren<FightChooseEffect>();
        // Every FightChooseEffect under the panel slides over 0.5 s, easing in and out when
        // showing and easing out only when hiding.
        foreach (FightChooseEffect fightChooseEffect in fightChooseEffects)
        {
            if (visible)
            {
                fightChooseEffect.duration = 0.5f;
                fightChooseEffect.mMethod = UITweener.Method.EaseInOut;
            }
            else
            {
                fightChooseEffect.duration = 0.5f;
                fightChooseEffect.mMethod = UITweener.Method.EaseOut;
            }
            fightChooseEffect.Show(visible);
        }
    }

    /// <summary>
    /// Fills every label from UserData, CityBuildingCtrl, ExpInfo and RankInfo, and runs on each
    /// show so the values are current. Stock is written as current/capacity through
    /// UtilMath.FormatDouHao, and the rank bonus gets a percent sign.
    /// </summary>
    public void InitUI()
    {
        uid.GetComponent<UILabel>().text = ClientStore.GetUserId();
        nickname.GetComponent<UILabel>().text = UserData.Instance.Nickname;
        level.GetComponent<UILabel>().text = ExpInfo.GetLevelByExp(UserData.Instance.Exp).ToString();

        jingnum.GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetMineral()) + "/" + UtilMath.FormatDouHao(CityBuildingCtrl.GetMineralTotalCapacity()); 
        gasnum.GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetGas()) + "/" + UtilMath.FormatDouHao(CityBuildingCtrl.GetGasTotalCapacity());
        darknum.GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetDarkMatter()) + "/" + UtilMath.FormatDouHao(CityBuildingCtrl.GetDarkMatterTotalCapacity());

        jingchanliang.GetComponent<UILabel>().text = UtilMath.FormatDouHao(CityBuildingCtrl.GetMineralTotalProduceSpeed());
        gaschanliang.GetComponent<UILabel>().text = UtilMath.FormatDouHao(CityBuildingCtrl.GetGasTotalProduceSpeed());
        personnum.GetComponent<UILabel>().text = UserData.Instance.GetCurPopulation().ToString() + "/" + UserData.Instance.GetMaxPopulation().ToString();
        markLvName.GetComponent<UILabel>().text = RankInfo.GetNameByJungong(UserData.Instance.Jungong);
        markExtra.GetComponent<UILabel>().text = string.Format("{0}%", RankInfo.GetExtraRewardByJungong(UserData.Instance.Jungong));
        int curLevel = ExpInfo.GetLevelByExp(UserData.Instance.Exp);
        int nextLevel = curLevel + 1;
        // A zero requirement for the next level means there is no next level. With 1200 experience
        // and 2000 needed the label reads "1200 / 2000"; with a zero requirement it reads "1200 /
        // -----".
        if (ExpInfo.GetExpByLevel(nextLevel) != 0)
        {
            myui.transform.Find("curexp").GetComponent<UILabel>().text = string.Format("{0} / {1}", UserData.Instance.Exp, ExpInfo.GetExpByLevel(nextLevel));
        }
        else
        {
            myui.transform.Find("curexp").GetComponent<UILabel>().text = string.Format("{0} / {1}", UserData.Instance.Exp, "-----");
        }
        Progress.GetComponent<UISlider>().value = ExpInfo.GetLevelUpProgress(UserData.Instance.Exp);
        myui.transform.Find("RankIcon").GetComponent<UISprite>().spriteName = RankInfo.GetRankIconByJunGong(UserData.Instance.Jungong);
    }
    /// <summary>
    /// Destroys each panel that exists and nulls its field. Clearing instance along with the main
    /// panel makes the next Instance() call build a fresh one. The method is static so shop jumps
    /// and dialog callbacks can tear everything down.
    /// </summary>
    public static void Clear()
    {
        if (myui)
        {
            Destroy(myui);
            instance = null;
            myui = null;
        }
        if (myui2)
        {
            Destroy(myui2);
            myui2 = null;
        }
        if (myui3)
        {
            Destroy(myui3);
            myui3 = null;
        }
        if (myui4)
        {
            Destroy(myui4);
            myui4 = null;
        }
    }
    /// <summary>
    /// Runs inside AddComponent, after Instance() has set myui. Each listed child name must exist
    /// in the prefab, because .gameObject on a missing Transform throws. It then binds the clicks
    /// and hides the panel until SetVisible(true).
    /// </summary>
    void Awake()
    {
        background = myui.transform.Find("background").gameObject;
        changegas = myui.transform.Find("changegas").gameObject;
        changedark = myui.transform.Find("changedark").gameObject;
        changejing = myui.transform.Find("changejing").gameObject;
        changename = myui.transform.Find("changename").gameObject;
        changenamecertain = myui.transform.Find("changenamecertain").gameObject;
        changenamerandon = myui.transform.Find("changenamerandon").gameObject;
        darknum = myui.transform.Find("darknum").gameObject;
        gaschanliang = myui.transform.Find("gaschanliang").gameObject;
        gasnum = myui.transform.Find("gasnum").gameObject;
        jingchanliang = myui.transform.Find("jingchanliang").gameObject;
        jingnum = myui.transform.Find("jingnum").gameObject;
        level = myui.transform.Find("level").gameObject;
        nickname = myui.transform.Find("nickname").gameObject;
        personnum = myui.transform.Find("personnum").gameObject;
        uid = myui.transform.Find("uid").gameObject;
        Progress = myui.transform.Find("Progress Bar").gameObject;
        markLvName = myui.transform.Find("MarkLvName").gameObject;
        btn_markInfo = myui.transform.Find("MarkInfo").gameObject;
        markExtra = myui.transform.Find("markExtra").gameObject;
        btn_close = myui.transform.Find("btn_close").gameObject;
        nextlevel = myui.transform.Find("nextlevel").gameObject;
        Registration();

        myui.SetActive(false);
    }

    void Start()
    {

    }

    //绑定按钮事件
    private void Registration()
    {
        // Clicks are registered by each widget's full scene path, and each registration is skipped
        // when its widget field is empty.
        if (background)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(background.transform), background_callback);
        }
        if (changegas)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changegas.transform), changegas_callback);
        }
        if (changedark)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changedark.transform), changedark_callback);
        }
        if (changejing)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changejing.transform), changejing_callback);
        }
        if (changename)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changename.transform), changename_callback);
        }
        if (changenamerandon)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changenamerandon.transform), changenamerandon_callback);
        }
        if (btn_markInfo != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(btn_markInfo.transform), markInfoCallBack);
        }
        if (btn_close != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(btn_close.transform), btn_close_CallBack);
        }
        if (nextlevel != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(nextlevel.transform), nextlevel_callback);
        }
    }
    // 设置界面按钮点击
    private void background_callback(object args)
    {
        // Closes only when the panel's TweenPosition is not running, so a tap during the slide is
        // ignored. This handler requires the TweenPosition component to be present.
        if (myui.GetComponent<TweenPosition>().enabled==false)
        {
            SetVisible(false);
        }
    }

    private void bg2_callback(object args)
    {
        // Hides both name buttons, and only when the confirm button is showing.
        if (changenamecertain.activeSelf == true)
        {
            changenamecertain.SetActive(false);
            changenamerandon.SetActive(false);
        }
    }

    private void btn_close_CallBack(object args)
    {
        TweenPosition tp = myui.GetComponent<TweenPosition>();
        // Unlike the background handler, this one also closes when the panel has no TweenPosition
        // at all.
        if (tp == null || tp.enabled == false)
        {
            SetVisible(false);
        }
    }

    private void markInfoCallBack(object args)
    {
        // Hides this panel first, then opens Rank, passing onActive so Rank can switch this
        // panel's object on or off.
        SetVisible(false);
        Rank.Instance(onActive).SetVisible(true);
    }

    private void changegas_callback(object args)
    {
		// Clear destroys all account panels before the shop opens, so coming back needs a new
		// Instance() and SetVisible(true).
		Clear ();
        CashShop.OpenResShop();
    }
    private void changedark_callback(object args)
    {
        // Opening the dark-matter panel closes the nickname and rank panels. A second click while
        // it is open does nothing.
        if (myui3)
        {
            Destroy(myui3);
            myui3 = null;
        }
        if (myui2)
        {
            Destroy(myui2);
            myui2 = null;
        }
        if (myui4 != null) return;
        myui4 = UIManager.InstantiateToParent(DARK_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "ChangeDark").gameObject;
        // Only the close button of this panel is bound here.
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui4.transform.Find("bg2/btn_close")), changedarkcancel_callback);
    }
    private void changejing_callback(object args)
    {
		Clear ();
        CashShop.OpenResShop();
    }

    private void changejunfei_callback(object args)
    {
		Clear ();
        VipCtrl.Open();
    }
    private void changename_callback(object args)
    {
        // Same pattern as the dark-matter panel: close the rank and dark panels, and ignore the
        // click if the nickname panel is already open.
        if (myui3)
        {
            Destroy(myui3);
            myui3 = null;
        }
        if (myui4)
        {
            Destroy(myui4);
            myui4 = null;
        }

        if (myui2)
        {
            return;
        }
        myui2 = UIManager.InstantiateToParent(NICHNAME_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "NickName").gameObject;
        // The input is prefilled with the current nickname, and OnNameChange filters every edit.
        // The random button calls changenamerandon_callback, "no" closes the panel and "yes"
        // submits.
        myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value = UserData.Instance.Nickname;
        myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().onChange.Add(new EventDelegate(this, "OnNameChange"));
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui2.transform.Find("changenamerandon")), changenamerandon_callback);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui2.transform.Find("no")), changenamecancel_callback);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui2.transform.Find("yes")), changenamecertain2_callback);
        // The "free" marker is shown only while firstsetnickname is 0, and "unfree" otherwise.
        // OnNicknameChange stores that flag.
        myui2.transform.Find("free").gameObject.SetActive(firstsetnickname == 0);
        myui2.transform.Find("unfree").gameObject.SetActive(firstsetnickname != 0);
    }

    private void nextlevel_callback(object args)
    {
        // The rank level comes from Jungong, not from experience, and the panel describes the rank
        // one above it.
        int curLevel = RankInfo.GetLevelByJungong(UserData.Instance.Jungong);
        int nextlevel = curLevel + 1;
        
        if (myui2)
        {
            Destroy(myui2);
            myui2 = null;
        }
        if (myui4)
        {
            Destroy(myui4);
            myui4 = null;
        }
        if (myui3)
        {
            return;
        }
        
        myui3 = UIManager.InstantiateToParent(RANK_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "Rank").gameObject;

        // A zero Jungong requirement for the next level means the player holds the top rank, so
        // the top-rank text and dashes are shown. Otherwise, at 500 Jungong with 800 needed,
        // currank reads "500 / 800".
        if (RankInfo.GetJunGong(nextlevel) == 0)
        {
            myui3.transform.Find("bg2/nextrank").GetComponent<UILabel>().text = "最高等级";
            myui3.transform.Find("bg2/currank").GetComponent<UILabel>().text = string.Format("{0} / {1}", UserData.Instance.Jungong, "-----");
            myui3.transform.Find("bg2/nextluoduo").GetComponent<UILabel>().text = "---";
            myui3.transform.Find("bg2/nextrankvalue").GetComponent<UILabel>().text ="---";
        }
        else
        {
            myui3.transform.Find("bg2/nextrank").GetComponent<UILabel>().text = RankInfo.GetNameByLevel(nextlevel);
            myui3.transform.Find("bg2/currank").GetComponent<UILabel>().text = string.Format("{0} / {1}", UserData.Instance.Jungong, RankInfo.GetJunGong(nextlevel));
            myui3.transform.Find("bg2/nextluoduo").GetComponent<UILabel>().text = RankInfo.GetExtraRewardByLevel(nextlevel) + "%";
            myui3.transform.Find("bg2/nextrankvalue").GetComponent<UILabel>().text = RankInfo.GetJungongByLevel(nextlevel).ToString();
        }

        // The current bonus, progress bar and button bindings are set in both branches.
        myui3.transform.Find("bg2/curluoduo").GetComponent<UILabel>().text = RankInfo.GetExtraRewardByLevel(curLevel) + "%";
        myui3.transform.Find("bg2/Progress Bar").GetComponent<UISlider>().value = RankInfo.GetExpProgressByJungong(UserData.Instance.Jungong);
        
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui3.transform.Find("bg2/btn_close")), rankcancel_callback);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui3.transform.Find("bg2/nextlevel")), ranknextlevel_callback);
    }

    /// <summary>
    /// Rewrites the input without full-width spaces, ASCII spaces, newlines and semicolons, so "ab
    /// c;" becomes "abc". It does nothing once the nickname panel is gone.
    /// </summary>
    private void OnNameChange()
    {
        //屏蔽怪字符
        if (myui2 == null)
        {
            return;
        }
        string value = myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value;
        string replaceStr = string.Empty;
        
        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] != '　' && value[i] != ' ' && value[i] != '\n' && value[i] != ';')
            {
                replaceStr += value[i];
            }

        }
        myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value = replaceStr;
    }

    private void changenamecertain2_callback(object args)
    {
        if (myui2 == null)
        {
            return;
        }
        // Empty or unchanged names are rejected locally with an error dialog before anything is
        // sent.
        if (myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value == String.Empty)
        {
			AlertDialog.ShowDialog(OnShowTip,null,
			                       "提示","昵称不能为空!", 
			                       new string[]{"确定"} 
			                       ,AlertDialog.Style.Error);
            return;
        }
        if (myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value == UserData.Instance.Nickname)
        {
			AlertDialog.ShowDialog(OnShowTip,null,
			                       "提示","请修改昵称!", 
			                       new string[]{"确定"}
			                       ,AlertDialog.Style.Error);
            return;
        }
        
        List<object> paraList;
        paraList = new List<object>() {myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value};
        // Sends the new name with TcpRpc code 1024 and closes the nickname panel without waiting
        // for a reply.
        TcpRpc.Call(1024, paraList);
        changenamecancel_callback(null);
    }

    private void ranknextlevel_callback(object args)
    {
		// Destroys all account panels, then opens the PvP fight chooser and sets its dynamic view
		// visible.
		Clear ();
		PvpFightChoose.Instance ().SetDynamicVisible (true);
		PvpFightChoose.Instance ().SetCloseOpenFightChoose (false);
    }

    private void rankcancel_callback(object args)
    {
        if (myui3)
        {
            Destroy(myui3);
            myui3 = null;
        }
    }
    private void changenamecancel_callback(object args)
    {
        if (myui2)
        {
            Destroy(myui2);
            myui2 = null;
        }
    }
    private void changedarkcancel_callback(object args)
    {
        if (myui4)
        {
            Destroy(myui4);
            myui4 = null;
        }
    }
    private void changenamerandon_callback(object json)
    {

        // Sends TcpRpc code 1071 with no parameters; nothing on screen changes here.
        TcpRpc.Call(1071, null);
    }

    private void changeprotecttime_callback(object json)
    {
		Clear ();
        CashShop.OpenProtectShop();
    }
    //延迟关闭

    IEnumerator YieldSetActive(float waitTime)
    {
        // A zero wait still defers Clear and BuildingMenu.Show to a later frame.
        yield return new WaitForSeconds(waitTime);
		Clear ();
        BuildingMenu.Show();
    }

    /// <summary>
    /// Lazily instantiates the main panel under the stretch panel and attaches this component,
    /// whose Awake runs during AddComponent with myui already set. Later calls return the cached
    /// instance until Clear resets it.
    /// </summary>
    public static AccountInformation Instance()
    {
        if (instance == null)
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "AccountInformation").gameObject;
            if (!myui.GetComponent<AccountInformation>())
            {
                instance = myui.AddComponent<AccountInformation>();
            }
        }
        return instance;
    }

    /// <summary>
    /// Expects a list whose first entry is a dictionary holding "nickname" and "firstSetNickname".
    /// It stores the flag and updates UserData when present. While the newbie guide runs, the name
    /// goes to the guide and the main-info refresh is skipped.
    /// </summary>
    public static void OnNicknameChange(object json)
    {
        List<object> list = (List<object>)(json);
        Dictionary<string, object> data = (Dictionary<string, object>)list[0];
        string nickName = (string)data["nickname"];
        firstsetnickname = Convert.ToInt32(data["firstSetNickname"]);
        if(UserData.Instance != null)
        {
            UserData.Instance.Nickname = nickName;
        }
        UtilLog.LogDebug(NewbieGuide.NewbieGuideCtrl.IsRunningGuide());
        //指引中,不能走非指引流程
        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            NewbieGuide.NewbieGuideGetName.OnChangeNameSuccess(nickName);
            return;
        }
        MainInfo.Refresh();

        // The panel label is updated only while the main panel exists.
        if (instance)
        {
            instance.nickname.GetComponent<UILabel>().text = nickName;
        }
    }

    /// <summary>
    /// Reads an integer result from list[0]. Values 0 to 3 each show a dialog, and any other value
    /// shows nothing. Code 3 offers two buttons, and the choice goes to GoToCashShop.
    /// </summary>
    public static void OnChangeNickname(object json)
    {
        List<object> list = (List<object>)(json);
        int ret =Convert.ToInt32(list[0]);
        if (ret==0)//修改成功,更新服务器名字
        {
        	AlertDialog.ShowDialog(OnShowTip,null,
			                       "提示","昵称修改成功!", 
			                       new string[]{"确定"} 
			                       ,AlertDialog.Style.UnEnough);
        	
            return;
        }

        if (ret==1)//非法字符
        {
        	AlertDialog.ShowDialog(OnShowTip,null,
			                       "提示","昵称不合法!", 
			                       new string[]{"确定"} 
			                       ,AlertDialog.Style.Error);
            return;
        }
        if (ret==2)//重名
        {
        	AlertDialog.ShowDialog(OnShowTip,null,
			                       "提示","昵称已存在!", 
			                       new string[]{"确定"} 
			                       ,AlertDialog.Style.Error);
            return;
        }
        if (ret==3)//军费不足
        {
        	AlertDialog.ShowDialog(GoToCashShop,null,
			                       "军费不足!"
			                       ,string.Empty, 
			                       new string[]{"去充值","取消"} 
			                       ,AlertDialog.Style.Welcome);
        	return;
        }
    }
    
    /// <summary>
    /// Acts only on the confirm button: it plays the button sound, destroys all panels and opens
    /// the VIP view.
    /// </summary>
    static void GoToCashShop(bool isSure,object args)
	{
		if (!isSure) 
			return;
		AudioManager.PlaySecondLevelBtnAudio();
		Clear ();
		VipCtrl.Open();      
	}

	/// <summary>
	/// Empty callback for dialogs that only inform.
	/// </summary>
	public static void OnShowTip(bool isSure,object args)
	{}

    /// <summary>
    /// During the guide the reply is forwarded untouched. Otherwise list[0] is written into the
    /// input, but only while the nickname panel is open; replies that arrive after it closes are
    /// dropped.
    /// </summary>
    public static void OnClientGetNickNmae(object json)
    {
        //首次指引时,不做处理(防止报指引错误)
        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            NewbieGuide.NewbieGuideGetName.OnClientGetNickNmae(json);
            return;
        }
        if (!myui2)
        {
            return;
        }

        List<object> list = (List<object>)(json);
        string newname = (string)list[0];
        myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value = newname;
    }

    /// <summary>
    /// Shows or hides the object carrying this component, which is the main panel root myui.
    /// </summary>
    private void onActive(bool active)
    {
        
        this.gameObject.SetActive(active);

    }
}
