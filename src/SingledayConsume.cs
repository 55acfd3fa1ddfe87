/*
 * Runs a daily spending activity panel with nine face-down cards. Open finds or creates the panel,
 * registers clicks for the close button and each card, fills the labels from the activity data,
 * and turns the cards face down. All state lives in static fields shared by every member, with
 * instance and myui set in Awake. A third card pick sends request 2111 with the server-given
 * choice list and starts the flip animation. ShowCardsEffect reveals the rewards and shows a
 * dialog, then ShowCountDown waits ten seconds and calls ResetCardsToUnknow so picking can start
 * again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SingledayConsume : MonoBehaviour {
    public const string NAME_SINGLE_DAY_CONSUME = "SingleDayConsume";
	public const string PREFAB_SINGLE_DAY_CONSUME = "UI/Panels/SingleDayConsume";

	public const string ATLAS_PATH = "Atlas/";
    public const int ID = 24;

    /// <summary>
    /// Panel root and live component, both set in Awake; Close sets instance to null, and methods
    /// that touch the panel return early while it is null.
    /// </summary>
    public static Transform myui = null;
    public static SingledayConsume instance = null;
    /// <summary>
    /// Card_0 to Card_8, rebuilt on each Open; selectedCard holds indexes into this list in click
    /// order.
    /// </summary>
    public static List<Transform> cards = new List<Transform>();
    public static List<int> selectedCard = new List<int>();

	/// <summary>
	/// Cleared while the flip runs so the close button does nothing while coroutines still touch
	/// the cards.
	/// </summary>
	private static bool canCloseUI = true;
    /// <summary>
    /// Set on the third pick and kept through the flip and the countdown; only ResetCardsToUnknow
    /// clears it.
    /// </summary>
    private static bool isCountingDown = false;
    private static int dailyGold = 0;
    private static int curLevel = 0;
    private static bool canPick = true;
    /// <summary>
    /// Filled by AnalyzeData: rewards has one reward id per card position, choice is sent back to
    /// the server unchanged, and levelNeedGold holds the spending thresholds.
    /// </summary>
    private static List<object> rewards = new List<object>();
    private static List<object> choice = new List<object>();
    private static List<object> levelNeedGold = new List<object>();

    void Awake()
    {
        SingledayConsume.instance = this;
        SingledayConsume.myui = transform;
    }

    public static void Open()
    {
        // Activity beans are keyed by the id as a string, here "24".
        if (!LoginActivity.activityBeans.ContainsKey("" + SingledayConsume.ID))
        {
            return;
        }

        if (myui == null)
        {
            myui = UIManager.GetOrCreateUI(UIManager.PATH_STRETCH_PANEL, NAME_SINGLE_DAY_CONSUME, PREFAB_SINGLE_DAY_CONSUME);
        }

        // If the prefab lacks the component, adding it runs Awake, either at once or when the
        // panel is activated below, which sets instance and myui.
        if (myui.GetComponent<SingledayConsume>() == null)
        {
            myui.gameObject.AddComponent<SingledayConsume>();
        }

        MainInfo.JustUnActive();

        Transform closeBtn = UtilUnity.FindChild(myui, "CloseBtn");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(closeBtn), new UIEventManager.UIEventCallback(OnClickClose));

        cards.Clear();
        Transform cardsRoot = UtilUnity.FindChild(myui, "Cards");
        // Exactly nine cards are looked up, and each click handler gets its card index as the
        // argument.
        for (int index = 0; index < 9; ++index)
        {
            Transform item = UtilUnity.FindChild(cardsRoot, "Card_" + index);
            cards.Add(item);
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(item), new UIEventManager.UIEventCallback(OnCardsClicked), index);
        }

        cardsRoot.GetComponent<UIGrid>().repositionNow = true;
        myui.gameObject.SetActive(true);

        // By this point Awake has set instance; without it AnalyzeBean and ResetCardsToUnknow
        // return without filling the panel.
        AnalyzeBean(LoginActivity.activityBeans["" + SingledayConsume.ID]);

        selectedCard.Clear();
        ResetCardsToUnknow();
    }
    
    public static void AnalyzeBean(LoginActivityBean bean)
    {
        if (instance == null)
		{
			return;
		}
        
        //活动事件
        Transform time = UtilUnity.FindChild(myui, "TimeTip");
        // start_time and end_time are Unix seconds added to the epoch converted to local time, so
        // the label shows the local month and day.
        DateTime startTime = (new DateTime(1970, 1, 1,0,0,0,0)).ToLocalTime().AddSeconds(bean.start_time);
        DateTime endTime = (new DateTime(1970, 1, 1,0,0,0,0)).ToLocalTime().AddSeconds(bean.end_time);

        time.GetComponent<UILabel>().text = string.Format("活动时间：{0}月{1}日~{2}月{3}日",
            startTime.Month,startTime.Day,endTime.Month,endTime.Day);

        AnalyzeData(bean.data);
    }

    /// <summary>
    /// The keys gold, curLevel, canPick, rewards, choices, levelGold and canPlayLevel must all be
    /// present, or indexing throws; a value of another type leaves the list field null.
    /// </summary>
    public static void AnalyzeData(Dictionary<string,object> data)
    {
        dailyGold = Convert.ToInt32(data["gold"]);
        curLevel = Convert.ToInt32(data["curLevel"]);
        canPick = Convert.ToInt32(data["canPick"]) > 0;
        rewards = data["rewards"] as List<object>;
        choice = data["choices"] as List<object>;
        levelNeedGold = data["levelGold"] as List<object>;

        int canPlayLevel = Convert.ToInt32(data["canPlayLevel"]);

        // The 30000 denominator is fixed text and does not come from levelNeedGold.
        myui.Find("TotalCount").GetComponent<UILabel>().text = string.Format("{0}/30000", dailyGold.ToString());

        int gap = 0;
        string strReward = "今天大奖已经全部已领取完毕";
        Transform consumeLevelList = myui.Find("ConsumeLevelList");
        
        if (canPlayLevel > 0)
        {
            strReward = string.Format("您有[FF0000]{0}[-]轮翻牌机会\n连续点击翻开3张牌获得大奖", canPlayLevel);
        }
        else
        {
            // Once gap turns positive it is no longer recomputed, so the message names the first
            // threshold not yet reached. Example: thresholds 1000, 5000, 10000 with dailyGold 3000
            // give gaps of -2000 then 2000, so the text asks for 2000 more. If every threshold is
            // already met, the all-claimed text stays.
            for (int index = 0; index < levelNeedGold.Count; ++index)
            {
                if (gap <= 0)
                {
                    gap = Convert.ToInt32(levelNeedGold[index]) - dailyGold;
                    if (gap > 0)
                    {
                        strReward = string.Format("今日24:00前再使用[FF0000]{0}[-]军费,可获得[FF0000]3[-]次翻牌机会", gap);
                    }
                }
            }
        }

        // Each threshold needs an Item_n child; Full shows once dailyGold has reached it, and
        // Empty shows otherwise.
        for (int index = 0; index < levelNeedGold.Count; ++index)
        {
            Transform item = UtilUnity.FindChild(consumeLevelList, "Item_" + index);
            UtilUnity.FindChild(item, "name").GetComponent<UILabel>().text = "" + Convert.ToInt32(levelNeedGold[index]);

            bool hasPassed = dailyGold >= Convert.ToInt32(levelNeedGold[index]);
            
            UtilUnity.FindChild(item, "Full").gameObject.SetActive(hasPassed);
            UtilUnity.FindChild(item, "Empty").gameObject.SetActive(!hasPassed);
        }

        Transform label = myui.Find("NeedMoney");
        label.GetComponent<UILabel>().text = strReward;

        consumeLevelList.GetComponent<UIGrid>().repositionNow = true;
    }
    
    /// <summary>
    /// Puts the shared back sprite on every card, hides each pick mark and name, empties the
    /// selection and clears the countdown lock, so picking can start again.
    /// </summary>
    public static void ResetCardsToUnknow()
    {
        if (instance == null)
		{
			return;
		}

        selectedCard.Clear();
        
        //设置图标
        GameObject atlasObj = AssetManager.GetAsset(ATLAS_PATH + "_BgAtlas01") as GameObject;
        UIAtlas atlas = atlasObj.GetComponent<UIAtlas>();

        for (int card_index = 0; card_index < cards.Count; ++card_index)
        {
            UISprite sprite = cards[card_index].GetComponent<UISprite>();
            sprite.atlas = atlas;
            sprite.spriteName = "card";

            UtilUnity.FindChild(cards[card_index],"Choosed").gameObject.SetActive(false);
            UtilUnity.FindChild(cards[card_index], "name").gameObject.SetActive(false);
        }

        isCountingDown = false;
    }

    public static void SetCardIcon(Transform item, int rewardId)
    {
        //设置图标
        object[] atlasPathList = LoginRewardData.GetValueByKey(rewardId, "iconAtlas") as object[];
        string atlasPath = ATLAS_PATH + atlasPathList[0] + ".prefab";
        
        object[] iconNameList = LoginRewardData.GetValueByKey(rewardId, "iconName") as object[];
        string iconName = iconNameList[0].ToString();
        
        GameObject atlasObj = AssetManager.GetAsset(atlasPath) as GameObject;
        UIAtlas atlas = atlasObj.GetComponent<UIAtlas>();
        
        UISprite sprite = item.GetComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = iconName;
    }

    /// <summary>
    /// Sets the icon as the two-argument overload does, then appends the reward's tips value to
    /// tip.
    /// </summary>
    public static void SetCardIcon(Transform item, int rewardId, ref string tip)
    {
        //设置图标
        SetCardIcon(item, rewardId);

        tip += LoginRewardData.GetValueByKey(rewardId, "tips");
    }

    public static void OnCardsClicked(object args)
    {
		// Clicks are ignored from the third pick until the countdown ends, so the flipped cards
		// cannot be picked over and the reward is asked for once.
		if (isCountingDown)
		{
			return;
		}

        // When picking is off, the dialog depends on dailyGold > curLevel; only the second
        // dialog's confirm leads to GoToCashShop.
        if (!canPick)
        {
            if (dailyGold > curLevel)
            {
                AlertDialog.ShowDialog(null, null, string.Empty, "今天大奖已经全部已领取完毕", new string[1] { "确定" }, AlertDialog.Style.Welcome);
            }
            else
            {
                AlertDialog.ShowDialog(new AlertDialog.Control(GoToCashShop), null, string.Empty, "您今日还未使用足够军费哦", new string[2] { "去充值", "取消" }, AlertDialog.Style.Welcome);
            }
        }
        else
        {
            // Clicking the same card again adds its index again, and that click counts toward the
            // three picks.
            if (selectedCard.Count < 3)
            {
                int index = Convert.ToInt32(args);
                UtilUnity.FindChild(cards[index], "Choosed").gameObject.SetActive(true);
                selectedCard.Add(index);
            }

            // The third pick locks out later clicks before the request is sent.
            if (selectedCard.Count >= 3)
            {
                isCountingDown = true;
                SendGetRewardSuccessed();
                return;
            }
        }
    }

    public static void Close()
    {
        instance = null;
        Destroy(myui.gameObject);
        MainInfo.JustActive();
    }

    public static void OnClickClose(object args)
    {
        if (!canCloseUI)
        {
            return;
        }

        Close();
    }
    
    private static void GoToCashShop(bool isSure, object args)
    {
        if (!isSure)
        {
            return;
        }

        Close();
        AudioManager.PlaySecondLevelBtnAudio();
        VipCtrl.Open();
    }

    public static void SendGetRewardSuccessed()
    {
		// The whole choice list is wrapped as the single argument of the call.
		List<object>  array = new List<object>()
		{
			choice
		};

        //领取奖励请求
        TcpRpc.Call(2111,array);
        
        // The flip starts at once with choice as the picked rewards, without waiting for the reply
        // that GetSuccessedReward handles.
        instance.StartCoroutine(instance.ShowCardsEffect(choice));
    }

    /// <summary>
    /// Handles the reply: argList[0] is a gain flag and argList[1] lists the awarded reward ids.
    /// When the flag is zero or less, the confirm button of the error dialog resets the cards
    /// through the two-argument overload.
    /// </summary>
    public static void GetSuccessedReward(object args)
    {
        if (instance == null)
            return;

        List<object> argList = args as List<object>;
        
        int gain = Convert.ToInt32(argList[0]);
        
        if (gain > 0)
        {
            List<object> realReward = argList[1] as List<object>;

            instance.StartCoroutine(instance.ShowCardsEffect(realReward));
        }
        else
        {
            AlertDialog.ShowDialog(new AlertDialog.Control(ResetCardsToUnknow), null, string.Empty, "领取奖励时发生未知错误", new string[1] { "确定" }, AlertDialog.Style.Welcome);
        }
    }
    
    /// <summary>
    /// Turns every card around Y in ten 9-degree steps (0 to 81), 0.04 s apart. It swaps the faces
    /// while the cards are edge-on, then runs ten more steps (90 to 171) and sets the angles back
    /// to zero, about 0.8 s in all.
    /// </summary>
    IEnumerator ShowCardsEffect(List<object> realReward)
    {
		canCloseUI = false;

        int keyCount = 20;
        int degree = 9;

        for (int index = 0; index < keyCount / 2; ++index)
        {
            for (int card_index = 0; card_index < cards.Count; ++card_index)
            {
                cards[card_index].eulerAngles = new Vector3(0,index * degree,0);
            }
            
            yield return new WaitForSeconds(0.04f);
        }

        // Every card first shows its own entry in rewards, so rewards needs at least as many
        // entries as there are cards; the picked cards are then overwritten below.
        for (int card_index = 0; card_index < cards.Count; ++card_index)
        {
            int rewardId = Convert.ToInt32(rewards[card_index]);
            SetCardIcon(cards[card_index], Convert.ToInt32(rewards[card_index]));
            
            string cardTip = LoginRewardData.GetValueByKey(rewardId, "tips").ToString();

			Transform name = UtilUnity.FindChild(cards[card_index], "name");
            name.gameObject.SetActive(true);
			name.GetComponent<UILabel>().text = cardTip;
        }

        string tip = string.Empty;
        // realReward[i] goes onto the card picked i-th, so realReward must not be longer than
        // selectedCard.
        for (int index = 0; index < realReward.Count; ++index)
        {
            int rewardId = Convert.ToInt32(realReward[index]);
            SetCardIcon(cards[selectedCard[index]], rewardId, ref tip);
            tip += "  ";//两个卡片之间分开点

            string cardTip = LoginRewardData.GetValueByKey(rewardId, "tips").ToString();

            Transform name = UtilUnity.FindChild(cards[selectedCard[index]], "name");
            name.gameObject.SetActive(true);
            name.GetComponent<UILabel>().text = cardTip;
        }

        for (int index = keyCount / 2; index < keyCount; ++index)
        {
            for (int card_index = 0; card_index < cards.Count; ++card_index)
            {
                cards[card_index].eulerAngles = new Vector3(0, index * degree, 0);
            }

            yield return new WaitForSeconds(0.04f);
        }

        for (int card_index = 0; card_index < cards.Count; ++card_index)
        {
            cards[card_index].eulerAngles = Vector3.zero;
        }

        // tip joins the tips text of each picked reward, with two spaces after each one.
        string str = "恭喜您获得[ffd200]" + tip;

        AlertDialog.ShowDialog(null, null, string.Empty, str, new string[1] { "确定" }, AlertDialog.Style.Welcome);
        
        //开始倒计时10秒
        Transform countItem = UtilUnity.FindChild(myui, "CountDown");

		// Closing is allowed again before the countdown starts, while isCountingDown still blocks
		// card clicks.
		canCloseUI = true;
        
        StartCoroutine(instance.ShowCountDown(countItem, str, 10));        
    }

    /// <summary>
    /// Shows the reward text and counts down once per second, then hides the item and resets the
    /// cards; with 10 the label reads 10 down to 1, and the reset follows about ten seconds later.
    /// </summary>
    IEnumerator ShowCountDown(Transform item, string tip, int duration = 10)
    {
        isCountingDown = true;

        int time = duration;
    
        UtilUnity.FindChild(item,"LastReward").GetComponent<UILabel>().text = tip;
        
        item.gameObject.SetActive(true);

        for (int index = 0; index < duration; ++index)
        {
            item.GetComponent<UILabel>().text = string.Format("[FF0000]{0}[-]秒后开启下一轮奖励", time.ToString());
            --time;
            yield return new WaitForSeconds(1);
        }

        item.gameObject.SetActive(false);
        
        ResetCardsToUnknow(); 
    }

    /// <summary>
    /// Matches the AlertDialog.Control signature so the error dialog can reset the cards.
    /// </summary>
    private static void ResetCardsToUnknow(bool isSure, object args)
    {
        ResetCardsToUnknow();
    }
}
