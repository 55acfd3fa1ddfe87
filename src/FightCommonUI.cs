/*
 * Builds and drives one battle HUD panel that is created on demand and shared through static
 * fields. Instance() instantiates the prefab under the UI root and adds this component. Awake then
 * finds child objects by path from the static myui, wires click handlers and blanks every troop
 * and reinforcement slot, and leaves the panel hidden. Callers push header, timer, resource, star
 * and troop data through the setters, and button clicks reach the onBtnClick delegate as
 * ButtonFlag values. Two maps link each slot button to a soldier id, and supportsoldierselect
 * decides which map's selection counts; Clear destroys everything so the next Instance() builds
 * afresh.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FightCommonUI : MonoBehaviour
{
	/// <summary>
	/// Prefab path handed to UIManager in Instance() when the panel is first built.
	/// </summary>
	static string MAIN_UI_PATH = "UI/Panels/FightCommonUI";
	/// <summary>
	/// Popup prefab path; ".prefab" is appended when AssetManager loads it.
	/// </summary>
	static string TIP_UI_PATH = "UI/Panels/SupportSoldierTip";
	/// <summary>
	/// Root of the live panel, shared statically: Awake resolves every child path relative to it.
	/// Instance() sets it and Clear() resets it to null.
	/// </summary>
	public static GameObject myui;
	/// <summary>
	/// At most one popup exists at a time; each Show method either destroys this one first or
	/// reuses it.
	/// </summary>
	private static GameObject tip;
	
	/// <summary>
	/// Returns null until Awake has assigned the button field.
	/// </summary>
	public Transform GetAutoAiButton()
	{
		if (soldierlist_autoai == null)
		{
			return null;
		}
		return soldierlist_autoai.transform;
	}
	
	public Transform GetSelectAllButton()
	{
		if (soldierlist_selectall == null)
		{
			return null;
		}
		return soldierlist_selectall.transform;
	}
	
	public Transform GetStatusBar()
	{
		if (soldierlist_statusbar == null)
		{
			return null;
		}
		
		return soldierlist_statusbar.transform;
	}
	
	/// <summary>
	/// Reports the flag last written by SetStatusBar.
	/// </summary>
	public bool GetStatus()
	{
		return isFull;
	}
	
	public Transform GetYuanBingButton()
	{
		if (soldierlist_yuanbingbutton == null)
		{
			return null;
		}
		return soldierlist_yuanbingbutton.transform;
	}
	
	/// <summary>
	/// Passing false destroys the whole panel through Clear instead of hiding it, so all slot data
	/// is lost and the next Instance() rebuilds it; use Hide or JustSetActive to keep state.
	/// </summary>
	public void SetVisible(bool visible){
		if(!visible){
			Clear();
			return;
		}
		myui.SetActive(visible);
	}
	
	/// <summary>
	/// The Unity bool test is also false for an already destroyed object, so calling Clear twice is
	/// harmless. Nulling instance makes Instance() create a new panel.
	/// </summary>
	public static void Clear(){
		if(myui){
			GameObject.Destroy(myui);
			myui = null;
			instance = null;
		}
		
		if(tip){
			GameObject.Destroy(tip);
			tip = null;
		}
	}
	
	/// <summary>
	/// Deactivates only, so the same instance and its slot data survive for a later
	/// SetActive(true).
	/// </summary>
	public static void Hide(){
		if(myui){
			myui.gameObject.SetActive(false);
		}
		if(tip){
			tip.gameObject.SetActive(false);
		}
	}
	//外部操作方法
	public void SetAttackInfo(int Level,string Name){
		// A level of 5 is shown as "LV 5".
		header_gong_LV.GetComponent<UILabel>().text = "LV "+Level.ToString();
		header_gong_username.GetComponent<UILabel>().text = Name;
	}
	
	public void SetDefendInfo(int Level,string Name){
		header_fang_LV.GetComponent<UILabel>().text = "LV "+Level.ToString();
		header_fang_username.GetComponent<UILabel>().text = Name;
	}
	
	public void SetCanGetRes(int jingNum,int gasNum){
		resource_jingnum.GetComponent<NumScrollingIconShaking>().SetValue(jingNum, 0);
		resource_gasnum.GetComponent<NumScrollingIconShaking>().SetValue(gasNum, 0);
	}
	
	public void SetHaveRes(int hasjingNum,int maxjingNum,int hasgasNum,int maxgasNum){
		hasresource_jingnum.GetComponent<NumScrollingIconShaking>().SetValue(hasjingNum, 0);
		hasresource_gasnum.GetComponent<NumScrollingIconShaking>().SetValue(hasgasNum, 0);
		// Multiplying by 1.0 makes the division floating point, since integer division would give
		// 0 for any partial amount; 250 of 1000 fills the slider to 0.25.
		hasresource_jingprogressbar.GetComponent<UISlider>().value = (float)( (hasjingNum*1.0) / maxjingNum );
		hasresource_gasprogressbar.GetComponent<UISlider>().value = (float)( (hasgasNum*1.0) / maxgasNum);
	}
	
	public void SetPopulation(int curPersonNum,int maxPersonNum){
		// Shown as current over maximum, e.g. 12 and 40 give "12/40".
		soldierlist_personnum_personnum_text.GetComponent<UILabel>().text = curPersonNum.ToString() + "/" + maxPersonNum.ToString();
	}

    /// <summary>
    /// Fills slot k with the k-th entry in the dictionary's enumeration order: icon from the type
    /// id at level 1, a blank star, and the count prefixed with the three-character "[b]" tag that
    /// MinusSoldier and GetSoldierNum strip with Substring(3). The scrollbar needs at least as many
    /// child slots as there are entries.
    /// </summary>
    public void InitSoldierSelectList(Dictionary<string, int> soldierlist)
    {
        int k = 0;
        foreach (KeyValuePair<string, int> pair in soldierlist)
        {
            if (k < soldierlist.Count)
            {
                string iconName = ArmyNatureInfo.GetIcon(UtilString.GetIdFromTypeLevel(pair.Key, 1));
                Transform btntf = soldierlist_scrollbar.transform.GetChild(k);
                btntf.Find("icon").GetComponent<UISprite>().spriteName = iconName;
                btntf.Find("star").GetComponent<UILabel>().text = " ";
                btntf.Find("num").GetComponent<UILabel>().text = "[b]" + pair.Value.ToString();
                // Links the slot to its soldier type key, which GetSelectedSoldier, MinusSoldier
                // and setSelectedSoldier look up later.
                dicid[btntf] = pair.Key;
            }
            k++;
        }
        // Here k equals the entry count, so 7 types leave the list fixed and 12 types let it be
        // dragged through the scroll camera.
        if (k <= 9)
        {
            // 兵力船数量不超过9，则不允许拖动
            UIDragCamera[] cams = this.soldierlist_scrollbar.GetComponentsInChildren<UIDragCamera>();
            foreach (UIDragCamera item in cams)
            {
                item.draggableCamera = null;
            }
        }
        else
        {
            // 兵力船数量大于9，则允许拖动
            UIDragCamera[] cams = this.soldierlist_scrollbar.GetComponentsInChildren<UIDragCamera>();
            foreach (UIDragCamera item in cams)
            {
                item.draggableCamera = soldierlist_scrollviewcamera.GetComponent<UIDraggableCamera>();
            }
        }

        // dicid holds one key per slot because RefleshUI wrote every slot, so this blanks the
        // slots left over from a longer earlier list; 4 entries with 10 slots clear slots 4 to 9.
        for (; k < dicid.Count; k++)
        {
            Transform btntf = soldierlist_scrollbar.transform.GetChild(k);
            btntf.Find("icon").GetComponent<UISprite>().spriteName = string.Empty;
            btntf.Find("star").GetComponent<UILabel>().text = string.Empty;
            btntf.Find("num").GetComponent<UILabel>().text = string.Empty;
            dicid[btntf] = string.Empty;
        }
        // Moves the shared selection frame onto the first slot by reparenting it and zeroing its
        // local position, so it sits centred on that button.
        selectedbtn = soldierlist_scrollbar.transform.GetChild(0);
        soldierlist_select.transform.parent = selectedbtn.transform;
        soldierlist_select.transform.localPosition = new Vector3(0, 0, 0);
    }
	
	/// <summary>
	/// Last value shown; repeated calls within the same second return early and do not restart the
	/// animation.
	/// </summary>
	private int _leftTime;
	
	/// <summary>
	/// Formats the remaining time as minutes and two-digit seconds, e.g. 125 becomes "2:05" and 9
	/// becomes "0:09". Values above 10 are green; from 10 down the text is red and the label
	/// animation restarts on each new second.
	/// </summary>
	public void RefreshLeftTime(int leftTime, bool preparing)
    {
		if (leftTime == _leftTime)
			return;
		
		_leftTime = leftTime;
		
		int mintue = leftTime/60;
		int second = leftTime%60;
		string timestr = string.Empty;
		timestr += mintue.ToString();
		timestr += ":";
		if(second<10){
			timestr += "0";
		}
		timestr += second.ToString();
		if(leftTime>10){
			timestr = "[00FF00]"+timestr;
			header_time_time.GetComponent<UILabel>().text = timestr;
		}else{
			timestr = "[FF0000]"+timestr;
			header_time_time.GetComponent<UILabel>().text = timestr;
			// Stopping first makes Play start over from the beginning rather than continue a
			// running clip.
			header_time_time.animation.Stop();
			header_time_time.animation.Play();
		}
		// The early return above lets this message show once when the count reaches 1; preparing
		// chooses between the preparation-phase text and the battle-phase text.
		if(leftTime==1){
			//时间到
			if(preparing){
				HintMsg.ShowMsg("[FFFF00]查看时间已耗尽!");
			}else{
				HintMsg.ShowMsg("[FFFF00]战斗时间已耗尽!");
			}
		}
	}
	
	/// <summary>
	/// 73 is shown as "73%".
	/// </summary>
	public void SetCompleted(int completed){
		soldierlist_completed_percent.GetComponent<UILabel>().text = completed.ToString()+"%";
	}
	
	public void SetReturnText(string text){
		header_returnbutton_text.GetComponent<UILabel>().text = text;
	}
	
	/// <summary>
	/// Decrements every troop slot whose id matches, reading the count from the label after its
	/// "[b]" prefix. A slot already at 0 is left alone; when a count reaches 0 the icon switches to
	/// the sprite with "_1" appended, e.g. "abc" becomes "abc_1".
	/// </summary>
	public void MinusSoldier(string soldierid){
		foreach (var item in dicid)
		{
			if (item.Value == soldierid)
			{
				int returnSolderNumber = Convert.ToInt16(item.Key.Find("num").GetComponent<UILabel>().text.Substring(3));
				if (returnSolderNumber > 0)
				{
					returnSolderNumber--;
					item.Key.Find("num").GetComponent<UILabel>().text = "[b]" + returnSolderNumber.ToString();
					if (returnSolderNumber <= 0)
					{
						item.Key.Find("icon").GetComponent<UISprite>().spriteName = item.Key.Find("icon").GetComponent<UISprite>().spriteName + "_1";
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reads from the reinforcement map while a reinforcement is selected, and from the troop map
	/// otherwise. Returns empty when both selections are null or the troop selection is null.
	/// </summary>
	public string GetSelectedSoldier()
	{
		if (selectedbtn == null && supportselectedbtn == null)
		{
			return string.Empty;
		}
		if (!supportsoldierselect)
		{
			return selectedbtn == null ? string.Empty : dicid[selectedbtn];
		}
		else
		{
			// While supportsoldierselect is true, supportselectedbtn is expected to hold a slot
			// key of supportdicid; SetSupportSoldierSelectList and the reinforcement click handler
			// set both together.
			return supportdicid[supportselectedbtn];
		}
		
	}
	
	/// <summary>
	/// Returns the count of the first matching slot, or 0 when no slot carries the id.
	/// </summary>
	public int GetSoldierNum(string soldierid)
	{
		foreach (var item in dicid)
		{
			if (item.Value == soldierid)
			{
				return Convert.ToInt16(item.Key.Find("num").GetComponent<UILabel>().text.Substring(3));
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Values of 3 or more light all three stars, 2 lights the first two, 1 lights the first, and 0
	/// or a negative value lights none.
	/// </summary>
	public void SetStar(int star)
	{
		if (star >= 3)
		{
			soldierlist_completed_star1.SetActive(true);
			soldierlist_completed_star2.SetActive(true);
			soldierlist_completed_star3.SetActive(true);
			return;
		}
		if (star == 2)
		{
			soldierlist_completed_star1.SetActive(true);
			soldierlist_completed_star2.SetActive(true);
			soldierlist_completed_star3.SetActive(false);
			return;
		}
		if (star == 1)
		{
			soldierlist_completed_star1.SetActive(true);
			soldierlist_completed_star2.SetActive(false);
			soldierlist_completed_star3.SetActive(false);
			return;
		}
		soldierlist_completed_star1.SetActive(false);
		soldierlist_completed_star2.SetActive(false);
		soldierlist_completed_star3.SetActive(false);
		return;
	}

    public void SetNextBtnVisible(bool visible)
    {
        next.SetActive(visible);
    }

    /// <summary>
    /// A value of exactly 1 is passed on as 0; every other value, 0 included, is passed unchanged.
    /// The two methods below do the same.
    /// </summary>
    public void SetResourceJingNum(int num)
    {
        resource_jingnum.GetComponent<NumScrollingIconShaking>().ShowEffect(num == 1 ? 0 : num, 0);
    }

    public void SetResourceGasNum(int num)
    {
        resource_gasnum.GetComponent<NumScrollingIconShaking>().ShowEffect(num == 1 ? 0 : num, 0);
    }

    public void SetResourceDarkNum(int num)
    {
        resource_anwuzhinum.GetComponent<NumScrollingIconShaking>().ShowEffect(num == 1 ? 0 : num, 0);
    }

    /// <summary>
    /// The slider fill is num over max in floating point, e.g. 300 of 1200 gives 0.25.
    /// </summary>
    public void SetHaveResourceJingNum(int num,int max)
    {
        hasresource_jingnum.GetComponent<NumScrollingIconShaking>().ShowEffect(num, 0);
        hasresource_jingprogressbar.GetComponent<UISlider>().value = (float)((num * 1.0) / max);
    }

    public void SetHaveResourceGasNum(int num,int max)
    {
        hasresource_gasnum.GetComponent<NumScrollingIconShaking>().ShowEffect(num, 0);
        hasresource_gasprogressbar.GetComponent<UISlider>().value = (float)((num * 1.0) / max);
    }

    public void SetHaveResourceAnwuzhiNum(int num)
    {
        // This one writes a plain label, not the scrolling number component.
        hasresource_anwuzhinum.GetComponent<UILabel>().text = num.ToString();
    }

    public void SetTimeVisible(bool visible)
    {
        header_time.SetActive(visible);
    }

    public void SetPopulationVisible(bool visible)
    {
        soldierlist_personnum_icon.SetActive(visible);
        soldierlist_personnum_personnum_text.SetActive(visible);
    }

    /// <summary>
    /// 战斗新手引导禁用一键兵按钮
    /// </summary>
    public void EnableDeployAllBtn(bool isEnable)
    {
		if (isEnable)
		{
		    soldierlist_selectall.transform.Find("icon").gameObject.GetComponent<UISprite>().spriteName = "ALL";
            soldierlist_selectall.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
		    soldierlist_selectall.transform.Find("icon").gameObject.GetComponent<UISprite>().spriteName = "all_1";	
            soldierlist_selectall.GetComponent<BoxCollider>().enabled = false;	
		}	              	
    }

    public void SetResourceVisible(bool visible)
    {
        resource.SetActive(visible);
    }

    public void SetHasResourceVisible(bool visible)
    {
        hasresource.SetActive(visible);
    }

    public void SetHeaderVisible(bool visible)
    {
        header.SetActive(visible);
    }

    /// <summary>
    /// Fills the reinforcement slots in the same way as the troop list, but with no star label and
    /// no drag setup. It then switches selection to reinforcement mode: the panel is shown, the
    /// flag is set, the reinforcement frame moves to the first slot and the troop frame is hidden,
    /// so GetSelectedSoldier reads supportdicid from here on.
    /// </summary>
    public void SetSupportSoldierSelectList(Dictionary<string, int> soldierlist)
    {
        int k = 0;
        foreach (KeyValuePair<string, int> pair in soldierlist)
        {
            if (k < soldierlist.Count)
            {
                string iconName = ArmyNatureInfo.GetIcon(UtilString.GetIdFromTypeLevel(pair.Key, 1));
                Transform btntf = soldierlist_supportsoldier.transform.GetChild(k);
                btntf.Find("icon").GetComponent<UISprite>().spriteName = iconName;
                btntf.Find("num").GetComponent<UILabel>().text = "[b]" + pair.Value.ToString();
                supportdicid[btntf] = pair.Key;
            }
            k++;
        }
        // Blanks reinforcement slots beyond the new entries, since supportdicid holds one key per
        // slot from RefleshUI.
        for (; k < supportdicid.Count; k++)
        {
            Transform btntf = soldierlist_supportsoldier.transform.GetChild(k);
            btntf.Find("icon").GetComponent<UISprite>().spriteName = string.Empty;
            btntf.Find("num").GetComponent<UILabel>().text = string.Empty;
            supportdicid[btntf] = string.Empty;
        }
        soldierlist_supportsoldier.SetActive(true);
        supportsoldierselect = true;
        supportselectedbtn = soldierlist_supportsoldier.transform.GetChild(0);
        soldierlist_supportselect.transform.parent = supportselectedbtn.transform;
        soldierlist_supportselect.transform.localPosition = new Vector3(0, 0, 0);
        soldierlist_supportselect.SetActive(true);
        soldierlist_select.SetActive(false);
    }

    /// <summary>
    /// 更新支援信息
    /// </summary>
    public void ShowLeftSupportSoldierInfo(int YuanbingTimesLeft)
    {
    }

    /// <summary>
    /// 更新支援信息
    /// </summary>
    public void ShowPaySupportSoldierInfo(int BuyCostJunFei)
    {
        // The label shows the cost value passed in.
        soldierlist_qingqiujunfei.SetActive(true);
        soldierlist_qingqiujunfei.GetComponent<UILabel>().text = BuyCostJunFei.ToString();
    }

    /// <summary>
    /// 更新支援信息
    /// </summary>
    public void HideLeftSupportSoldierInfo()
    {
    }

    /// <summary>
    /// 更新支援信息
    /// </summary>
    public void HidePaySupportSoldierInfo()
    {
        soldierlist_qingqiujunfei.SetActive(false);
    }

    /// <summary>
    /// 兵力船大厅——开启矩阵按钮
    /// </summary>
    public void ShowYuanBingBtn()
    {
        soldierlist_yuanbingbutton.SetActive(true);
    }

    /// <summary>
    /// 战斗UI-矩阵
    /// </summary>
    public void HideYuanBingBtn()
    {
        soldierlist_yuanbingbutton.SetActive(false);
    }

    /// <summary>
    /// 弹出是否花费军费调兵
    /// </summary>
    public void ShowAskForWhetherPayJunFei(int junfei)
    {
        if (tip != null)
        {
            GameObject.Destroy(tip);
            tip = null;
        }
        GameObject tipobj = (GameObject)AssetManager.GetAsset(TIP_UI_PATH + ".prefab");
        tip = (GameObject)(GameObject.Instantiate(tipobj)) as GameObject;
        tip.transform.parent = GameObject.Find("TopUIRoot/Camera/Stretch/StretchPanel").transform;
        tip.transform.Find("ask/junfei").gameObject.GetComponent<UILabel>().text = junfei.ToString();
        tip.transform.localPosition = new Vector3(0, 0, 0);
        tip.transform.localScale = new Vector3(1, 1, 1);

        // Yes and No reach callers through onBtnClick as supportsoldier_certain and
        // supportsoldier_cancel.
        UIEventListener.Get(tip.transform.Find("yes").gameObject).onClick += header_supportsoldieryes_callback;
        UIEventListener.Get(tip.transform.Find("no").gameObject).onClick += header_supportsoldierno_callback;
    }

    /// <summary>
    /// 战斗中不弹谈话
    /// </summary>
    public void HideAskForWhetherPayJunFei()
    {
        if (tip != null)
        {
            GameObject.Destroy(tip);
            tip = null;
        }
    }

    /// <summary>
    /// 军费不足
    /// </summary>
    public void ShowJunFeiNotEnough()
    {
        // An existing popup, such as the cost question, is reused and rebuilt as a notice.
        // Listeners are attached only when the popup is new, so they do not stack. The question
        // and Yes button are hidden, the tip text is shown, and No is moved to a fixed local
        // position.
        if (tip == null)
        {
            GameObject tipobj = (GameObject)AssetManager.GetAsset(TIP_UI_PATH + ".prefab");
            tip = (GameObject)(GameObject.Instantiate(tipobj)) as GameObject;
            tip.transform.parent = GameObject.Find("TopUIRoot/Camera/Stretch/StretchPanel").transform;
            tip.transform.localPosition = new Vector3(0, 0, 0);
            tip.transform.localScale = new Vector3(1, 1, 1);
            UIEventListener.Get(tip.transform.Find("yes").gameObject).onClick += header_supportsoldieryes_callback;
            UIEventListener.Get(tip.transform.Find("no").gameObject).onClick += header_supportsoldierno_callback;
        }

        tip.transform.Find("ask").gameObject.SetActive(false);
        tip.transform.Find("yes").gameObject.SetActive(false);
        tip.transform.Find("tip").gameObject.SetActive(true);
        tip.transform.Find("no").localPosition = new Vector3(23.5f, 57.8f, 0);
    }

    /// <summary>
    /// 隐藏军费不足
    /// </summary>
    public void HideJunFeiNotEnough()
    {
        if (tip != null)
        {
            GameObject.Destroy(tip);
            tip = null;
        }
    }

    /// <summary>
    /// 是否在使用支援兵力船
    /// </summary>
    public bool IsSupportSelected()
    {
        return supportsoldierselect;
    }

    /// <summary>
    /// 更新状态栏
    /// </summary>
    public void SetStatusBar(string tip,bool check)
    {
        isFull = check;
        soldierlist_statusbar.transform.Find("label").gameObject.GetComponent<UILabel>().text = tip;
        if (check)
        {
            soldierlist_statusbar.transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = "redground";

        }
        else
        {
            soldierlist_statusbar.transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = "blueground";
        }
    }

    /// <summary>
    /// 减少某兵力船
    /// </summary>
    public void MinusSupportSoldier(string soldierid)
    {
        foreach (var item in supportdicid)
        {
            if (item.Value == soldierid)
            {
                int returnSolderNumber = Convert.ToInt16(item.Key.Find("num").GetComponent<UILabel>().text.Substring(3));
                if (returnSolderNumber > 0)
                {
                    returnSolderNumber--;
                    item.Key.Find("num").GetComponent<UILabel>().text = "[b]" + returnSolderNumber.ToString();
                    if (returnSolderNumber <= 0)
                    {
                        item.Key.Find("icon").GetComponent<UISprite>().spriteName = item.Key.Find("icon").GetComponent<UISprite>().spriteName + "_1";
                    }
                }
            }
        }
    }

    /// <summary>
    /// 关闭支援兵力船大厅
    /// </summary>
    public void HideSupportSoldier()
    {
        supportsoldierselect = false;
        soldierlist_select.SetActive(true);
        soldierlist_supportsoldier.SetActive(false);
    }

    /// <summary>
    /// 切换AIUI
    /// </summary>
    public void SetAutoUI(string tip)
    {
        soldierlist_autoai.transform.Find("label").gameObject.GetComponent<UILabel>().text = tip;
    }


    /// <summary>
    /// 防御玩家战斗 支援战斗兵力船默认选中
    /// </summary>
    public void setHelpSelectedSoldier(string name)
    {
        foreach (var item in supportdicid)
        {
            if (item.Value == name)
            {
                supportsoldier_onclick_callback(item.Key.gameObject);
                return;
            }
        }
    }


    /// <summary>
    /// An unknown name falls back to the first key dicid enumerates. The simulated click goes
    /// through soldier_onclick_callback, which can raise soldierbtnclick and always notifies
    /// FightGuide.
    /// </summary>
    public void setSelectedSoldier(string name)
    {
        if (dicid.ContainsValue(name) == false)
        {
            soldier_onclick_callback(new List<Transform>(dicid.Keys)[0].gameObject);
            return;
        }
        foreach (var item in dicid)
        {
            if (item.Value == name)
            {
                soldier_onclick_callback(item.Key.gameObject);
                return;
            }
        }
    }
	
	
	/// <summary>
	/// Unlike SetVisible(false), this never destroys the panel, and it does nothing once the panel
	/// is gone.
	/// </summary>
	public void JustSetActive(bool active)
	{
		if (myui)
		{
			myui.SetActive(active);
		}
	}
	
	/// <summary>
	/// The cost is tinted green when candofight is true and red otherwise, e.g. 500 becomes
	/// "[00FF00]500". The whole call is skipped when no panel exists.
	/// </summary>
	public void SetNextActive(bool active, string icon = "", int cost = 0, bool candofight = true)
	{
		if (myui)
		{
			soldierlist_changetarget.SetActive(active);
			if (candofight)
			{
				soldierlist_changetarget.transform.Find("num").gameObject.GetComponent<UILabel>().text = "[00FF00]" + cost.ToString();
			}
			else
			{
				soldierlist_changetarget.transform.Find("num").gameObject.GetComponent<UILabel>().text = "[FF0000]" + cost.ToString();
			}
			soldierlist_changetarget.transform.Find("icon").gameObject.GetComponent<UISprite>().spriteName = icon;
		}
	}

    public void HideAllDeploySoldierUI()
    {
        soldierlist.SetActive(false);
        soldierlist_selectall.gameObject.SetActive(false);
        myui.transform.Find("UnselectSoldier").gameObject.SetActive(false);
        soldierlist_autoai.gameObject.SetActive(false);        
    }

    /// <summary>
    /// Places the list and scrollbar at their collapsed positions from RefleshUI at once, without a
    /// tween. It hides every other list part and shows only the select-all, unselect and auto
    /// buttons.
    /// </summary>
    public void OnlyShowThreeBtn()
    {
        //停用所有兵力船UI
        {
            soldierlist.SetActive(true);
            soldierlist.transform.localPosition = soldierlistto;
            soldierlist_scrollbar.transform.localPosition = soldierlist_scrollbarto;
            soldierlist_changetarget.SetActive(false);
            soldierlist_down.SetActive(false);
            soldierlist.transform.Find("bg1").gameObject.SetActive(false);
            soldierlist_statusbar.SetActive(false);
            soldierlist.transform.Find("personnum").gameObject.SetActive(false);
            soldierlist_supportsoldier.SetActive(false);
        }

        //显示三个白名单按钮：一键兵，取消选中兵，自动兵
        {
            soldierlist_selectall.gameObject.SetActive(true);
            myui.transform.Find("UnselectSoldier").gameObject.SetActive(true);
            soldierlist_autoai.gameObject.SetActive(true);
        }
    }

    // 返回给FightCtrl 用于战斗新手引导
    public Transform GetSelectAllBtn()
    {
        return soldierlist_selectall.transform;
    }

    /// <summary>
    /// Requires myui to be set already. Transform.Find returns null for a missing path and reading
    /// .gameObject on it throws, so every path below must exist in the prefab. Resolving comes
    /// first because Registration and RefleshUI use these fields, and the panel ends hidden until a
    /// caller activates it.
    /// </summary>
    private void Awake()
    {
		resource = myui.transform.Find("resource").gameObject;
		resource_jingnum = myui.transform.Find("resource/jingnum").gameObject;
		resource_gasnum = myui.transform.Find("resource/gasnum").gameObject;
		resource_anwuzhinum = myui.transform.Find("resource/anwuzhinum").gameObject;
		hasresource = myui.transform.Find("hasresource").gameObject;
		hasresource_jingnum = myui.transform.Find("hasresource/jingnum").gameObject;
		hasresource_gasnum = myui.transform.Find("hasresource/gasnum").gameObject;
		hasresource_anwuzhinum = myui.transform.Find("hasresource/anwuzhinum").gameObject;
		hasresource_jingprogressbar = myui.transform.Find("hasresource/jingprogressbar").gameObject;
		hasresource_gasprogressbar = myui.transform.Find("hasresource/gasprogressbar").gameObject;
		header = myui.transform.Find("header").gameObject;
		header_gong_LV = myui.transform.Find("header/gong/LV").gameObject;
		header_gong_username = myui.transform.Find("header/gong/username").gameObject;
		header_fang_LV = myui.transform.Find("header/fang/LV").gameObject;
		header_fang_username = myui.transform.Find("header/fang/username").gameObject;
		header_time = myui.transform.Find("header/time").gameObject;
		header_time_time = myui.transform.Find("header/time/time").gameObject;
		header_returnbutton = myui.transform.Find("returnbutton").gameObject;
		header_returnbutton_text = myui.transform.Find("returnbutton/text").gameObject;
		next = myui.transform.Find("next").gameObject;
		next_jingnum = myui.transform.Find("next/jingnum").gameObject;
		soldierlist = myui.transform.Find("soldierlist").gameObject;
		soldierlist_scrollviewcamera = myui.transform.Find("soldierlist/soldier/scrollviewcamera").gameObject;
		soldierlist_completed_percent = myui.transform.Find("completed/precent").gameObject;
		soldierlist_completed_star1 = myui.transform.Find("completed/star1").gameObject;
		soldierlist_completed_star2 = myui.transform.Find("completed/star2").gameObject;
		soldierlist_completed_star3 = myui.transform.Find("completed/star3").gameObject;
		soldierlist_personnum_icon = myui.transform.Find("soldierlist/personnum/icon").gameObject;
		soldierlist_personnum_personnum_text = myui.transform.Find("soldierlist/personnum/personnum/text").gameObject;
		soldierlist_selectall = myui.transform.Find("selectall").gameObject;
		soldierlist_scrollbar = myui.transform.Find("soldierlist/soldier/scrollbar").gameObject;
		soldierlist_down = myui.transform.Find("soldierlist/down").gameObject;
		soldierlist_yuanbingbutton = myui.transform.Find("yuanbingbutton").gameObject;
		soldierlist_qingqiujunfei = myui.transform.Find("qingqiujunfei").gameObject;
		soldierlist_autoai = myui.transform.Find("autoai").gameObject;
		soldierlist_statusbar = myui.transform.Find("soldierlist/statusbar").gameObject;
		soldierlist_supportsoldier = myui.transform.Find("supportsoldier").gameObject;
		soldierlist_changetarget = myui.transform.Find("changetarget").gameObject;

        tips = myui.transform.Find("Tips");
        tipsLabel = tips.Find("Label").GetComponent<UILabel>();

        // Hand object switched by ShowHand.
        guideHand = myui.transform.Find("soldierlist/soldier/n901").gameObject;
		Registration();
        RefleshUI();
        myui.SetActive(false);
	}

    void Start()
    {

    }
    void Update()
    {

	}

    /// <summary>
    /// Hiding returns early and leaves the label text as it was.
    /// </summary>
    public void ShowTips(bool isShow, string text)
    {
        if (isShow == false)
        {
            tips.gameObject.SetActive(false);
            return;
        }

        tips.gameObject.SetActive(true);
        tipsLabel.text = text;
    }

    /// <summary>
    /// Each handler is attached only when its object was found. The unselect button is wrapped in
    /// try because Find may return null there; a missing object then logs an error instead of
    /// breaking Awake.
    /// </summary>
    private void Registration()
    {
        if (header_returnbutton)
        {
            UIEventListener.Get(header_returnbutton).onClick += header_returnbutton_callback;
        }
        if (next)
        {
            UIEventListener.Get(next).onClick += next_callback;
        }
        if (soldierlist_selectall)
        {
            UIEventListener.Get(soldierlist_selectall).onClick += soldierlist_selectall_callback;
        }
        if (soldierlist_down)
        {
            UIEventListener.Get(soldierlist_down).onClick += soldierlist_down_callback;
        }
        if (soldierlist_yuanbingbutton)
        {
            UIEventListener.Get(soldierlist_yuanbingbutton).onClick += supportsoldier_callback;
        }
        if (soldierlist_autoai)
        {
            UIEventListener.Get(soldierlist_autoai).onClick += soldierlist_autoai_callback;
        }
        if (soldierlist_changetarget)
        {
            UIEventListener.Get(soldierlist_changetarget).onClick += changetarget_callback;
        }
        try
        {
            Transform deselectSoldier = myui.transform.Find("UnselectSoldier");
            UIEventListener.Get(deselectSoldier.gameObject).onClick += OnUnselectSoldier;
        }
        catch (Exception)
        {
            UtilLog.LogError("no unselect soldier transform");
        }
    }

    /// <summary>
    /// Gives the scroll viewport the scene object named "Camera" as its source camera. Each troop
    /// and reinforcement slot is blanked, added to its map and given a click handler; slot 0's
    /// "selected" child becomes the frame that later moves between slots. Runs from Awake only, so
    /// handlers are attached once per instance.
    /// </summary>
    private void RefleshUI()
    {
        soldierlist_scrollviewcamera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
        for (int i = 0; i < soldierlist_scrollbar.transform.childCount; i++)
        {
            Transform item = soldierlist_scrollbar.transform.GetChild(i);
            item.Find("icon").GetComponent<UISprite>().spriteName = string.Empty;
            item.Find("star").GetComponent<UILabel>().text = string.Empty;
            item.Find("num").GetComponent<UILabel>().text = string.Empty;
            dicid[item] = string.Empty;
            if (i == 0)
            {
                selectedbtn = item;
                soldierlist_select = item.Find("selected").gameObject;
            }
            UIEventListener.Get(item.gameObject).onClick += soldier_onclick_callback;
        }
        for (int i = 0; i < soldierlist_supportsoldier.transform.childCount; i++)
        {
            Transform item = soldierlist_supportsoldier.transform.GetChild(i);
            item.Find("icon").GetComponent<UISprite>().spriteName = string.Empty;
            item.Find("num").GetComponent<UILabel>().text = string.Empty;
            supportdicid[item] = string.Empty;
            if (i == 0)
            {
                supportselectedbtn = item;
                soldierlist_supportselect = item.Find("selected").gameObject;
            }
            UIEventListener.Get(item.gameObject).onClick += supportsoldier_onclick_callback;
        }
        soldierlist_supportsoldier.SetActive(false);
        // The collapsed positions are the expanded ones lowered by the scrollbar sprite height; a
        // list at y = -200 with height 120 collapses to y = -320.
        soldierlist_scrollbarstart = soldierlist_scrollbar.transform.localPosition;
        soldierlist_scrollbarto = soldierlist_scrollbarstart;
        soldierlist_scrollbarto.y -= soldierlist_scrollbar.GetComponent<UISprite>().height ;
        soldierliststart = soldierlist.transform.localPosition;
        soldierlistto = soldierliststart;
        soldierlistto.y -= soldierlist_scrollbar.GetComponent<UISprite>().height ;
    }

    /// <summary>
    /// The flag is spelled reutrnhome in ButtonFlag.
    /// </summary>
    private void header_returnbutton_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
            onBtnClick(FightCommonUI.ButtonFlag.reutrnhome);
    }
    private void next_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
            onBtnClick(FightCommonUI.ButtonFlag.next);
    }

    /// <summary>
    /// Raises the same flag as the next button, so a listener cannot tell the two buttons apart.
    /// </summary>
    private void changetarget_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
            onBtnClick(FightCommonUI.ButtonFlag.next);
    }

    /// <summary>
    /// While FightGuide blocks this button, the click is dropped with no sound or flag. Otherwise
    /// the guide hears of it after listeners run.
    /// </summary>
    private void soldierlist_selectall_callback(GameObject obj)
    {
		if (FightGuide.DisableSelectAllBtnSoldier)
		{
			return;
		}
        AudioManager.PlayOnce("m152");
        if(onBtnClick != null)
            onBtnClick(FightCommonUI.ButtonFlag.selectall);
		
		FightGuide.OnSelectAllBtnClick();
    }

    /// <summary>
    /// Runs in two phases. First, a click on a populated slot that is not already selected in troop
    /// mode moves the frame there and leaves reinforcement mode. Then a click on the selected slot
    /// with an icon and a count above 0 raises soldierbtnclick, so the first click on a populated
    /// slot both selects it and raises the flag. onBtnClick is invoked without a null check, so it
    /// must be assigned before slots can be clicked.
    /// </summary>
    private void soldier_onclick_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (supportsoldierselect || selectedbtn == null || obj.gameObject != selectedbtn.gameObject)
        {
            if (obj.transform.Find("icon").GetComponent<UISprite>().spriteName != string.Empty)
            {
                selectedbtn = obj.transform;
                soldierlist_select.transform.parent = selectedbtn.transform;
                soldierlist_select.transform.localPosition = new Vector3(0, 0, 0);
                soldierlist_select.SetActive(true);
                soldierlist_supportselect.SetActive(false);
                supportsoldierselect = false;
            }
        }

        if (supportsoldierselect == false)
        {
            if (obj.transform == selectedbtn)
            {
                string icon = selectedbtn.Find("icon").GetComponent<UISprite>().spriteName;
                string numLabel = selectedbtn.Find("num").GetComponent<UILabel>().text;
                // A label "[b]7" yields "7"; a blank or short label yields "0", so empty and
                // depleted slots raise nothing.
                string numStr = numLabel.Length > 3 ? numLabel.Substring(3) : "0";
                int num = System.Convert.ToInt32(numStr);

				UtilLog.LogNormal(string.Format("~~~~~~icon:{0},numStr:{1},num:{2}",icon,numStr,num));
                
                if (icon.Length != 0 && num > 0)
                {
                    onBtnClick(FightCommonUI.ButtonFlag.soldierbtnclick);
                }
            }
        }

		// FightGuide is told on every click, even on blank slots.
		FightGuide.OnSoldierSelected();
    }

    // 选中的兵力船按钮
    public void SetSelectSoldierToNull()
    {
        selectedbtn = null;
        supportselectedbtn = null;
    }

    // =================================================== 新手引导相关函数 ===================================================

    // 主角章节
    public void HideElementsForChapter1()
    {
        soldierlist.SetActive(false);
        soldierlist_selectall.gameObject.SetActive(false);
        soldierlist_autoai.gameObject.SetActive(false);
        soldierlist_yuanbingbutton.gameObject.SetActive(false);
        
        Transform unselectTf = myui.transform.Find("UnselectSoldier");
        if (unselectTf != null)
        {
            unselectTf.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the troop list without the "s011" entry, so its slot disappears and later entries
    /// shift one slot left.
    /// </summary>
    public void HideElementsForChapter2()
    {
        //将s011兵力船隐藏
        Dictionary<string, int> dic = FightCtrl.instance.fightLogic.deployManager.GetTypeAmountDict();
        dic.Remove("s011");
        InitSoldierSelectList(dic);

        soldierlist_down.gameObject.SetActive(false);
        soldierlist_selectall.gameObject.SetActive(false);
        soldierlist_autoai.gameObject.SetActive(false);
        soldierlist_yuanbingbutton.gameObject.SetActive(false);

        Transform unselectTf = myui.transform.Find("UnselectSoldier");
        if (unselectTf != null)
        {
            unselectTf.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reuses the arrow toggle, which collapses only while the arrow's z rotation is 180 or more;
    /// on a collapsed list the call expands it instead.
    /// </summary>
    public void HideSoldierList()
    {
        soldierlist_down_callback(null);
    }

    public void HideElementsForChapter3()
    {
        soldierlist_autoai.gameObject.SetActive(false);
        soldierlist_yuanbingbutton.gameObject.SetActive(false);
        Transform unselectTf = myui.transform.Find("UnselectSoldier");
        if (unselectTf != null)
        {
            unselectTf.gameObject.SetActive(false);
        }
    }

    public void HideSelectFrame()
    {
        soldierlist_select.SetActive(false);
    }

    public void HideSupportSoldierSelectFrame()
    {
        soldierlist_supportselect.gameObject.SetActive(false);
    }

    public void HideElementsForChapter4()
    {
        soldierlist_yuanbingbutton.gameObject.SetActive(false);

        Transform unselectTf = myui.transform.Find("UnselectSoldier");
        if (unselectTf != null)
        {
            unselectTf.gameObject.SetActive(false);
        }

        soldierlist_selectall.gameObject.SetActive(false);
    }

    public void HideElementsForChapter5()
    {
        soldierlist_selectall.gameObject.SetActive(false);

        Transform unselectTf = myui.transform.Find("UnselectSoldier");
        if (unselectTf != null)
        {
            unselectTf.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors soldier_onclick_callback for reinforcement slots, but also raises soldierbtnclick as
    /// soon as a new populated slot is selected. The second block can then raise it again on the
    /// same click when that slot's count is above 0.
    /// </summary>
    private void supportsoldier_onclick_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (!supportsoldierselect || supportselectedbtn == null || obj.gameObject != supportselectedbtn.gameObject)
        {
            if (obj.transform.Find("icon").GetComponent<UISprite>().spriteName != string.Empty)
            {
                supportselectedbtn = obj.transform;
                soldierlist_supportselect.transform.parent = supportselectedbtn.transform;
                soldierlist_supportselect.transform.localPosition = new Vector3(0, 0, 0);
                soldierlist_supportselect.SetActive(true);
                soldierlist_select.SetActive(false);
                supportsoldierselect = true;

                onBtnClick(FightCommonUI.ButtonFlag.soldierbtnclick);
            }
        }

        if (supportsoldierselect)
        {
            if (obj.transform == supportselectedbtn)
            {
                string icon = supportselectedbtn.Find("icon").GetComponent<UISprite>().spriteName;
                string numLabel = supportselectedbtn.Find("num").GetComponent<UILabel>().text;
                string numStr = numLabel.Length > 3 ? numLabel.Substring(3) : "0";
                int num = System.Convert.ToInt32(numStr);
                if (icon.Length != 0 && num > 0)
                {
                    onBtnClick(FightCommonUI.ButtonFlag.soldierbtnclick);
                }
            }
        }
    }
    /// <summary>
    /// While FightGuide blocks reinforcements the click is ignored; otherwise the guide is told
    /// before the sound and the flag.
    /// </summary>
    private void supportsoldier_callback(GameObject obj)
    {
		if (FightGuide.DisableSupportSoldier)
		{
			return;
		}
		
		FightGuide.OnSupportSoldierClick();

        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
            onBtnClick(FightCommonUI.ButtonFlag.supportsoldier);
    }

   

    

    private void header_supportsoldieryes_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
            onBtnClick(FightCommonUI.ButtonFlag.supportsoldier_certain);
    }
    private void header_supportsoldierno_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
            onBtnClick(FightCommonUI.ButtonFlag.supportsoldier_cancel);
    }
    /// <summary>
    /// Same guide gate and order as the select-all handler.
    /// </summary>
    private void soldierlist_autoai_callback(GameObject obj)
    {
		if (FightGuide.DisableAutoAiBtn)
		{
			return;
		}
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
            onBtnClick(FightCommonUI.ButtonFlag.autoai);
		
		FightGuide.OnAutoAiClicked();
    }
    /// <summary>
    /// Called by name through the tween's callWhenFinished after collapsing. Turning the arrow to
    /// 90 degrees records the collapsed state read by the next toggle.
    /// </summary>
    private void soldierlist_down_end()
    {
        //tween 后回调方法
        soldierlist_down.GetComponent<BoxCollider>().enabled = true;
        
        Quaternion q = new Quaternion();
        q.eulerAngles = new Vector3(0,0,90);
        soldierlist_down.transform.Find("Icon").localRotation = q;
    }
    /// <summary>
    /// Called by name after expanding. 270 degrees records the expanded state, and the slot
    /// colliders and drag components switched off on collapse are turned back on.
    /// </summary>
    private void soldierlist_down_start()
    {
        soldierlist_down.GetComponent<BoxCollider>().enabled = true;
        Quaternion q = new Quaternion();
        q.eulerAngles = new Vector3(0, 0, 270);        
        soldierlist_down.transform.Find("Icon").localRotation = q;

        BoxCollider[] Colliders = soldierlist_scrollbar.GetComponentsInChildren<BoxCollider>();
        foreach (var item in Colliders)
        {
            item.enabled = true;
        }
        
        UIDragCamera[] cams = soldierlist.GetComponentsInChildren<UIDragCamera>();
        foreach (var item in cams)
        {
            item.enabled = true;
        }
        UIDraggableCamera sj = soldierlist_scrollviewcamera.GetComponent<UIDraggableCamera>();
        sj.enabled = true;
    }
    /// <summary>
    /// Uses the arrow icon's z rotation as the list state: 180 or more (270) means expanded, so the
    /// list collapses; below 180 (90) it expands. The arrow's collider is off for the 0.2 second
    /// tween so it cannot toggle twice, and the finish callback turns it back on. Only the list's
    /// tween carries the callback; the scrollbar tween has the same length.
    /// </summary>
    private void soldierlist_down_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        
        Quaternion q = soldierlist_down.transform.Find("Icon").localRotation;
        Vector3 v = q.eulerAngles;
        // eulerAngles reports angles in the 0 to 360 range, so the stored 270 reads as 270 and 90
        // as 90.
        if (v.z >= 180)
        {
            soldierlist_down.GetComponent<BoxCollider>().enabled = false;
            TweenPosition.Begin(soldierlist, 0.2f , soldierlistto).method = UITweener.Method.EaseInOut;
            TweenPosition.Begin(soldierlist_scrollbar, 0.2f, soldierlist_scrollbarto).method = UITweener.Method.EaseInOut;
            soldierlist.GetComponent<TweenPosition>().eventReceiver = this.gameObject;
            soldierlist.GetComponent<TweenPosition>().callWhenFinished = "soldierlist_down_end";


            BoxCollider[] Colliders = soldierlist_scrollbar.GetComponentsInChildren<BoxCollider>();            
            List<string> names = new List<string>();
            names.Add("autoai");
            names.Add("UnselectSoldier");
            List<string> name = names;
            
            // Colliders named autoai or UnselectSoldier stay enabled while every other collider
            // under the scrollbar is switched off.
            foreach (var item in Colliders)
            {

                if (name.Contains(item.gameObject.name))
                {
                    continue;
                }
                
                item.enabled = false;
            }
            UIDragCamera[] cams = soldierlist.GetComponentsInChildren<UIDragCamera>();
            foreach (var item in cams)
            {
                item.enabled = false;
            }
            UIDraggableCamera sj = soldierlist_scrollviewcamera.GetComponent<UIDraggableCamera>();
            sj.enabled = false;
        }
        else
        {
            soldierlist_down.GetComponent<BoxCollider>().enabled = false;
            TweenPosition.Begin(soldierlist, 0.2f , soldierliststart).method = UITweener.Method.EaseInOut;
            TweenPosition.Begin(soldierlist_scrollbar, 0.2f, soldierlist_scrollbarstart).method = UITweener.Method.EaseInOut;
            soldierlist.GetComponent<TweenPosition>().eventReceiver = this.gameObject;
            soldierlist.GetComponent<TweenPosition>().callWhenFinished = "soldierlist_down_start";

            
        }
        if (soldierlist_scrollviewcamera.GetComponent<SpringPosition>())
        {
            soldierlist_scrollviewcamera.GetComponent<SpringPosition>().enabled = false;
        }
    }

    /// <summary>
    /// Ignored while FightGuide blocks the deselect button.
    /// </summary>
    void OnUnselectSoldier(GameObject go)
    {
		if (FightGuide.DisableDeselectBtnSoldier)
		{
			return;
		}
        SelectArmy.UnselectAllSoldiers();
    }

   
    /// <summary>
    /// Static entry that does nothing before Instance() has built the panel or after Clear().
    /// </summary>
    public static void ActiveReturnBtn(bool act)
    {
        if (instance == null)
            return;
        if (instance.header_returnbutton != null)
            instance.header_returnbutton.SetActive(act);
    }

    GameObject guideHand;
    public void ShowHand(bool isShow)
    {
        guideHand.SetActive(isShow);
    }



	private GameObject resource;
	private GameObject resource_jingnum;
	private GameObject resource_gasnum;
	private GameObject resource_anwuzhinum;
	private GameObject hasresource;
	private GameObject hasresource_jingnum;
	private GameObject hasresource_gasnum;
	private GameObject hasresource_anwuzhinum;
	private GameObject hasresource_jingprogressbar;
	private GameObject hasresource_gasprogressbar;
	private GameObject header;
	private GameObject header_gong_LV;
	private GameObject header_gong_username;
	private GameObject header_fang_LV;
	private GameObject header_fang_username;
	private GameObject header_time;
	private GameObject header_time_time;
	private GameObject header_returnbutton;
	private GameObject header_returnbutton_text;
	private GameObject next;
	private GameObject next_jingnum;
	private GameObject soldierlist;
	private GameObject soldierlist_scrollviewcamera;
	/// <summary>
	/// Expanded and collapsed local positions of the list, set in RefleshUI and used as tween
	/// targets.
	/// </summary>
	private Vector3 soldierliststart = Vector3.zero;
	private Vector3 soldierlistto = Vector3.zero;
	private GameObject soldierlist_completed_percent;
	private GameObject soldierlist_completed_star1;
	private GameObject soldierlist_completed_star2;
	private GameObject soldierlist_completed_star3;
	private GameObject soldierlist_personnum_personnum_text;
	private GameObject soldierlist_personnum_icon;
	private GameObject soldierlist_selectall;
	private GameObject soldierlist_scrollbar;
	/// <summary>
	/// The same expanded and collapsed pair for the scrollbar.
	/// </summary>
	private Vector3 soldierlist_scrollbarstart = Vector3.zero;
	private Vector3 soldierlist_scrollbarto = Vector3.zero;
	private GameObject soldierlist_down;
	/// <summary>
	/// Taken from slot 0's "selected" child and reparented onto whichever troop slot is selected;
	/// soldierlist_supportselect plays the same part for reinforcement slots.
	/// </summary>
	private GameObject soldierlist_select;
	private GameObject soldierlist_yuanbingbutton;
	private GameObject soldierlist_qingqiujunfei;
	private GameObject soldierlist_leftyuanbing;
	private GameObject soldierlist_autoai;
	private GameObject soldierlist_statusbar;
	private GameObject soldierlist_supportsoldier;
	private GameObject soldierlist_supportselect;
	private GameObject soldierlist_changetarget;
    private Transform tips;
    private UILabel tipsLabel;

    /// <summary>
    /// Currently framed troop slot, and below it the framed reinforcement slot; either may be null
    /// after SetSelectSoldierToNull.
    /// </summary>
    private Transform selectedbtn;
    private Transform supportselectedbtn;
    /// <summary>
    /// Maps each slot Transform to a soldier type id, with an empty string for a blank slot. Keys
    /// are fixed by RefleshUI and later code only overwrites values, so Count equals the slot
    /// count.
    /// </summary>
    private Dictionary<Transform, string> dicid = new Dictionary<Transform, string>();
    private Dictionary<Transform, string> supportdicid = new Dictionary<Transform, string>();
    /// <summary>
    /// When true, selection and GetSelectedSoldier use the reinforcement slots instead of the troop
    /// slots.
    /// </summary>
    private bool supportsoldierselect = false;

    /// <summary>
    /// Values passed to onBtnClick; next is raised by both the next and change-target buttons.
    /// </summary>
    public enum ButtonFlag
    {
        reutrnhome,
        next,
        selectall,
        supportsoldier,
        supportsoldier_certain,
        supportsoldier_cancel,
        autoai,
        soldierbtnclick
    }
    public delegate void ButtonFlagDelegate(ButtonFlag flag);
    /// <summary>
    /// Single delegate for every button. Most handlers null-check it, but the two slot click
    /// handlers do not.
    /// </summary>
    public ButtonFlagDelegate onBtnClick;




    /// <summary>
    /// Not used directly; the component is attached with AddComponent in Instance().
    /// </summary>
    protected FightCommonUI() { }
    private static FightCommonUI instance = null;

    /// <summary>
    /// Builds the panel lazily under "/UIRoot/Camera/Stretch/StretchPanel" and attaches this
    /// component. myui is assigned before AddComponent because Awake reads it to resolve children.
    /// </summary>
    public static FightCommonUI Instance()
    {
        if (instance == null)
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "FightCommonUI").gameObject;
            if (!myui.GetComponent<FightCommonUI>())
                instance = myui.AddComponent<FightCommonUI>();
        }
        return instance;
    }

    /// <summary>
    /// Set by SetStatusBar and read by GetStatus.
    /// </summary>
    private bool isFull;
}
