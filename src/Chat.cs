/*
 * Runs the in-game chat panel. Instance builds a single Chat component on demand by instantiating
 * the panel prefab and adding the component. Its Awake then hides every channel list, selects the
 * world channel and hooks an input-length check. Static server handlers (OnReceiveMessage,
 * OnReceiveChatShortCut, OnTroopsGiven, OnSendMessageResult) format rich-text lines into one of
 * four channel lists. They also pass a shorter line to MainInfo, and lines MainInfo refuses wait
 * in chatList or labaList until ShowMessage replays them. Outgoing text runs from
 * OnSubmitBtnClicked through curchannel to SendMsg and a TcpRpc call. Nearly all state is static,
 * so Clear or Destroy must null instance and myui before Instance can build a fresh panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Chat : MonoBehaviour {
	/// <summary>
	/// Limit measured with UtilString.GetTextLength; OnChatChange and OnSubmitBtnClicked both
	/// compare against it, while their tips print the literal 30 instead of this constant.
	/// </summary>
	const int MAX_INPUT_CHARS = 60;
	/// <summary>
	/// Gold threshold checked before a laba message is sent, and reused by OnAllianceConfirm for
	/// alliance invites.
	/// </summary>
	const int LABA_MSG_PRICE = 10;
	/// <summary>
	/// Sprite names for the channel buttons: the FBTN pair is passed only for the world button, the
	/// plain pair for the other three.
	/// </summary>
	const string CHANNEL_BTN_ICON_ACTIVE = "tag_02";
	const string CHANNEL_BTN_ICON_UNACTIVE = "tag_01";
	const string CHANNEL_FBTN_ICON_ACTIVE = "tag_04";
	const string CHANNEL_FBTN_ICON_UNACTIVE = "tag_03";
	
	/// <summary>
	/// OnReceiveChatShortCut casts the integer "type" field straight to this enum, so the numeric
	/// values, not the names, decide which case runs.
	/// </summary>
	private enum ChatFlag : int {
		ALLIANCE_INVITE = 0,	// 联盟邀请
		VISIT_INVITE = 1,		// 参观邀请
		FIGHTING_INVITE = 2,	// 战斗邀请
		FIGHTING_REPLAY = 3,	// 战斗录像
		FIGHT_SHARE_VIDEO = 4,	// 玩家分享的战斗录像
	}
	
    /// <summary>
    /// Resource path handed to UIManager.InstantiateToParent by Instance.
    /// </summary>
    public static string CHAT_UI_PATH = "UI/Panels/Chat";
    /// <summary>
    /// Channel keys compared by string in AddMsg, ChangeChatChannel and SendMsg; the receive
    /// handlers map server channel numbers 0 to 3 onto these in this order.
    /// </summary>
    private static string CHAT_CHANNEL_WORLD = "WORLD";
    private static string CHAT_CHANNEL_TROOPGROUP = "TROOPGROUP";
    private static string CHAT_CHANNEL_LABA = "LABA";
    private static string CHAT_CHANNEL_HINT = "HINT";   // 提示

    /// <summary>
    /// Written by SetChatChannel and reapplied by SetDynamicVisible when the panel opens; being
    /// static, it outlives Clear, though Awake resets it to world whenever a new panel is built.
    /// </summary>
    private static string curchannel = CHAT_CHANNEL_WORLD;
    /// <summary>
    /// instance and myui are set together in Instance and nulled together in Destroy and Clear; the
    /// button handlers dereference instance without a null check.
    /// </summary>
    private static Chat instance;
    private static GameObject myui;

    private static string selfchatcolor = "FFFFFF";
    private static string otherchatcolor = "00FF00";
    private static string systemchatcolor = "FF0000";
   
    /// <summary>
    /// Main-screen lines and laba tickers that MainInfo.ShowChat or ShowLaba returned false for;
    /// ShowMessage flushes both and Clear empties them.
    /// </summary>
    private static List<string> chatList = new List<string>();
    private static List<MainInfoLaba.laba> labaList = new List<MainInfoLaba.laba>();

    /// <summary>
    /// Pool for fighting invites; OnReceiveChatShortCut picks an index with Random.Range(0,
    /// Length), whose upper bound is exclusive, so every index is valid and repeated lines come up
    /// more often.
    /// </summary>
    private static string[] attackstr = new string[] {"星际之中,我排名第二,还有谁敢称第一,不服来试试!",
        "就凭你,也想在我的基地中撒野,不服来试试!",
        "真的勇士,不刷喇叭不喷水,那就战个痛快吧!",
        "就凭你,也想在我的基地中撒野,不服来试试!",
        "少在这里夸口卖萌,战胜我你才有这个资格:",
        "你要是真有实力,就战胜我再说!",
        "只有嘴皮子功夫,不如咱们一战分雌雄!",
        "在我面前,你就是渣渣,不服的来挑战我!",
        "只有嘴皮子功夫,不如咱们一战分雌雄!",
        "在我的星际中,还有你说话的份儿?",
        "我就是这么牛,敢不敢来挑战我?"};
	
    /// <summary>
    /// 捷报消息暂存队列.
    /// 由于聊天相关逻辑会发送消息，如果此时直接接收消息会产生问题。直接统一接收消息到此队列后再统一处理.
    /// chatid, ChatShortCut
    /// </summary>
    public static Hashtable jieBingMsgTrTable = new Hashtable();

    /// <summary>
    /// key=troopid,value=rectroopsnumber
    /// </summary>
    public static Hashtable recvTroopsTable = new Hashtable();
    
    /// <summary>
    /// 赠送部队情况. key=recvid, value=Hashtable(key=send, value=troops)
    /// </summary>
    public static Hashtable giveTroopMap = new Hashtable();

    /// <summary>
    /// Instances come only from AddComponent in Instance, never from new.
    /// </summary>
    protected Chat() {}

    private static Transform channelListTr = null;		// 记住最后一次选中的频道列表的Transform

    private static Transform msgInput = null;	// 输入框的Transform

    private static Transform sendBtn = null;	// 发送按钮的Transform

    /// <summary>
    /// Cooldown in server-time seconds for alliance invites; lastAllianceRequestTime starts at 0
    /// and is written only after an invite is actually sent.
    /// </summary>
    private static int allianceRequestThreshold = 31;
    private static int lastAllianceRequestTime = 0;

    /// <summary>
    /// Scratch fields overwritten by every OnReceiveMessage call and meaningful only during it;
    /// AddMsg, SendMsg and SetChatChannel take a parameter named channel that shadows this field.
    /// </summary>
    private static int channel = 0;
    private static Dictionary<string, object> message = null;
    private static string uid = string.Empty;
    private static string nickname = string.Empty;
    private static string time = string.Empty;
    private static string words = string.Empty;
    private static int inte = 0;
    private static int prio = 0;
    private static int vip = 0;
    private static string maininfochat = string.Empty;
	
	
	/// <summary>
	/// 设置UI是否可视.
	/// </summary>
	/// <param name='visible'>
	/// Visible.
	/// </param>
	public void SetDynamicVisible(bool visible) {
		// Opening first hides MainInfo and the building menu; closing restores them later in
		// DelaySetActive.
		if(visible) {
			MainInfo.JustUnActive();
			BuildingMenu.Hide();
		}
		
		if(visible) {
			Active(visible);
			// Alpha is forced to 0 before the 0.25 s tween to 1, so the Middle panel always fades
			// in from transparent even if a fade-out was still running.
			UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle").gameObject.GetComponent<UIPanel>().alpha = 0f;
			TweenAlpha.Begin(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle").gameObject, 0.25f, 1.0f);
			AudioManager.PlayOnce("m165");
			// Reapplies the remembered channel so the list, button icons and input box match
			// curchannel each time the panel opens.
			ChangeChatChannel(Chat.curchannel);
			// The close button collider is on only while visible, so it cannot be clicked again
			// during the 0.25 s fade-out.
			myui.transform.Find("Middle/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
		} else {
			AudioManager.PlayOnce("m167");
			// Closing starts the fade to 0 at once through DelayHideMainWidget, and DelaySetActive
			// deactivates the panel after 0.25 s, the same length as the tween.
			TimeManager.RunAfterTime(0.25f, DelaySetActive, null);
			TimeManager.RunAfterTime(0.0f, DelayHideMainWidget, null);
			myui.transform.Find("Middle/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		
		
		// 屏蔽发兵动画
		FightChooseEffect[] fightChooseEffects = myui.GetComponentsInChildren<FightChooseEffect>();
		// Every FightChooseEffect under the panel receives the same visibility flag, on both
		// opening and closing.
		foreach (FightChooseEffect fightChooseEffect in fightChooseEffects) {
			fightChooseEffect.DelayShow(visible);
		}
	}
	
	/// <summary>
	/// Instant toggle without fade, sound or channel refresh, unlike SetDynamicVisible; MainInfo is
	/// always set to the opposite state of the panel.
	/// </summary>
	public void SetVisible(bool visible) {
        Active(visible);
		if(visible) {
			MainInfo.JustUnActive();
		} else {
			MainInfo.JustActive();
		}
    }

    /// <summary>
    /// Nulls instance and myui so the next Instance call builds a new panel; unlike Clear it leaves
    /// chatList and labaList untouched.
    /// </summary>
    public void Destroy() {
        UIManager.DestoryUI(myui.transform);
        ActiveAllChatChannel(false);

        instance = null;
        myui = null;
    }

    public void Active(bool active) {
        myui.SetActive(active);
    }

    /// <summary>
    /// Empty channel or message is ignored; the channel name picks the RichText under the matching
    /// ScrollParent, and an unknown name or a missing component only logs a warning.
    /// </summary>
    public void AddMsg(string channel, string msg, string time) {
        if (channel == string.Empty || msg == string.Empty)
            return;

        RichText channelRichTextContainer = null;

        if (channel == CHAT_CHANNEL_WORLD)
            channelRichTextContainer = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/WorldScrollParent/Content").GetComponent<RichText>();
        else if (channel == CHAT_CHANNEL_TROOPGROUP)
            channelRichTextContainer = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LianmengScrollParent/Content").GetComponent<RichText>();
        else if (channel == CHAT_CHANNEL_LABA)
            channelRichTextContainer = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LabaScrollParent/Content").GetComponent<RichText>();
        else if (channel == CHAT_CHANNEL_HINT)
            channelRichTextContainer = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/SystemScrollParent/Content").GetComponent<RichText>();
        else {
            UtilLog.LogWarning("Error - 没有此聊天频道:" + channel);
            return;
        }

        if (!channelRichTextContainer) {
            UtilLog.LogWarning("AddMsg() - channelRichTextContainer is null!");
            return;
        }

        channelRichTextContainer.AddText(msg, time);
    }

    /// <summary>
    /// All four channels are switched off first so exactly one list ends up visible and every
    /// button icon is reset; an unknown name leaves all of them off and returns early. curchannel
    /// is not written here; SetChatChannel does that.
    /// </summary>
    public void ChangeChatChannel(string newChannel) {
        if (newChannel == string.Empty)
            return;

        ActiveAllChatChannel(false);

        if (newChannel == CHAT_CHANNEL_WORLD)
            ActiveWorldChannel(true);
        else if (newChannel == CHAT_CHANNEL_TROOPGROUP)
            ActiveTroopGroupChannel(true);
        else if (newChannel == CHAT_CHANNEL_LABA)
            ActiveLabaChannel(true);
        else if (newChannel == CHAT_CHANNEL_HINT)
            ActiveHintChannel(true);
        else {
            UtilLog.LogWarning("Error - 没有此聊天频道:" + newChannel);
            return;
        }
        ToggleInputElements(newChannel == CHAT_CHANNEL_HINT ? false : true);
    }
	
	// 已经没用了..
	public void AddQuanfuLabaMsg(string msg) {
	}
	
	/// <summary>
	/// 获得某基地赠送的部队数量.部队之间数量是相同单位.
	/// </summary>
	public int GetGiveTroopsCnt(int recvUid) {
		// OnTroopsGiven stores receiver keys as boxed ints, so recvUid must be an int to match; a
		// missing key yields null and returns 0. Example: senders {101: 3, 205: 5} sum to 8.
		Hashtable giveTable = giveTroopMap[recvUid] as Hashtable;
		if(giveTable == null || giveTable.Count == 0) {
			return 0;
		}
		
		int cnt = 0;
		foreach(int item in giveTable.Values) {
			cnt += item;
		}
		
		return cnt;
	}
	
	/// <summary>
	/// 赠送部队情况: [接收者uid, 已收到的部队, {赠送者uid: 赠送的部队}].
	/// </summary>
	public static void OnTroopsGiven(object json) {
		// Payload is [receiver uid, troops received, {sender uid string: troops}]. recvTroopsTable
		// is overwritten, while the per-receiver table is created once and merged, so senders
		// absent from a later payload keep their old counts.
		System.Collections.Generic.List<object> args = (System.Collections.Generic.List<object>)json;
		int recvUid = System.Convert.ToInt32(args[0]);
		recvTroopsTable[recvUid] = System.Convert.ToInt32(args[1]);
		Hashtable giveTable = giveTroopMap[recvUid] as Hashtable;
		if(giveTable == null) {
			giveTable = new Hashtable();
			giveTroopMap[recvUid] = giveTable;
		}
		foreach(KeyValuePair<string, object> give in (Dictionary<string, object>)args[2]) {
			// Sender keys are converted from string to int here, which is the key type
			// GetGiveTroopsCnt sums over.
			giveTable[System.Convert.ToInt32(give.Key)] = System.Convert.ToInt32(give.Value);
		}
	}
	
	/// <summary>
	/// Same RichText that AddMsg targets for the TROOPGROUP channel.
	/// </summary>
	public RichText GetTroopGroupChannelRichText() {
		return UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LianmengScrollParent/Content").GetComponent<RichText>();
	}
	
	/// <summary>
	/// Shows either the donate list panel or the channel lists, never both.
	/// </summary>
	public void GetChatTroopActive(bool active) {
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/TroopDonateListPanel").gameObject.SetActive(active);
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists").gameObject.SetActive(!active);
	}
	
	/// <summary>
	/// DonateTroopListWnd reads the receiver uid from this field.
	/// </summary>
	public void GetChatTroopRecId(int recId) {
		Transform chatTroopListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/TroopDonateListPanel");
		DonateTroopListWnd donateListWnd = chatTroopListTr.GetComponent<DonateTroopListWnd>();
		donateListWnd.recvUid = recId;
	}
	
	/// <summary>
	/// Hides the submenu at once, without the close animation that OnSubMenuBgPress plays.
	/// </summary>
	public void SubMenuClose() {
		Transform inputMoreTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang/more");
		if(inputMoreTr == null) {
			return;
		}
		
		inputMoreTr.Find("SubMenu").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 清除输入框的内容
	/// </summary>
	private void ClearMsgInput() {
		// Clears only the label text; OnSubmitBtnClicked resets UIInput.value instead.
		Transform msgInputTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang");
		if (!msgInputTr) {
			UtilLog.LogWarning("no transform when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang");
			return;
		}
		
		msgInputTr.GetComponent<UIInput>().label.text = string.Empty;
	}

    /// <summary>
    /// 打开或关闭世界聊天频道
    /// </summary>
    /// <param name="active">if set to <c>true</c> 打开 </param>
    private void ActiveWorldChannel(bool active) {
        // Every Active*Channel method follows the same steps: toggle the list, set the button
        // icon, and on activation configure the input box.
        Transform channelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/WorldScrollParent");
        if (!channelTr) {
            UtilLog.LogWarning("no panel when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/WorldScrollParent");
            return;
        }
        // SetActive is called only when the state actually changes.
        if (channelTr.gameObject.active != active) {
            channelTr.gameObject.SetActive(active);
        }

        // 设置按钮状态
        Transform channelBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ClassesBtns/WorldBtn");
        // World is the only channel that uses the FBTN icon pair.
        SetChannelBtnIcon(channelBtnTr, active, CHANNEL_FBTN_ICON_ACTIVE, CHANNEL_FBTN_ICON_UNACTIVE);  
		
		// 开发阶段，主界面显示、输入文字组件
		if(active) {
			// The input box and the "more" button are set only on activation; switching a channel
			// off leaves them for the next channel's activation to set.
			UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang").gameObject.SetActive(true);
	        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang/more").gameObject.SetActive(true);
		}
    }

    /// <summary>
    /// 打开或关闭联盟聊天频道
    /// </summary>
    /// <param name="active">if set to <c>true</c> 打开 </param>
    private void ActiveTroopGroupChannel(bool active) {
        Transform channelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LianmengScrollParent");
        if (!channelTr) {
            UtilLog.LogWarning("no panel when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LianmengScrollParent");
            return;
        }
        if (channelTr.gameObject.active != active) {
            channelTr.gameObject.SetActive(active);
        }
		if(active) {
			// Items are re-laid out after the list becomes active; the world channel does not do
			// this step.
			channelTr.Find("Content").GetComponent<RichText>().UpdateAllPos();
		}

        // 设置按钮状态
        Transform channelBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ClassesBtns/LianmengBtn");
        SetChannelBtnIcon(channelBtnTr, active, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
		
		// 开发阶段，主界面显示、输入文字组件
		if(active) {
			UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang").gameObject.SetActive(true);
	        // Hiding "more" here means the fight, visit and alliance submenu is reachable only
	        // from the world channel.
	        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang/more").gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// 打开或关闭喇叭聊天频道
    /// </summary>
    /// <param name="active">if set to <c>true</c> 打开 </param>
    private void ActiveLabaChannel(bool active) {
        Transform channelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LabaScrollParent");
        if (!channelTr) {
            UtilLog.LogWarning("no panel when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/LabaScrollParent");
            return;
        }
        if (channelTr.gameObject.active != active) {
            channelTr.gameObject.SetActive(active);
        }
		if(active) {
			channelTr.Find("Content").GetComponent<RichText>().UpdateAllPos();
		}

        // 设置按钮状态
        Transform channelBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ClassesBtns/LabaBtn");
		SetChannelBtnIcon(channelBtnTr, active, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
		
		// 开发阶段，主界面显示、输入文字组件
		if(active) {
			UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang").gameObject.SetActive(true);
	        // As in the alliance channel, laba keeps the input box but hides the "more" button.
	        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang/more").gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// 打开或关闭提示频道
    /// </summary>
    /// <param name="active">if set to <c>true</c> 打开 </param>
    private void ActiveHintChannel(bool active) {
        Transform channelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/SystemScrollParent");
        if (!channelTr) {
            UtilLog.LogWarning("no panel when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ContentLists/SystemScrollParent");
            return;
        }
        if (channelTr.gameObject.active != active) {
            channelTr.gameObject.SetActive(active);
        }
		if(active) {
			channelTr.Find("Content").GetComponent<RichText>().UpdateAllPos();
		}

        // 设置按钮状态
        Transform channelBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/ClassesBtns/SystemBtn");
        SetChannelBtnIcon(channelBtnTr, active, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
		
		// 开发阶段，主界面显示、输入文字组件
		if(active) {
	        // The hint channel hides the whole input box, matching SendMsgToHintChannel, which
	        // sends nothing.
	        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang").gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// 同时打开或关闭所有的聊天频道
    /// </summary>
    /// <param name="active">if set to <c>true</c> 打开</param>
    private void ActiveAllChatChannel(bool active) {
        // Turning channels off never touches the input box, because each method changes it only
        // when active is true.
        ActiveWorldChannel(active);
        ActiveTroopGroupChannel(active);
        ActiveLabaChannel(active);
        ActiveHintChannel(active);
    }

    private void SendMsgToWorldChannel(string msg) {
        // Server call 2003 takes [channel number, text]; 0, 1 and 2 here match the channel numbers
        // OnReceiveMessage maps back.
        System.Collections.Generic.List<object> data = new System.Collections.Generic.List<object>() {0, msg};
        TcpRpc.Call(2003, data);
    }

    private void SendMsgToTroopGroupChannel(string msg) {
        System.Collections.Generic.List<object> data = new System.Collections.Generic.List<object>() {1, msg};
        TcpRpc.Call(2003, data);
    }

    private void SendMsgToLabaChannel(string msg) {
		// Third gold check on the laba path, after OnSubmitBtnClicked and OnSendLabaMsg; any one
		// of them stops the send.
		if(UserData.Instance.Gold < LABA_MSG_PRICE) {
			AlertDialog.ShowDialog(OnShowTip, null, "提示", "指挥官元宝不足 无法发送全频道喇叭消息!", new string[]{"确定"}, AlertDialog.Style.Error);
			return;
		}
		
        System.Collections.Generic.List<object> data = new System.Collections.Generic.List<object>() {2, msg};
        TcpRpc.Call(2003, data);
    }

    private void SendMsgToHintChannel(string msg) {
        // 除GM外，其他玩家暂不能给提示频道发信息
    }

    /// <summary>
    /// Empty inputs are dropped; the channel name picks the sender, and an unknown name only logs.
    /// </summary>
    private void SendMsg(string channel, string msg) {
        if (channel == string.Empty || msg == string.Empty)
            return;

        if (channel == CHAT_CHANNEL_WORLD)
            SendMsgToWorldChannel(msg);
        else if (channel == CHAT_CHANNEL_TROOPGROUP)
            SendMsgToTroopGroupChannel(msg);
        else if (channel == CHAT_CHANNEL_LABA)
            SendMsgToLabaChannel(msg);
        else if (channel == CHAT_CHANNEL_HINT)
            SendMsgToHintChannel(msg);
        else {
            UtilLog.LogWarning("Error - 没有此聊天频道:" + channel);
            return;
        }
    }

    /// <summary>
    /// 设置消息输入框的激活与否
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    private static void ToggleInputElements(bool active) {
    }

    /// <summary>
    /// 设置频道按钮的图标(激活时、未激活时).
    /// </summary>
    /// <param name="channelBtnTr">Channel button tr.</param>
    /// <param name="active">If set to <c>true</c> 按钮激活.</param>
	/// <param name="activeicon">Is active.</param>
	/// <param name="unactiveicon">Is active.</param>
    private static void SetChannelBtnIcon(Transform channelBtnTr, bool active, string activeicon, string unactiveicon) {
        // A missing button transform is ignored; otherwise the Bg0 sprite and the label colour
        // switch between the active and inactive pair.
        if (!channelBtnTr)
            return;
        if (active) {
            channelBtnTr.Find("Bg0").GetComponent<UISprite>().spriteName = activeicon;
			channelBtnTr.Find("Label").GetComponent<UILabel>().color = new Color(0.592f, 0.984f, 1.0f);
        } else {
            channelBtnTr.Find("Bg0").GetComponent<UISprite>().spriteName = unactiveicon;
			channelBtnTr.Find("Label").GetComponent<UILabel>().color = new Color(0.0f, 0.9647f, 1.0f);
        }
    }

    /// <summary>
    /// 设置频道,如果存在没关闭的频道，则关闭之.
    /// </summary>
    /// <param name="channel">聊天频道</param>
    private void SetChatChannel(string channel) {
        // Does nothing unless the Chat root exists; after switching lists it stores the name so
        // the panel reopens on the same channel.
        if (channel == string.Empty)
            return;
        Transform chatTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat");
        if (!chatTr) {
            UtilLog.LogWarning("no transform when trying to get /UIRoot/Camera/Stretch/StretchPanel/Chat");
            return;
        }
 
        ChangeChatChannel(channel);
        curchannel = channel;
    }
	
	/// <summary>
	/// myui is checked because Clear may destroy the panel during the 0.25 s delay; MainInfo and
	/// BuildingMenu are restored either way.
	/// </summary>
	private void DelaySetActive(object args) {
		if(myui) {
			myui.SetActive(false);
		}
		MainInfo.JustActive();
		BuildingMenu.Show();
	}
	
	private void DelayHideMainWidget(object args) {
		// Fades the Middle panel to 0 over the same 0.25 s that DelaySetActive waits.
		TweenAlpha.Begin(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle").gameObject, 0.25f, 0f);
	}
	
    /// <summary>
    /// myui is assigned before AddComponent because Unity runs Awake inside AddComponent, and Awake
    /// reads myui.
    /// </summary>
    public static Chat Instance() {
        if (instance == null) {
            myui = UIManager.InstantiateToParent(CHAT_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "Chat").gameObject;
			if(!myui.GetComponent<Chat>()) instance = myui.AddComponent<Chat>();
		}

        return instance;
    }

    /// <summary>
    /// Builds the panel hidden on the world channel; OnChatChange is bound by its method name in a
    /// string, so renaming that method breaks the hook.
    /// </summary>
    void Awake() {
        ActiveAllChatChannel(false);
        SetChatChannel(CHAT_CHANNEL_WORLD);
        Active(false);
		myui.transform.Find("Middle/inputkuang").gameObject.GetComponent<UIInput>().onChange.Add(new EventDelegate(this, "OnChatChange"));
    }
	
    void Start() {
    }
	
	/// <summary>
	/// When the length passes 60 the last character is dropped and written back, e.g. typing a 61st
	/// unit removes it and shows the tip.
	/// </summary>
	private void OnChatChange() {
		Transform chatInputTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang");
		string content = chatInputTr.GetComponent<UIInput>().value;
		if(UtilString.GetTextLength(content) > MAX_INPUT_CHARS) {
			TinyTip.Instance().SetTip(string.Format("最多只能输入{0:d}个中文字符", 30));
			content = content.Substring(0, content.Length - 1);
			chatInputTr.GetComponent<UIInput>().value = content;
		}
	}

    /// <summary>
    /// 关闭聊天窗口.
    /// </summary>
    /// <param name="evtSender">Evt sender.</param>
    public static void OnCloseBtnClicked(UIEventSender evtSender) {
        // Static UI handlers assume the panel exists; they are wired to buttons on it.
        instance.SetDynamicVisible(false);
        AudioManager.PlaySecondLevelBtnAudio();
    }

    /// <summary>
    /// 当点击喇叭频道.
    /// </summary>
    /// <param name="evtSender">Evt sender.</param>
    public static void OnLabaBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        instance.SetChatChannel(CHAT_CHANNEL_LABA);
    }

    /// <summary>
    /// 当点击联盟频道.
    /// </summary>
    /// <param name="evtSender">Evt sender.</param>
    public static void OnLianmengBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
		// LeagueId -1 means no alliance; the tip shows and the current channel stays selected.
		if (UserData.Instance.LeagueId == -1) {
        	TinyTip.Instance().SetTip("指挥官还未加入联盟!");
            return;
		}
		instance.SetChatChannel(CHAT_CHANNEL_TROOPGROUP);
    }

    /// <summary>
    /// 当点击提示频道.
    /// </summary>
    /// <param name="evtSender">Evt sender.</param>
    public static void OnSystemBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        instance.SetChatChannel(CHAT_CHANNEL_HINT);
    }

    /// <summary>
    /// 当点击世界频道.
    /// </summary>
    /// <param name="evtSender">Evt sender.</param>
    public static void OnWorldBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        instance.SetChatChannel(CHAT_CHANNEL_WORLD);
    }

    public static void OnInputClick(UIEventSender evtSender) {
    }
	
	/// <summary>
	/// 点击聊天菜单.
	/// 打开菜单
	/// </summary>
	/// <param name='evtSender'>
	/// Evt sender.
	/// </param>
	public static void OnInputMore(UIEventSender evtSender) {
        // First click opens the submenu with the open animation at double speed; a later click
        // plays the close animation only when no animation is playing, so clicks during an
        // animation are ignored.
        Transform inputMoreTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang/more");
        if (inputMoreTr == null) {
            return;
        }
		
		if(!inputMoreTr.Find("SubMenu").gameObject.activeSelf) {
			inputMoreTr.Find("SubMenu").gameObject.SetActive(true);
	        inputMoreTr.Find("SubMenu").gameObject.animation["chatsubmenuopen"].speed = 2.0f;
	        inputMoreTr.Find("SubMenu").gameObject.animation.Play("chatsubmenuopen");
			// onPress is assigned, not added, so reopening the submenu rebinds the handlers
			// without stacking them.
			UIEventListener.Get(inputMoreTr.Find("SubMenu/Bg").gameObject).onPress = OnSubMenuBgPress;
			UIEventListener.Get(inputMoreTr.Find("SubMenu/Btn/FightBtn").gameObject).onPress = OnSubMenuFightBtnBgPress;
			UIEventListener.Get(inputMoreTr.Find("SubMenu/Btn/VisitBtn").gameObject).onPress = OnSubMenuVisitBtnBgPress;
			UIEventListener.Get(inputMoreTr.Find("SubMenu/Btn/LianmengBtn").gameObject).onPress = OnSubMenuLianmengBtnBgPress;
		} else if(!inputMoreTr.Find("SubMenu").gameObject.animation.isPlaying) {
	        inputMoreTr.Find("SubMenu").gameObject.animation["chatsubmenuclose"].speed = 2.0f;
	        inputMoreTr.Find("SubMenu").gameObject.animation.Play("chatsubmenuclose");
		}
	}
	
	/// <summary>
	/// 按下菜单背景.
	/// 关闭菜单
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	/// <param name='state'>
	/// State.
	/// </param>
	public static void OnSubMenuBgPress(GameObject obj, bool state) {
		// Reacts only to press down (state true), not release.
		if(state) {
	        Transform inputMoreTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang/more");
			if(inputMoreTr) {
		        inputMoreTr.Find("SubMenu").gameObject.animation["chatsubmenuclose"].speed = 2.0f;
		        inputMoreTr.Find("SubMenu").gameObject.animation.Play("chatsubmenuclose");
			}
		}
	}
	
	/// <summary>
	/// Each submenu button runs its action on press down and then plays the submenu close
	/// animation.
	/// </summary>
	public static void OnSubMenuFightBtnBgPress(GameObject obj, bool state) {
		if (!state) {
			return;
		}
		
		OnFightClicked(null);
		OnSubMenuBgPress(null, true);
	}
	
	public static void OnSubMenuVisitBtnBgPress(GameObject obj, bool state) {
		if (!state) {
			return;
		}
		
		OnVisitClicked(null);
		OnSubMenuBgPress(null, true);
	}
	
	public static void OnSubMenuLianmengBtnBgPress(GameObject obj, bool state) {
		if (!state) {
			return;
		}
		
		OnAllianceClicked(null);
		OnSubMenuBgPress(null, true);
	}

    /// <summary>
    /// 单击发送按钮.
    /// </summary>
    /// <param name="evtSender">Evt sender.</param>
    public static void OnSubmitBtnClicked(UIEventSender evtSender) {
        // Input is trimmed and stripped of NGUI symbols before checks; a failed check returns
        // before the input is cleared, so the text is kept for editing.
        AudioManager.PlaySecondLevelBtnAudio();

        Transform chatInputTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Chat/Middle/inputkuang");
        if (!chatInputTr) {
            UtilLog.LogWarning("no transform when trying to get inputkuang");
            return;
        }

        string msg = chatInputTr.GetComponent<UIInput>().label.text;
        msg = msg.Trim();
        msg = NGUIText.StripSymbols(msg);
        // The label can hold the prompt text, which counts as empty input.
        if (msg == string.Empty || msg == "在此输入聊天文字") {
            TinyTip.Instance().SetTip("输入不能为空!");
            return;
        }
        msg = NGUITools.StripSymbols(msg);
		// Length is checked after stripping, so markup does not count toward the 60 limit.
		if(UtilString.GetTextLength(msg) > MAX_INPUT_CHARS) {
			AlertDialog.ShowDialog(OnShowTip, null, "提示", string.Format("最多只能输入{0:d}个中文字符", 30), new string[]{"确定"}, AlertDialog.Style.Error);
			return;
		}
		
		// Laba messages cost gold, so they go through a Pay-style confirmation that passes the
		// text in an ArrayList to OnSendLabaMsg; other channels send at once.
		string channel = curchannel;
		if(channel == CHAT_CHANNEL_LABA) {
			if(UserData.Instance.Gold < LABA_MSG_PRICE) {
				AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[]{"去充值", "取消"}, AlertDialog.Style.Welcome);
				return;
			}
					
			System.Collections.ArrayList args = new System.Collections.ArrayList();
			args.Add(msg);
			string coin = UtilString.FormatGreen(LABA_MSG_PRICE + string.Empty);
			string tip = string.Format("使用{0}军费发送喇叭？", coin);
            AlertDialog.ShowDialog(OnSendLabaMsg, args, "提示", tip, new string[]{"确定", "取消"}, AlertDialog.Style.Pay);
		}else{
			instance.SendMsg(channel, msg);
		}

        // Runs on both paths, so the input is already empty while the laba confirmation is still
        // open.
        chatInputTr.GetComponent<UIInput>().value = string.Empty;
    }

    /// <summary>
    /// 消息发送结果.
    /// </summary>
    /// <param name="json">Json.</param>
    public static void OnSendMessageResult(object json) {
        // args[0] is the result code; OK returns silently, and only the time-limit and
        // resource-lack codes show a dialog. Codes not listed are ignored.
        System.Collections.Generic.List<object> args = (System.Collections.Generic.List<object>)json;
        int result = System.Convert.ToInt32(args[0]);
        if (result == NetMacro.CHAT_RESULT_OK)
            return;
        else if (result == NetMacro.CHAT_RESULT_UNKNOWN) {
            UtilLog.LogWarning("Error - 聊天未知错误:");
        }
        else if (result == NetMacro.CHAT_RESULT_UNKNOWN_CHANNEL) {
            UtilLog.LogWarning("Error - 错误的频道:");
        }
        else if (result == NetMacro.CHAT_RESULT_TOO_LONG) {
            UtilLog.LogWarning("Error - 文字太长:");
        }
        else if (result == NetMacro.CHAT_RESULT_TIME_LIMIT) {
            UtilLog.LogWarning("Error - 发言时间间隔过短 :");
            AlertDialog.ShowDialog(OnShowTip, null, "提示", "指挥官刚刚向星际传达过命令 请稍等20秒再发送命令吧", new string[]{"确定"}, AlertDialog.Style.Error);
        }
        else if (result == NetMacro.CHAT_RESULT_RESOURCE_LACK) {
            UtilLog.LogWarning("Error - 资源不够 :");
            AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[]{"去充值", "取消"}, AlertDialog.Style.Welcome);
        }
    }
	
	/// <summary>
	/// Cancel does nothing; confirming destroys the chat panel through Clear before opening
	/// VipCtrl.
	/// </summary>
	private static void GoToCashShop(bool isSure, object args) {
		if(!isSure) return;
		AudioManager.PlaySecondLevelBtnAudio();
		Clear();
		VipCtrl.Open();
	}

    //OUR_CHAT_MSG -- [频道类型INT,消息体DICTIONARY] //服务器发送其它玩家或系统的聊天消息
    //频道类型 0-世界频道 1-联盟频道 2-喇叭频道 3-提示频道
    public static void OnReceiveMessage(object json) {
        // Builds the hidden panel if needed so messages collect in the lists before the player
        // opens chat.
        if (!instance)
            Instance();
        System.Collections.Generic.List<object> args = (System.Collections.Generic.List<object>)json;
        channel = System.Convert.ToInt32(args[0]);
        message = (Dictionary<string, object>)args[1];
        uid = (string)message["uid"];
        nickname = (string)message["nickname"];
        time = (string)message["time"];
        words = (string)message["words"];
        inte = System.Convert.ToInt32(message["inte"]);
        prio = System.Convert.ToInt32(message["prio"]);
        // vip is optional and defaults to 0; the other keys are read with the Dictionary indexer,
        // which throws when a key is missing.
        vip = message.ContainsKey("vip") ? System.Convert.ToInt32(message["vip"]) : 0;
		

        string channelString = string.Empty;
        // Always returns the same colour, whatever the channel or sender.
        string msgchatcolor = GetMsgColour(channel, uid);
		// Messages from the local user get the fixed self label instead of their nickname.
		nickname = GetMsgNickName(uid, nickname);
		
        if (channel == 0) {
            channelString = CHAT_CHANNEL_WORLD;
			// A positive vip adds a VIP tag carrying the level into the rich text; vip 0 uses the
			// plain format.
			if(vip > 0)
				instance.AddMsg(channelString, string.Format("[{0}]{1}[-] #<VIP;{2}># [{0}]：[-][51A3FF]{3}[-]", msgchatcolor, nickname, vip.ToString(), words), time);
			else
	            instance.AddMsg(channelString, string.Format("[{0}]{1}[-] [{0}]：[-][51A3FF]{2}[-]", msgchatcolor, nickname, words), time);
			
			// chatList的存储同样只能是：玩家名的颜色+空格+玩家名+：+内容
			maininfochat = string.Format("[{0}]{1}:[-]{2}", msgchatcolor, nickname, RichTextItem.GetRealContent(words));
			// ShowChat returning false queues the line for ShowMessage.
			if (!MainInfo.ShowChat(maininfochat))
				Chat.chatList.Add(maininfochat);
        } else if (channel == 1) {
            channelString = CHAT_CHANNEL_TROOPGROUP;
			
			instance.AddMsg(channelString, string.Format("[{0}]{1} ：[-][51A3FF]{2}[-]", msgchatcolor, nickname, words), time);
			
			maininfochat = string.Format("[{0}]{1}：[-][51A3FF]{2}[-]", msgchatcolor, nickname, RichTextItem.GetRealContent(words));
			if (!MainInfo.ShowChat(maininfochat))
				Chat.chatList.Add(maininfochat);
        } else if (channel == 2) {
            channelString = CHAT_CHANNEL_LABA;
			if(vip > 0)
				instance.AddMsg(channelString, string.Format("[{0}]{1}[-] #<VIP;{2}># [{0}]：[-][51A3FF]{3}[-]", msgchatcolor, nickname, vip.ToString(), words), time);
			else
	            instance.AddMsg(channelString, string.Format("[{0}]{1}[-] [{0}]：[-][51A3FF]{2}[-]", msgchatcolor, nickname, words), time);
			   
            maininfochat = string.Format("[{0}]{1}：[-][51A3FF]{2}[-]", msgchatcolor, nickname, RichTextItem.GetRealContent(words));
			if (!MainInfo.ShowChat(maininfochat))
				Chat.chatList.Add(maininfochat);

            MainInfoLaba.laba labamsg;
            // The ticker uses the nickname straight from the message, so the local user's own laba
            // shows their real name, not the self label.
            labamsg.str = (string)message["nickname"] + "：" + words;
            labamsg.inte = inte;
            labamsg.prio = prio;
            if (!MainInfo.ShowLaba(labamsg))
                Chat.labaList.Add(labamsg);
      
        } else if (channel == 3) {      // 提示
            channelString = CHAT_CHANNEL_HINT;
			
            // Hint lines use a fixed colour instead of msgchatcolor.
            instance.AddMsg(channelString, string.Format("[FFD200]【{0}】 ：[-][51A3FF]{1}[-]", nickname, words), time);
			
			maininfochat = string.Format("[{0}]【{1}】：[-][51A3FF]{2}[-]", msgchatcolor, nickname, RichTextItem.GetRealContent(words));
			if (!MainInfo.ShowChat(maininfochat))
				Chat.chatList.Add(maininfochat);
        }
    }
	
	
	/// <summary>
	/// 解析ChatManager中返回的快捷聊天信息
	/// </summary>
	/// <param name="json">
	/// A <see cref="System.Object"/>
	/// List=[频道类型, ChatShortCut]
	/// </param>
	public static void OnReceiveChatShortCut(System.Object json) {
		// Payload is [channel, {uid, nickname, type, time, data}]; an unexpected channel leaves
		// channelString empty, so AddMsg drops the line while MainInfo still receives it.
		if (!instance)
            Instance();
		
		System.Collections.Generic.List<object> args = (System.Collections.Generic.List<object>)json;
		string channelString = string.Empty;
		int channel = System.Convert.ToInt32(args[0]);
		
		switch(channel) {
        case 0:
            channelString = CHAT_CHANNEL_WORLD;
            break;
        case 1:
            channelString = CHAT_CHANNEL_TROOPGROUP;
            break;
        case 2:
            channelString = CHAT_CHANNEL_LABA;
            break;
        case 3:      // 提示
            channelString = CHAT_CHANNEL_HINT;
			break;
		}
		
		
		System.Collections.Generic.Dictionary<string, object> chatContents = (Dictionary<string, object>)args[1];
		string chatUid = (string)chatContents["uid"];
		string chatNickname = (string)chatContents["nickname"];
		chatNickname = Chat.GetMsgNickName(chatUid, chatNickname);
		// A type outside the enum matches no case and nothing is shown.
		ChatFlag flag = (ChatFlag)System.Convert.ToInt32(chatContents["type"]);
		string time = (string)chatContents["time"];
		System.Collections.Generic.List<object> msgList = (System.Collections.Generic.List<object>)chatContents["data"];
		
		string tempchatmsg = string.Empty;
		string msgchatcolor = GetMsgColour(channel, chatUid);
		switch(flag) {
		case ChatFlag.ALLIANCE_INVITE:
			// Alliance data is [league id, league name]; the id goes into the button tag after
			// '|', which OnMutualMsgBtnClicked splits out.
			string leagueid =  msgList[0] as string;
			string leaguename = msgList[1] as string;		
			instance.AddMsg(channelString, string.Format("[{0}]{1} ：[-][51A3FF]联盟[-][00F6FF]【{2}】[-][51A3FF]正在星际中招收成员,欢迎大家![-]#<RichtextBtnFour;加入联盟|{3}>#", msgchatcolor, chatNickname, leaguename, leagueid), time);
			
			tempchatmsg = string.Format("[{0}]{1}：[-][51A3FF]联盟[-][00F6FF]【{2}】[-][51A3FF]正在星际中招收成员,欢迎大家![-]", msgchatcolor, chatNickname, leaguename);
            if(!MainInfo.ShowChat(tempchatmsg)) 
				chatList.Add(tempchatmsg);

			MainInfoLaba.laba labamsg1;
			labamsg1.str = string.Format("{0}：联盟【{1}】正在星际中招收成员,欢迎大家!",(string)chatContents["nickname"],leaguename);
			// Alliance recruiting tickers always use inte 5 and prio 1, not values from the
			// payload.
			labamsg1.inte = 5;
			labamsg1.prio = 1;
			if(!MainInfo.ShowLaba(labamsg1))
				labaList.Add(labamsg1);
			
			break;
		case ChatFlag.VISIT_INVITE:
			// Visit data is [uid], placed after '|' in the "访问" button tag.
			string visituid =  msgList[0] as string;
			instance.AddMsg(channelString, string.Format("[{0}]{1} ：[-][51A3FF]邀请大家来参观在下的主基地,欢迎![-]#<RichtextBtnTwo;访问|{2}>#", msgchatcolor, chatNickname, visituid), time);
			
			tempchatmsg = string.Format("[{0}]{1}：[-][51A3FF]邀请大家来参观在下的主基地,欢迎![-]", msgchatcolor, chatNickname);
            if(!MainInfo.ShowChat(tempchatmsg)) 
				chatList.Add(tempchatmsg);
			break;
		case ChatFlag.FIGHTING_INVITE:
			visituid =  msgList[0] as string;
			// The same random index feeds both the panel line and the main-screen line, so they
			// show the same taunt.
			int index = UnityEngine.Random.Range(0,attackstr.Length);
			instance.AddMsg(channelString, string.Format("[{0}]{1} ：[-][51A3FF]{2}[-]#<RichtextBtnTwo;挑战|{3}>#", msgchatcolor, chatNickname, attackstr[index], visituid), time);

			tempchatmsg = string.Format("[{0}]{1}：[-][51A3FF]{2}[-]", msgchatcolor, chatNickname, attackstr[index]);
			if(!MainInfo.ShowChat(tempchatmsg)) 
				chatList.Add(tempchatmsg);

			break;
		case ChatFlag.FIGHTING_REPLAY:
			string battleid = msgList[0] as string;			
			string battlecontent = msgList[1] as string;
			// Replay data is [battle id, text]; the line uses a fixed system label instead of the
			// sender nickname.
			instance.AddMsg(channelString, string.Format("[FFD200]【系统】[-] ：{0}#<RichtextBtnFour;观看录像|{1}>#", battlecontent, battleid), time);

			tempchatmsg = string.Format("[FFD200]【系统】[-]：[{0}]{1}[-]", msgchatcolor, battlecontent);
			if(!MainInfo.ShowChat(tempchatmsg)) 
				chatList.Add(tempchatmsg);
			break;
        case ChatFlag.FIGHT_SHARE_VIDEO:
			string timestr = msgList[0] as string;			
			string sharecontent = msgList[1] as string;
			// msgList[0] becomes the button parameter that OnMutualMsgBtnClicked passes to
			// ReplayManager.StartReplay.
			instance.AddMsg(channelString, string.Format("[{0}]{1}[-] ：{2}#<RichtextBtnFour;观看录像|{3}>#", msgchatcolor, chatNickname, sharecontent, timestr), time);

			tempchatmsg = string.Format("[{0}]{1}[-]：[{0}]{2}[-]", msgchatcolor, chatNickname, sharecontent);
			if(!MainInfo.ShowChat(tempchatmsg)) 
				chatList.Add(tempchatmsg);
            break;
		}
	}
	

    /// <summary>
    /// args is the ArrayList built in OnSubmitBtnClicked with the text at index 0; the send happens
    /// only when isSure is true.
    /// </summary>
    public static void OnSendLabaMsg(bool isSure, object args) {
		if(UserData.Instance.Gold < LABA_MSG_PRICE) {
			AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[]{"去充值", "取消"}, AlertDialog.Style.Welcome);
			return;
		}
		
        System.Collections.ArrayList argsArr = (System.Collections.ArrayList)args;
        if (isSure)
            instance.SendMsg(CHAT_CHANNEL_LABA, (string)argsArr[0]);
    }
	
	public static void OnShowTip(bool isSure, object args) {
	}

    /// <summary>
    /// Replays queued lines in arrival order and then clears both queues without checking what
    /// ShowChat or ShowLaba returns.
    /// </summary>
    public static void ShowMessage() {
        foreach (string temp in Chat.chatList) {
            MainInfo.ShowChat(temp);
        }
        Chat.chatList.Clear();
        foreach (MainInfoLaba.laba l in Chat.labaList) {
            MainInfo.ShowLaba(l);
        }
        Chat.labaList.Clear();
    }

    /// <summary>
    /// Acts only when a panel exists; curchannel and the troop tables are kept.
    /// </summary>
    public static void Clear() {
        if (instance) {
            UnityEngine.Object.Destroy(myui);
            myui = null;
            instance = null;
            Chat.chatList.Clear();
            Chat.labaList.Clear();
        }
    }
	
	/// <summary>
	/// 相互消息统一的按钮单击方法.
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	public static void OnMutualMsgBtnClicked(GameObject obj) {
		if (!obj) {
			return;
		}
		
		// The click parameter has the form "action|data", e.g. "挑战|12345"; a parameter without '|'
		// would make paramSplit[1] throw.
		string param = obj.GetComponent<RichTextParam>().GetClickParam();
		UtilLog.LogDebug(param);
		string[] paramSplit = param.Split('|');
		//这里的param和RichTextLabel标签中的[param1|param2]中的param1相对应
		//例如:[挑战|1]语句中，param=”挑战“
		string signCode = paramSplit[0];
		string gamedata = paramSplit[1];
		
		if (signCode.Equals("访问")) {
			string visituid = gamedata;
			UtilLog.LogDebug("InviteVisit uid:" + visituid);
			VisitCtrl.ServerVisitHome(visituid);
		}else if(signCode.Equals("挑战")) {
			string fightid = gamedata;
			// Challenging one's own uid is refused before any server call.
			if(fightid.Equals(ClientStore.GetUserId()))
			{
				TinyTip.Instance().SetTip("不能挑战自己!");
				return;
			}
			FightCtrl.ChallengeInviteFight(fightid);				
		}else if(signCode.Equals("观看录像")) {
			string battleid = gamedata;			
			ReplayManager.StartReplay(battleid);
		}else if(signCode.Equals("加入联盟")) {
			// The league id is sent as an int to call 2012.
			int leagueid = System.Convert.ToInt32(gamedata);			
			int callid = 2012;			
			List<object> data = new List<object>() { leagueid };     
            TcpRpc.Call(callid,data);	
		}
	}
	
	/// <summary>
    /// 发出联盟邀请邀请.
    /// </summary>
    public static void OnAllianceClicked(UIEventSender evtSender) {
		if(UserData.Instance.LeagueId == -1) {
        	TinyTip.Instance().SetTip("[FF0000]指挥官还未加入联盟![-]");
            return;
		}
		
		// 检查操作间隔
		if(TimeManager.GetServerTime() - lastAllianceRequestTime < allianceRequestThreshold) {
			TinyTip.Instance().SetTip("[FF0000]【联盟邀请】功能需要间隔30秒才能使用，请一会再试！[-]");
			return;
		}
		
		// The cost shown here is the literal "10", while OnAllianceConfirm checks LABA_MSG_PRICE.
		string coin = UtilString.FormatGreen("10");
		string tip = string.Format("发送联盟邀请，需要{0}军费进行通信，请问是否执行！", coin);

        AlertDialog.ShowDialog(OnAllianceConfirm, null, "提示", tip, new string[]{"确定", "取消"}, AlertDialog.Style.Pay);
    }

    /// 发出联盟邀请动作.
    private static void OnAllianceConfirm(bool isSure, object args) {
		if(!isSure) {
			return;
		}
		
		if(UserData.Instance.Gold < LABA_MSG_PRICE) {
			AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[]{"去充值", "取消"}, AlertDialog.Style.Welcome);
			return;
		}
		
        // 直接发给服务器
		int id = 2035;
		// Call 2035 with [0]; the timestamp is set only after the call, so a cancelled or
		// underfunded attempt does not start the cooldown.
		List<object> data = new List<object>() { 0 };
		TcpRpc.Call(id, data);
		
		lastAllianceRequestTime = TimeManager.GetServerTime();
    }

    public static void OnVisitClicked(UIEventSender evtSender) {
        UtilLog.LogDebug("参观申请");
        // Call 1060 takes an empty string as its payload.
        TcpRpc.Call(1060, string.Empty);
    }
	/// <summary>
    /// 发出战斗申请.
    /// </summary>
    public static void OnFightClicked(UIEventSender evtSender) {
        UtilLog.LogDebug("约战");
		
        // FightCtrl.InviteFightCb handles the answer; this method sends nothing itself.
        AlertDialog.ShowDialog(FightCtrl.InviteFightCb, null, 
			"发起约战", 
			string.Format("发起约战，需要{0}军费进行宣传广播，请问是否执行！约战战斗，不会有资源损失！", 10), 
			new string[]{"确定", "取消"}, AlertDialog.Style.Welcome);
    }
	
	/// <summary>
	/// Compares against ClientStore.GetUserId, so it works only once the local user id is known.
	/// </summary>
	private static string GetMsgNickName(string uid, string NickName) {
		if(ClientStore.GetUserId().Equals(uid)) {
			return "【您】";
		}
		
		return NickName;
	}
	
	private static string GetMsgColour(int channel, string uid) {
		return "FFD200";
	}
	
}
