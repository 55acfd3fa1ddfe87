/*
 * Runs an arena screen as a static singleton that owns three UI objects: the main panel with its
 * `Arena` component, a guide panel and a separate top-ranking panel. `Instance()` builds the main
 * panel and sends RPC 1030. `InitUI` then fills the rank page from a server dictionary inside a
 * coroutine that spreads the work over several frames. It also enables the other tabs and sets the
 * reward badge. Four tab buttons switch sub-panels through `ActiveChannelBtn`, which tracks
 * `curchannel`. The reward, paihangbang and zhanbao panels are instantiated on first open and
 * afterwards only re-activated. Static handlers for server replies (buy result, reward claim,
 * ranking and report pages) write into whichever panels still exist. Separately, reward-claim
 * state is kept in `ClientStore` as a "userId#year#month#day" string, which `GetCanGetRewardCount`
 * and `UpdateLastGetRewardTime` read and write.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/////////////////////////////////////////////////////////
// class Arena

public class Arena : MonoBehaviour
{
    /// <summary>
    /// Prefab paths for `UIManager.InstantiateToParent`. The sub-panel prefabs are parented under
    /// the main "Arena" object with fixed names, and every later `myui.transform.Find` depends on
    /// those names (arena_myrank, arena_reward, arena_paihangbang, arena_zhanbao).
    /// </summary>
    private static string MAIN_UI_PATH = "UI/Panels/Arena2";
    private static string MAIN_UI_MYRANK_PATH = "UI/Panels/arena_myrank";
    private static string MAIN_UI_REWARD_PATH = "UI/Panels/arena_reward";
    private static string MAIN_UI_PAIHANGBANG_PATH = "UI/Panels/arena_paihangbang";
    private static string MAIN_UI_ZHANBAO_PATH = "UI/Panels/arena_zhanbao";
    private static string MAIN_UI_PATHGUIDE = "UI/Panels/ArenaGuide";
    private static string MAIN_UI_PATHFIRSTTEN = "UI/Panels/ArenaRanking";
    /// <summary>
    /// Destroys whichever of the three panels exist and nulls their static references. Because
    /// `instance` is nulled together with `myui`, the next `Instance()` call rebuilds the main
    /// panel and requests server data again. The guide and first-ten panels are cleared even when
    /// the main panel is absent.
    /// </summary>
    public static void Clear()
    {
        if (myui != null)
        {
            Destroy(myui);
            instance = null;
            myui = null;
        }
        if (myuiguide != null)
        {
            Destroy(myuiguide);
            myuiguide = null;
        }
        if (myuifirstten != null)
        {
            Destroy(myuifirstten);
            myuifirstten = null;
        }
    }

    /// <summary>
    /// Sends RPC 1030 with an empty argument list. The only caller here is `Instance()`, on first
    /// creation of the main panel.
    /// </summary>
    private static void ServerGetArenaMessage()
    {
        List<object> lstArg = new List<object>();
        TcpRpc.Call(1030, lstArg);
    }
    private int RankingmaxLength = 1;
    private int curReportIndex = 1;
    private int deadline;
    private int myRank;
    //把当前是哪个频道保存下 频道1，2，3，4
    private int curchannel = 1;
    /// <summary>
    /// Defense-save state. `defStatus` holds fightDataSaveStatus (0 shows the guide).
    /// `defResetTime` is the server timestamp when the save cooldown ends. `defTimeSchedule` is the
    /// `TimeManager` handle, with -1 meaning nothing is scheduled yet.
    /// </summary>
    private int defStatus = -1;
    public int defResetTime = -1;
    private int defTimeSchedule = -1;

    /// <summary>
    /// Sprite names that `SetChannelBtnIcon` swaps into a tab's Bg0. The F pair below is used only
    /// for the myfight tab; this pair is used for reward, paihangbang and zhanbao.
    /// </summary>
    private const string CHANNEL_BTN_ICON_ACTIVE = "tag_02";
    private const string CHANNEL_BTN_ICON_UNACTIVE = "tag_01";

    private const string CHANNEL_FBTN_ICON_ACTIVE = "tag_04";
    private const string CHANNEL_FBTN_ICON_UNACTIVE = "tag_03";

    /// <summary>
    /// Switches one tab between its active and inactive look: the Bg0 sprite name plus a lighter or
    /// darker cyan label colour. A null or destroyed transform is ignored. The Bg0 and Label
    /// children are assumed to exist.
    /// </summary>
    private static void SetChannelBtnIcon(Transform channelBtnTr, bool active, string activeicon, string unactiveicon)
    {
        if (!channelBtnTr)
        {
            return;
        }
        if (active)
        {
            channelBtnTr.Find("Bg0").GetComponent<UISprite>().spriteName = activeicon;
            channelBtnTr.Find("Label").GetComponent<UILabel>().color = new Color(0.592f, 0.984f, 1f);
        }
        else
        {
            channelBtnTr.Find("Bg0").GetComponent<UISprite>().spriteName = unactiveicon;
            channelBtnTr.Find("Label").GetComponent<UILabel>().color = new Color(0f, 0.9647f, 1f);
        }
    }

    /// <summary>
    /// Moves the tab highlight from `instance.curchannel` to `channel` and records the new channel.
    /// It returns false when there is no instance or the channel is already current, and every
    /// Open*Channel method stops on false. Because `curchannel` starts at 1, `OpenMyfightChannel`
    /// does nothing until another tab has been opened. A value outside 1–4 removes the old
    /// highlight, sets no new one and still returns true.
    /// </summary>
    private static bool ActiveChannelBtn(int channel)
    {
        if (instance == null)
        {
            return false;
        }
        if (instance.curchannel == channel)
        {
            return false;
        }

        switch (instance.curchannel)
        {
            case 1:
                SetChannelBtnIcon(myui.transform.Find("bg/Btn/myfight"), false, CHANNEL_FBTN_ICON_ACTIVE, CHANNEL_FBTN_ICON_UNACTIVE);
                break;
            case 2:
                SetChannelBtnIcon(myui.transform.Find("bg/Btn/reward"), false, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
                break;
            case 3:
                SetChannelBtnIcon(myui.transform.Find("bg/Btn/paihangbang"), false, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
                break;
            case 4:
                SetChannelBtnIcon(myui.transform.Find("bg/Btn/zhanbao"), false, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
                break;
            default:
                break;
        }

        switch (channel)
        {
            case 1:
                SetChannelBtnIcon(myui.transform.Find("bg/Btn/myfight"), true, CHANNEL_FBTN_ICON_ACTIVE, CHANNEL_FBTN_ICON_UNACTIVE);
                break;
            case 2:
                SetChannelBtnIcon(myui.transform.Find("bg/Btn/reward"), true, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
                break;
            case 3:
                SetChannelBtnIcon(myui.transform.Find("bg/Btn/paihangbang"), true, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
                break;
            case 4:
                SetChannelBtnIcon(myui.transform.Find("bg/Btn/zhanbao"), true, CHANNEL_BTN_ICON_ACTIVE, CHANNEL_BTN_ICON_UNACTIVE);
                break;
            default:
                break;
        }
        instance.curchannel = channel;
        return true;
    }

    /// <summary>
    /// Deactivates each of the four sub-panels that currently exists. Panels not yet instantiated
    /// are skipped, so this can run before any lazy creation.
    /// </summary>
    private static void HideAllContent()
    {
        if (myui.transform.Find("arena_myrank"))
        {
            myui.transform.Find("arena_myrank").gameObject.SetActive(false);
        }
        if (myui.transform.Find("arena_reward"))
        {
            myui.transform.Find("arena_reward").gameObject.SetActive(false);
        }
        if (myui.transform.Find("arena_paihangbang"))
        {
            myui.transform.Find("arena_paihangbang").gameObject.SetActive(false);
        }
        if (myui.transform.Find("arena_zhanbao"))
        {
            myui.transform.Find("arena_zhanbao").gameObject.SetActive(false);
        }
    }

    //打开 我的战报
    public static void OpenMyfightChannel()
    {
        // `myui` is a Unity object, so this implicit bool test is also false for a panel that was
        // destroyed but not nulled.
        if (!myui)
        {
            return;
        }

        if (!ActiveChannelBtn(1))
        {
            return;
        }

        // arena_myrank is created by `DoInit`, not here, so before that coroutine runs this call
        // only hides the other panels.
        HideAllContent();
        if (myui.transform.Find("arena_myrank"))
        {
            myui.transform.Find("arena_myrank").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reward data taken from the last `InitUI` payload. An empty dictionary means no reward.
    /// Otherwise `OpenRewardChannel` and `DoInit` read "status", "reward", "deadline" and
    /// "settleRank" from it.
    /// </summary>
    private Dictionary<string, object> rewarddict;
    //打开 领奖界面
    public static void OpenRewardChannel()
    {
        if (!myui)
        {
            return;
        }

        if (!ActiveChannelBtn(2))
        {
            return;
        }
        
        HideAllContent();
        // Once arena_reward exists, reopening only re-activates it. The amounts and button state
        // are written only on the first creation below.
        if (myui.transform.Find("arena_reward"))
        {
            myui.transform.Find("arena_reward").gameObject.SetActive(true);
        }
        else
        {
            Transform tr = UIManager.InstantiateToParent(MAIN_UI_REWARD_PATH, "/UIRoot/Camera/Stretch/StretchPanel/Arena", "arena_reward");
            // With no reward data, the tip is shown instead of the content. Today's server date is
            // also stored, so `GetCanGetRewardCount` reports nothing to claim for the rest of the
            // day.
            if (instance.rewarddict.Count == 0)
            {
                tr.Find("content").gameObject.SetActive(false);
                tr.Find("tip").gameObject.SetActive(true);

                UpdateLastGetRewardTime();
            }
            else
            {
                tr.Find("tip").gameObject.SetActive(false);
                tr.Find("content").gameObject.SetActive(true);

                // Status 2 is handled like empty data: tip shown, date stored. Status 1 fills the
                // amounts but greys the claim button. Any other value fills the amounts and leaves
                // the button clickable.
                int status = System.Convert.ToInt32(instance.rewarddict["status"]);

                if (status != 2)
                {
                    // "reward" is a nested dictionary whose cash, mine, gold and dark values go to
                    // the jing, gas, gold and dark labels. settleRank goes to myrank.
                    Dictionary<string, object> rr = (Dictionary<string, object>)instance.rewarddict["reward"];
                    int cash = System.Convert.ToInt32(rr["cash"]);
                    int mine = System.Convert.ToInt32(rr["mine"]);
                    int gold = System.Convert.ToInt32(rr["gold"]);
                    int dark = System.Convert.ToInt32(rr["dark"]);

                    instance.deadline = System.Convert.ToInt32(instance.rewarddict["deadline"]);
                    int rank = System.Convert.ToInt32(instance.rewarddict["settleRank"]);

                    tr.transform.Find("content/myrank").gameObject.GetComponent<UILabel>().text = rank.ToString();
                    tr.transform.Find("content/jing").gameObject.GetComponent<UILabel>().text = cash.ToString();
                    tr.transform.Find("content/gas").gameObject.GetComponent<UILabel>().text = mine.ToString();
                    tr.transform.Find("content/dark").gameObject.GetComponent<UILabel>().text = dark.ToString();
                    tr.transform.Find("content/gold").gameObject.GetComponent<UILabel>().text = gold.ToString();

                    if (status == 1)
                    {
                        // Same greyed-button treatment as `SetHasGetReward`: fixed label text,
                        // collider disabled so it cannot be clicked, and sprite "button_04".
                        tr.transform.Find("content/getreward").transform.Find("label").gameObject.GetComponent<UILabel>().text = "已领取";
                        tr.transform.Find("content/getreward").transform.GetComponent<BoxCollider>().enabled = false;
                        tr.transform.Find("content/getreward/sprite").gameObject.GetComponent<UISprite>().spriteName = "button_04";

                        UpdateLastGetRewardTime();
                    }
                }
                else
                {
                    tr.Find("content").gameObject.SetActive(false);
                    tr.Find("tip").gameObject.SetActive(true);

                    UpdateLastGetRewardTime();
                }
            }
        }
    }
    
    //打开 排行榜
    public static void OpenPaihangbangChannel(int totalAttackWon, int totalDefenseWon)
    {
        if (!myui)
        {
            return;
        }

        if (!ActiveChannelBtn(3))
        {
            return;
        }
        
        HideAllContent();
        if (myui.transform.Find("arena_paihangbang"))
        {
            myui.transform.Find("arena_paihangbang").gameObject.SetActive(true);
        }
        else
        {
            // The header copies rank and streak text straight from the arena_myrank labels that
            // `DoInit` filled, so it depends on that panel existing. The win totals come from the
            // caller. The rows are filled by `ShowPaihangbang`. All of this happens only on first
            // creation.
            Transform tr = UIManager.InstantiateToParent(MAIN_UI_PAIHANGBANG_PATH, "/UIRoot/Camera/Stretch/StretchPanel/Arena", "arena_paihangbang");

            myui.transform.Find("arena_paihangbang/paiming").gameObject.GetComponent<UILabel>().text = myui.transform.Find("arena_myrank/userdata/rank").gameObject.GetComponent<UILabel>().text;
            myui.transform.Find("arena_paihangbang/mynickname").gameObject.GetComponent<UILabel>().text = UserData.Instance.Nickname;
            myui.transform.Find("arena_paihangbang/liansheng").gameObject.GetComponent<UILabel>().text = myui.transform.Find("arena_myrank/userdata/liansha").gameObject.GetComponent<UILabel>().text;
            myui.transform.Find("arena_paihangbang/attwin").gameObject.GetComponent<UILabel>().text = totalAttackWon.ToString();
            myui.transform.Find("arena_paihangbang/defwin").gameObject.GetComponent<UILabel>().text = totalDefenseWon.ToString();
        }
    }
    
    //打开 战报
    public static void OpenZhanbaoChannel(int totalAttackWon, int totalDefenseWon, int totalAttackLose, int totalDefenseLose)
    {
        if (!myui)
        {
            return;
        }

        if (!ActiveChannelBtn(4))
        {
            return;
        }
        
        HideAllContent();
        if (myui.transform.Find("arena_zhanbao"))
        {
            myui.transform.Find("arena_zhanbao").gameObject.SetActive(true);
        }
        else
        {
            // The four win and loss totals are written only when the panel is first created. Later
            // opens show the values from that first time.
            Transform tr = UIManager.InstantiateToParent(MAIN_UI_ZHANBAO_PATH, "/UIRoot/Camera/Stretch/StretchPanel/Arena", "arena_zhanbao");

            myui.transform.Find("arena_zhanbao/attwin").gameObject.GetComponent<UILabel>().text = totalAttackWon.ToString();
            myui.transform.Find("arena_zhanbao/defwin").gameObject.GetComponent<UILabel>().text = totalDefenseWon.ToString();
            myui.transform.Find("arena_zhanbao/attlost").gameObject.GetComponent<UILabel>().text = totalAttackLose.ToString();
            myui.transform.Find("arena_zhanbao/deflost").gameObject.GetComponent<UILabel>().text = totalDefenseLose.ToString();
        }
    }

    //显示奖励框
    public static void ShowReward(int top)
    {
        if (!myui)
        {
            return;
        }
        // The popup lives inside arena_reward, so `OpenRewardChannel` must have created that panel
        // first.
        myui.transform.Find("arena_reward/reward").gameObject.SetActive(true);

        

        //获取竞技场等级
        List<BuildingBase> bbList = CityBuildingCtrl.Instance.TypedBuildings["b1001"];
        // The level of the first "b1001" building is used as a lookup key. The list is indexed at
        // 0 without a check, so at least one such building is expected.
        int level = bbList[0].Level;

        // The first four entries returned by `ArenaInfo.GetInfo(top, level)` become "x<n>" counts
        // on item0–item3. For example, a returned 50 shows as "x50".
        object[] toshow = ArenaInfo.GetInfo(top, level);

        myui.transform.Find("arena_reward/reward/content/item0/num").GetComponent<UILabel>().text = "x" + Convert.ToInt32(toshow[0]).ToString();
        myui.transform.Find("arena_reward/reward/content/item1/num").GetComponent<UILabel>().text = "x" + Convert.ToInt32(toshow[1]).ToString();
        myui.transform.Find("arena_reward/reward/content/item2/num").GetComponent<UILabel>().text = "x" + Convert.ToInt32(toshow[2]).ToString();
        myui.transform.Find("arena_reward/reward/content/item3/num").GetComponent<UILabel>().text = "x" + Convert.ToInt32(toshow[3]).ToString();
    }

    public static void HideReward()
    {
        if (!myui)
        {
            return;
        }
        myui.transform.Find("arena_reward/reward").gameObject.SetActive(false);
    }

    /// <summary>
    /// `GetInstance()` does not create anything, so `Instance()` must already have run. The
    /// coroutine is hosted on the `Arena` component attached to `myui`.
    /// </summary>
    public static void InitUI(Dictionary<string, object> dict)
    {
        GetInstance().StartCoroutine(GetInstance().DoInit(dict));
    }

    /// <summary>
    /// Fills arena_myrank from the server dictionary, yielding one frame between groups of work.
    /// The panel is instantiated hidden and shown only near the end, when the loading object is
    /// turned off and the other three tab buttons' colliders are enabled. Keys read here are
    /// nowRank, fightRank, reward, wonCnt, buyCnt, myRank and leftFightCnt, plus
    /// fightDataSaveStatus and fightDataSaveTime through `RefreshSaveDef`.
    /// </summary>
    private IEnumerator DoInit(Dictionary<string, object> dict)
    {

        UIManager.InstantiateToParent(MAIN_UI_MYRANK_PATH, "/UIRoot/Camera/Stretch/StretchPanel/Arena", "arena_myrank");
        // Hidden immediately so the partly filled panel is never visible while the coroutine runs.
        myui.transform.Find("arena_myrank").gameObject.SetActive(false);

        // In a Unity coroutine, yielding a plain value such as 1 resumes on the next frame.
        yield return 1;

        myui.transform.Find("arena_myrank/userdata/nickname").gameObject.GetComponent<UILabel>().text = UserData.Instance.Nickname;
        
        //处理前三
        List<object> nowRank = (List<object>)dict["nowRank"];
        // Each nowRank entry is a list whose index 3 is the display name. Second and third place
        // are hidden when the list is shorter. First place is read without a count check, so
        // nowRank is expected to hold at least one entry.
        if (nowRank.Count >= 2)
        {
            List<object> second = (List<object>)nowRank[1];
            myui.transform.Find("arena_myrank/firstthree/second/name").GetComponent<UILabel>().text = second[3].ToString();
            myui.transform.Find("arena_myrank/firstthree/second").gameObject.SetActive(true);
        }
        else
        {
            myui.transform.Find("arena_myrank/firstthree/second").gameObject.SetActive(false);
        }
        if (nowRank.Count >= 3)
        {
            List<object> third = (List<object>)nowRank[2];
            myui.transform.Find("arena_myrank/firstthree/third/name").GetComponent<UILabel>().text = third[3].ToString();
            myui.transform.Find("arena_myrank/firstthree/third").gameObject.SetActive(true);
        }
        else
        {
            myui.transform.Find("arena_myrank/firstthree/third").gameObject.SetActive(false);
        }
        yield return 1;

        List<object> first = (List<object>)nowRank[0];
        myui.transform.Find("arena_myrank/firstthree/first/name").GetComponent<UILabel>().text = first[3].ToString();
        myui.transform.Find("arena_myrank/firstthree/first").gameObject.SetActive(true);

        List<object> fightRank = (List<object>)dict["fightRank"];
        rewarddict = (Dictionary<string, object>)dict["reward"];
        
        yield return 1;

        // `OpenPaihangbangChannel` later copies this liansha text into its own header.
        myui.transform.Find("arena_myrank/userdata/liansha").gameObject.GetComponent<UILabel>().text = System.Convert.ToInt32(dict["wonCnt"]).ToString();

        // Keeps the server's purchase count in `ArenaCtrl`. `ClientBuyArenaResult` updates the
        // same field.
        ArenaCtrl.hasbuytime = System.Convert.ToInt32(dict["buyCnt"]);

        yield return 1;

        // A local that shadows the field of the same name; the field keeps its initial value.
        int myRank = System.Convert.ToInt32(dict["myRank"]);

        //玩家信息界面
        myui.transform.Find("arena_myrank/userdata/rank").gameObject.GetComponent<UILabel>().text = System.Convert.ToInt32(dict["myRank"]).ToString();
        // `fight_callback` parses this lefttime text back as the remaining fight count, so it must
        // stay a plain integer. `ClientBuyArenaResult` overwrites it.
        myui.transform.Find("arena_myrank/userdata/lefttime").gameObject.GetComponent<UILabel>().text = System.Convert.ToInt32(dict["leftFightCnt"]).ToString();

        //保存布属相关
        RefreshSaveDef(dict);

        //玩家战报界面 {rid, attackerId, attackerName, attackerRank, defenderId, defenderName, defenderRank, result, startTime}
        myui.transform.Find("arena_myrank/table2/ScrollViewCamera").GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
        // The table's "left" container holds slots item0–item9, which `AddItem2` fills.
        GameObject arena_table2 = myui.transform.Find("arena_myrank/table2").gameObject;

        int len = fightRank.Count;
        // Always runs ten passes, one per frame. `AddItem2` returns early for indices at or past
        // fightRank.Count, so the loop never reads beyond the list.
        for (int i = 0; i < 10; ++i)
        {
            AddItem2(fightRank, i, myRank);
            yield return 1;
        }

        if (len >= 4)//可以滑动
        {
            //先把初始位置摆回去
            Vector3 pos = arena_table2.transform.Find("left").localPosition;
            // With four or more entries the container sits at y = -(60*18+105) = -1185 and item3's
            // search button is shown, matching the centre index 3 used in `AddItem2`.
            pos.y = -(60 * 18 + 105);
            arena_table2.transform.Find("left").localPosition = pos;

            arena_table2.transform.Find("left/item3/search").gameObject.SetActive(true);
        }
        else if (len > 0)//输出的条数小于最大值
        {
            //先把初始位置摆回去
            Vector3 pos = arena_table2.transform.Find("left").localPosition;
            // With fewer entries the container moves up 60 per entry beyond the first. For
            // example, len 2 gives -1185+60 = -1125, and the search button of the last filled slot
            // (item1) is shown.
            pos.y = -(60 * 18 + 105) + 60 * (len - 1);
            arena_table2.transform.Find("left").localPosition = pos;

            arena_table2.transform.Find("left/item" + (len - 1).ToString() + "/search").gameObject.SetActive(true);
        }

        while (len < 10)
        {
            // Hides the unused slots from len to 9. With 10 or more entries nothing is hidden
            // here, and entries after the tenth are never displayed.
            arena_table2.transform.Find("left/item" + len.ToString()).gameObject.SetActive(false);
            ++len;
        }

        yield return 1;

        myui.transform.Find("arena_myrank").gameObject.SetActive(true);
        myui.transform.Find("loading").gameObject.SetActive(false);

        // The other tabs become clickable only here, after `rewarddict` and the rank labels they
        // read have been set.
        myui.transform.Find("bg/Btn/reward").gameObject.GetComponent<BoxCollider>().enabled = true;
        myui.transform.Find("bg/Btn/paihangbang").gameObject.GetComponent<BoxCollider>().enabled = true;
        myui.transform.Find("bg/Btn/zhanbao").gameObject.GetComponent<BoxCollider>().enabled = true;

        // After one more frame the reward badge is decided. It is shown only when `rewarddict` is
        // non-empty and status is neither 1 nor 2. For example, status 0 leaves it visible, while
        // status 1 turns it on and then straight off.
        yield return 1;

        //红点显示控制
        if (rewarddict.Count == 0)
        {
            myui.transform.Find("bg/Btn/reward/NewCount").gameObject.SetActive(false);
        }
        else
        {
            int status = System.Convert.ToInt32(rewarddict["status"]);

            if (status != 2)
            {
                myui.transform.Find("bg/Btn/reward/NewCount").gameObject.SetActive(true);
                if (status == 1)
                {
                    myui.transform.Find("bg/Btn/reward/NewCount").gameObject.SetActive(false);
                }
            }
            else
            {
                myui.transform.Find("bg/Btn/reward/NewCount").gameObject.SetActive(false);
            }
        }

        // Set as the final step, so it is assigned only when the whole coroutine has completed.
        Main.onRunAfterInit = ArenaCtrl.OpenWithoutCheck;
    }

    public static void ShowBuyTime(bool show)
    {
        if (!myui)
        {
            return;
        }
        // Toggles the buyarenatime box inside arena_myrank. It does nothing when the main panel is
        // gone.
        myui.transform.Find("arena_myrank/buyarenatime").gameObject.SetActive(show);
    }

    public static void SetBuyTime(int buytime, int cost)
    {
        if (!myui)
        {
            return;
        }
        // Writes `cost` to the jf label and `buytime` to the number label of the same box.
        myui.transform.Find("arena_myrank/buyarenatime/jf").gameObject.GetComponent<UILabel>().text = cost.ToString();
        myui.transform.Find("arena_myrank/buyarenatime/number/label").gameObject.GetComponent<UILabel>().text = buytime.ToString();
    }

    /// <summary>
    /// Returns true only when the paihangbang panel exists and is active. Before returning true it
    /// shows Loading and hides the qianye and houye buttons and every content row. A false result
    /// means nothing was changed.
    /// </summary>
    public static bool ShowPaihangbangLoading()
    {
        //加判断 主要是玩家退出竞技场的时候 和服务器返回刷新的时候做判断
        if (!myui)
        {
            return false;
        }
        if (!myui.transform.Find("arena_paihangbang"))
        {
            return false;
        }
        if (!myui.transform.Find("arena_paihangbang").gameObject.activeSelf)
        {
            return false;
        }
        myui.transform.Find("arena_paihangbang/Loading").gameObject.SetActive(true);
        myui.transform.Find("arena_paihangbang/qianye").gameObject.SetActive(false);
        myui.transform.Find("arena_paihangbang/houye").gameObject.SetActive(false);


        int len = myui.transform.Find("arena_paihangbang/content").transform.childCount;
        for (int i = 0; i < len; ++i)
        {
            myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).gameObject.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// Uses the same guards as `ShowPaihangbangLoading`. It fills one content row per datalist
    /// entry up to the row count, and rows beyond the data stay hidden from the loading step. Each
    /// entry is a list: [3] name, [4] goes to liansheng, [5] to attwin, [6] to defwin.
    /// </summary>
    public static void ShowPaihangbang(List<object> datalist, bool leftshow, bool rightshow, int paimingstart)
    {
        //加判断 主要是玩家退出竞技场的时候 和服务器返回刷新的时候做判断
        if (myui == null)
        {
            return;
        }
        if (!myui.transform.Find("arena_paihangbang"))
        {
            return;
        }
        if (!myui.transform.Find("arena_paihangbang").gameObject.activeSelf)
        {
            return;
        }


        myui.transform.Find("arena_paihangbang/Loading").gameObject.SetActive(false);
        myui.transform.Find("arena_paihangbang/qianye").gameObject.SetActive(leftshow);
        myui.transform.Find("arena_paihangbang/houye").gameObject.SetActive(rightshow);


        int len = myui.transform.Find("arena_paihangbang/content").transform.childCount;
        for (int i = 0; i < len; ++i)
        {
            if (i >= datalist.Count)
            {
                break;
            }
            List<object> item = (List<object>)datalist[i];
            myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).gameObject.SetActive(true);

            myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("name").gameObject.GetComponent<UILabel>().text = (string)item[3];


            // The displayed rank is `paimingstart + i`. Ranks 1–3 show the Icon child instead of
            // text. For example, with `paimingstart` 1, rows 0–2 get icons and row 3 reads "第 4
            // 名". With `paimingstart` 11, every row shows text from 11 upward.
            int curpaiming = paimingstart + i;
            if (curpaiming <= 3)
            {
                myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("Icon").gameObject.SetActive(true);
                myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("paiming").gameObject.SetActive(false);
            }
            else
            {
                myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("Icon").gameObject.SetActive(false);
                myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("paiming").gameObject.SetActive(true);
                myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("paiming").gameObject.GetComponent<UILabel>().text = string.Format("第 {0} 名",curpaiming.ToString());
            }
            myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("liansheng").gameObject.GetComponent<UILabel>().text = string.Format("{0}连胜", System.Convert.ToInt32(item[4]).ToString());
            myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("attwin").gameObject.GetComponent<UILabel>().text = string.Format("{0}", System.Convert.ToInt32(item[5]).ToString());
            myui.transform.Find("arena_paihangbang/content").transform.GetChild(i).Find("defwin").gameObject.GetComponent<UILabel>().text = string.Format("{0}", System.Convert.ToInt32(item[6]).ToString());
        }
    }

    /// <summary>
    /// Fills the separate ranking panel opened by `FirstTenOpen`, using the same entry indices as
    /// `ShowPaihangbang` but with no rank column or paging buttons. Rows that `FirstTenOpen` hid
    /// are activated only for entries present.
    /// </summary>
    public static void ShowFirstTenPaihangbang(List<object> datalist)
    {
        if (myuifirstten == null)
        {
            return;
        }

        GameObject content = myuifirstten.transform.Find("content").gameObject;
        myuifirstten.transform.Find("Loading").gameObject.SetActive(false);

        int len = content.transform.childCount;
        for (int i = 0; i < len; ++i)
        {
            if (i >= datalist.Count)
            {
                break;
            }
            List<object> item = (List<object>)datalist[i];
            content.transform.GetChild(i).gameObject.SetActive(true);

            content.transform.GetChild(i).Find("name").gameObject.GetComponent<UILabel>().text = (string)item[3];

            content.transform.GetChild(i).Find("liansheng").gameObject.GetComponent<UILabel>().text = string.Format("{0}连胜", Convert.ToInt32(item[4]).ToString());
            content.transform.GetChild(i).Find("attwin").gameObject.GetComponent<UILabel>().text = string.Format("{0}", System.Convert.ToInt32(item[5]).ToString());
            content.transform.GetChild(i).Find("defwin").gameObject.GetComponent<UILabel>().text = string.Format("{0}", System.Convert.ToInt32(item[6]).ToString());
        }

    }

    /// <summary>
    /// Same pattern as `ShowPaihangbangLoading`, applied to the zhanbao panel: true only when that
    /// panel exists and is active.
    /// </summary>
    public static bool ShowZhanbaoLoading()
    {
        //加判断 主要是玩家退出竞技场的时候 和服务器返回刷新的时候做判断
        if (!myui)
        {
            return false;
        }
        if (!myui.transform.Find("arena_zhanbao"))
        {
            return false;
        }
        if (!myui.transform.Find("arena_zhanbao").gameObject.activeSelf)
        {
            return false;
        }
        myui.transform.Find("arena_zhanbao/Loading").gameObject.SetActive(true);
        myui.transform.Find("arena_zhanbao/qianye").gameObject.SetActive(false);
        myui.transform.Find("arena_zhanbao/houye").gameObject.SetActive(false);


        int len = myui.transform.Find("arena_zhanbao/content").transform.childCount;
        for (int i = 0; i < len; ++i)
        {
            myui.transform.Find("arena_zhanbao/content").transform.GetChild(i).gameObject.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// Same guards and row filling as `ShowPaihangbang`, but each row gets one composed sentence,
    /// with NGUI colour tags of the form [RRGGBB]…[-] inside the label text.
    /// </summary>
    public static void ShowZhanbao(List<object> datalist, bool leftshow, bool rightshow)
    {
        //加判断 主要是玩家退出竞技场的时候 和服务器返回刷新的时候做判断
        if (myui == null)
        {
            return;
        }
        if (!myui.transform.Find("arena_zhanbao"))
        {
            return;
        }
        if (!myui.transform.Find("arena_zhanbao").gameObject.activeSelf)
        {
            return;
        }


        myui.transform.Find("arena_zhanbao/Loading").gameObject.SetActive(false);
        myui.transform.Find("arena_zhanbao/qianye").gameObject.SetActive(leftshow);
        myui.transform.Find("arena_zhanbao/houye").gameObject.SetActive(rightshow);


        int len = myui.transform.Find("arena_zhanbao/content").transform.childCount;
        for (int i = 0; i < len; ++i)
        {
            if (i >= datalist.Count)
            {
                break;
            }
            // The code reads these indices: [0] is compared with the player's id, [1] is the new
            // rank, [2] is the other player's name, [4] and [5] are the opponent's rank and name,
            // [6] is the result (1 selects the success text), and [8] is the rank change (0
            // selects the unchanged-rank text).
            List<object> item = (List<object>)datalist[i];

            myui.transform.Find("arena_zhanbao/content").transform.GetChild(i).gameObject.SetActive(true);

            //每个item {rid, attackerId, attackerName, attackerRank, defenderId, defenderName, defenderRank, result, startTime}

            if ((string)item[0] == ClientStore.GetUserId()) //自己的战报
            {
                // An entry whose [0] matches `ClientStore.GetUserId()` is written from the
                // player's side as challenger. Otherwise the row says the named player challenged
                // you, and a non-zero [8] reports your rank dropping to [1].
                int result = Convert.ToInt32(item[6]);
                string resultstr = string.Empty;
                if (result == 1)
                {
                    resultstr = "[51A3FF]挑战成功[-]";
                }
                else
                {
                    resultstr = "[51A3FF]挑战失败[-]";
                }
                
                int rankup = Convert.ToInt32(item[8]);
                string rankupstr = string.Empty;
                if (rankup == 0)
                {
                    rankupstr = "[51A3FF] , 排名不变[-]";
                }
                else
                {
                    rankupstr = "[51A3FF] , 排名[-] [FDE989]上升[-] [51A3FF]到[-] [FDE989]" + Convert.ToInt32(item[1]).ToString();
                }
                
                myui.transform.Find("arena_zhanbao/content").transform.GetChild(i).Find("label").gameObject.GetComponent<UILabel>().text = "[51A3FF]您挑战了排名为 " + Convert.ToInt32(item[4]).ToString() + " 的[-] [FDE989]" + (string)item[5] + "[-][51A3FF] , [-]" + resultstr + rankupstr;
            }
            else
            {
                int result = Convert.ToInt32(item[6]);
                string resultstr = string.Empty;
                if (result == 1)
                {
                    resultstr = "[51A3FF] , 挑战成功[-]";
                }
                else
                {
                    resultstr = "[51A3FF] , 挑战失败[-]";
                }

                int rankup = Convert.ToInt32(item[8]);
                string rankupstr = string.Empty;
                if (rankup == 0)
                {
                    rankupstr = "[51A3FF] , 您的排名不变[-]";
                }
                else
                {
                    rankupstr = "[51A3FF] , 您的排名 [89CEFD]下降[-] 到[89CEFD]" + Convert.ToInt32(item[1]).ToString();
                }

                myui.transform.Find("arena_zhanbao/content").transform.GetChild(i).Find("label").gameObject.GetComponent<UILabel>().text = "[89CEFD]" + (string)item[2] + "[-] [51A3FF]挑战了您[-]" + resultstr + rankupstr;
            }
        }
    }

    public static void ClientBuyArenaResult(object json)
    {
        // The first element of the reply list is the response dictionary. It must contain
        // leftFightCnt and buyCnt, plus fightDataSaveStatus and fightDataSaveTime for
        // `RefreshSaveDef` at the end.
        List<object> _msg = (List<object>)json;
        Dictionary<string, object> response = (Dictionary<string, object>)_msg[0];
        if (response.ContainsKey("needToGuide"))
        {
        }

        if (instance == null)
        {
            return;
        }
        // The remaining count goes to both the arena label (when arena_myrank exists) and
        // `MainSceneAccesories`, so the two displays stay consistent.
        int lefttime = System.Convert.ToInt32(response["leftFightCnt"]);
        ArenaCtrl.hasbuytime = System.Convert.ToInt32(response["buyCnt"]);
        if (myui != null)
        {
            if (myui.transform.Find("arena_myrank"))
            {
                myui.transform.Find("arena_myrank/userdata/lefttime").GetComponent<UILabel>().text = lefttime.ToString();
            }
        }
        
        MainSceneAccesories.UpdateArenaCount(lefttime);

        // Shows the save-success tip only when this flag is set.
        if (instance.isGetMsgShowDefDone)
        {
            TinyTip.Instance().SetTip("保存竞技场防御成功");
        }

        instance.RefreshSaveDef(response);
    }

    //领取奖励相关
    public static void ClientGetArenaReward(object json)
    {
        // A first element of 1 means the claim succeeded. Any other value only shows the failure
        // tip and leaves stored state and the badge unchanged.
        List<object> _msg = (List<object>)json;
        int result = System.Convert.ToInt32(_msg[0]);
        if (result == 1)
        {
            //成功领取 手动刷新一下
            TinyTip.Instance().SetTip("领取成功!");
            // Storing today's date makes `GetCanGetRewardCount` return 0 for the rest of the
            // server day. The badge is then hidden only if the main panel still exists.
            UpdateLastGetRewardTime();
            //这里做刷新只为更新红点 外套if为了防止其他的错误发生
            if (myui != null)
            {
                myui.transform.Find("bg/Btn/reward/NewCount").gameObject.SetActive(false);
            }
        }
        else
        {
            TinyTip.Instance().SetTip("领取失败!");
        }
    }

    /// <summary>
    /// The reply is [level, name, ret]. The name is written to the 3D arena building label only
    /// when ret is 1 and that object is found in the scene.
    /// </summary>
    public static void ClientGetArenaFirst(object json)
    {
        List<object> _msg = (List<object>)json;
        int level = System.Convert.ToInt32(_msg[0]);
        string name = (string)_msg[1];
        int ret = System.Convert.ToInt32(_msg[2]);
        GameObject go = GameObject.Find("3dUiRoot/3dUiPanel/arenabuilding");
        if (ret == 1 && go)
        {
            go.transform.Find("label").gameObject.GetComponent<UILabel>().text = name;
        }
    }

    /// <summary>
    /// Creates the ranking panel directly under StretchPanel, not under Arena, so `Clear` and
    /// `ArenaRankingCloseCallBack` must destroy it separately. It wires the close and gotoarena
    /// buttons, requests ranking page 1, and hides all rows until `ShowFirstTenPaihangbang` fills
    /// them. `MainInfo.JustUnActive` here is paired with `JustActive` in both button callbacks.
    /// </summary>
    public static void FirstTenOpen()
    {
        AudioManager.PlayOnce("m152");

        myuifirstten = UIManager.InstantiateToParent(MAIN_UI_PATHFIRSTTEN, "/UIRoot/Camera/Stretch/StretchPanel", "ArenaRanking").gameObject;

        UIEventListener.Get(myuifirstten.transform.Find("close").gameObject).onClick += ArenaRankingCloseCallBack;
        UIEventListener.Get(myuifirstten.transform.Find("gotoarena").gameObject).onClick += ArenaRankingGoToArenaCallBack;

        ArenaCtrl.ServerGetArenaRanking(1);

        GameObject content = myuifirstten.transform.Find("content").gameObject;
        int len = content.transform.childCount;
        for (int i = 0; i < len; ++i)
        {
            content.transform.GetChild(i).gameObject.SetActive(false);
        }


        MainInfo.JustUnActive();
    }

    //存下来第一名用户的账号，每次打开的时候都刷一次
    public static void ShowTheFirst()
    {
        // Only requests ranking page 1. The name is written by whichever reply handler receives
        // it, such as the string overload below.
        ArenaCtrl.ServerGetArenaRanking(1);
    }
    /// <summary>
    /// fightDataSaveStatus 0 shows the guide overlay. Any earlier pending first call is removed
    /// before a new one is scheduled 0.5 s later. The kept handle covers that first call only;
    /// `UpdateSetDefTime` schedules its own repeats.
    /// </summary>
    private void RefreshSaveDef(Dictionary<string, object> dict)
    {
        defStatus = System.Convert.ToInt32(dict["fightDataSaveStatus"]);

        ShowGuide((defStatus == 0) ? true : false);


        defResetTime = System.Convert.ToInt32(dict["fightDataSaveTime"]);
        if (defTimeSchedule != -1)
        {
            TimeManager.RemoveSchedule(defTimeSchedule);
        }
        defTimeSchedule = TimeManager.RunAfterTime(0.5f, UpdateSetDefTime);
    }

    /// <summary>
    /// Counts down the save cooldown on the savebushu button. `sec` is `defResetTime` minus the
    /// current timestamp. For example, 90 seconds left shows `UtilMath.FormatCdTime(90)` and
    /// reschedules after 1 s. At 0 or below the label reverts to its fixed text and the chain
    /// stops. `base.transform` is `myui`'s transform, because this component is attached to `myui`.
    /// </summary>
    private void UpdateSetDefTime(object args)
    {
        if (GetInstance() == null)
        {
            return;
        }
        int sec = GetInstance().defResetTime - UtilTime.GetTimeStamp();

        if (sec > 0)
        {
            base.transform.Find("arena_myrank/ClassesBtns/savebushu").Find("Label").GetComponent<UILabel>().text = UtilMath.FormatCdTime(sec);
            TimeManager.RunAfterTime(1, UpdateSetDefTime);
        }
        else
        {
            base.transform.Find("arena_myrank/ClassesBtns/savebushu").Find("Label").GetComponent<UILabel>().text = "保存防御";
        }
    }

    /// <summary>
    /// Finds ArenaGuide anywhere under `myui` and registers the savebushu click by full path on
    /// every call. It then shows or hides the guide. An ArenaGuide child with a savebushu button is
    /// assumed to exist.
    /// </summary>
    private void ShowGuide(bool isShow)
    {
        Transform parent = UtilUnity.FindChild(myui.transform, "ArenaGuide");
        Transform savebushu_Btn = UtilUnity.FindChild(parent, "savebushu");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(savebushu_Btn), GuideSaveDef);
        parent.gameObject.SetActive(isShow);
    }
    /// <summary>
    /// Read only by `ClientBuyArenaResult`; nothing in this class sets it to true.
    /// </summary>
    public bool isGetMsgShowDefDone = false;
    /// <summary>
    /// Click handler for the guide's save button. It forwards to `ArenaCtrl.Arena_MyRank_SaveBuShu`
    /// with no arguments.
    /// </summary>
    private void GuideSaveDef(object args)
    {
        ArenaCtrl.Arena_MyRank_SaveBuShu(null);
    }

    /// <summary>
    /// Fills slot item&lt;index&gt; from a fightRank entry: [3] is the name, [7] the displayed
    /// ranking, and [0] the id handed to `fight_callback`. An index at or past Count returns before
    /// any UI is touched. An index above 9 has no slot and returns after the table lookup.
    /// </summary>
    private void AddItem2(List<object> objlist, int index, int myRank)
    {
        if (index >= objlist.Count)
        {
            return;
        }
        Transform table = null;
        List<object> item = (List<object>)objlist[index];
        int ranking = System.Convert.ToInt32(item[7]);


        table = myui.transform.Find("arena_myrank/table2/left");

        if (index > 9)
        {
            return;
        }

        table.transform.Find("item" + index.ToString()).gameObject.SetActive(true);
        table.transform.Find("item" + index.ToString() + "/content/name").gameObject.GetComponent<UILabel>().text = (string)item[3];
        table.transform.Find("item" + index.ToString() + "/content/paiming").gameObject.GetComponent<UILabel>().text = string.Format("第 {0} 名", ranking.ToString());
        table.transform.Find("item" + index.ToString() + "/search").gameObject.SetActive(true);//先打开 省的gridcontainer没尺寸？
        table.transform.Find("item" + index.ToString() + "/search").gameObject.SetActive(false);

        //按index 计算每个item的按Camera距离而定的位置和大小 3是固定的唯一中心索引
        table.transform.Find("item" + index.ToString()).localScale = new Vector3(1f, 1f, 1f);

        // Binds the search button to `fight_callback` with this entry's [0] as the argument, so
        // each button starts a fight against its own row.
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(table.transform.Find("item" + index.ToString() + "/search")), this.fight_callback, (string)item[0]);

        // Fade and scale depend on the distance d from the centre slot. The centre is slot 3 when
        // there are four or more entries, otherwise the last entry (Count-1). Alpha is 1-0.25d.
        // Scale is 0.97, 0.92 or 0.85 for d of 1, 2 or 3, otherwise 1-0.07d. For example, index 0
        // with ten entries has d=3, giving alpha 0.25 and scale 0.85. Index 7 has d=4, giving
        // alpha 0 and scale 0.72.
        if (objlist.Count >= 4)//可以滑动
        {
            table.transform.Find("item" + index.ToString() + "/content").gameObject.GetComponent<UIPanel>().alpha = 1.0f - Mathf.Abs(3 - index) * 0.25f;
            float scaleme = Mathf.Abs(3 - index) == 1 ? 0.97f : (Mathf.Abs(3 - index) == 2 ? 0.92f : (Mathf.Abs(3 - index) == 3 ? 0.85f : (1f - Mathf.Abs(3 - index) * 0.07f)));
            table.transform.Find("item" + index.ToString() + "/content").localScale = new Vector3(scaleme, scaleme, 1f);
        }
        else
        {
            table.transform.Find("item" + index.ToString() + "/content").gameObject.GetComponent<UIPanel>().alpha = 1.0f - Mathf.Abs((objlist.Count - 1) - index) * 0.25f;
            float scaleme = Mathf.Abs((objlist.Count - 1) - index) == 1 ? 0.97f : (Mathf.Abs((objlist.Count - 1) - index) == 2 ? 0.92f : (Mathf.Abs((objlist.Count - 1) - index) == 3 ? 0.85f : (1f - Mathf.Abs((objlist.Count - 1) - index) * 0.07f)));
            table.transform.Find("item" + index.ToString() + "/content").localScale = new Vector3(scaleme, scaleme, 1f);
        }
    }

    /// <summary>
    /// Uses the lefttime label as the source of the remaining count. At 0 or below it shows a tip
    /// and stops. Otherwise `args` is the target id that `AddItem2` bound to this button, and it is
    /// sent through `TcpRpc.ReqStartArena`.
    /// </summary>
    private void fight_callback(object args)
    {
        AudioManager.PlayOnce("m152");

        int lefttime = System.Convert.ToInt32(myui.transform.Find("arena_myrank/userdata/lefttime").gameObject.GetComponent<UILabel>().text);
        if (lefttime <= 0)
        {
            TinyTip.Instance().SetTip("今天的挑战次数已经用完了!");
            return;
        }

        string targetId = (string)args;

        TcpRpc.ReqStartArena(targetId);
    }

    //修改状态 将能领取的置灰
    public static void SetHasGetReward()
    {
        // Applies the same greyed claim button as `OpenRewardChannel`'s status-1 path. It is a
        // no-op when the main panel or arena_reward does not exist.
        if (!myui)
        {
            return;
        }

        if (!myui.transform.Find("arena_reward"))
        {
            return;
        }
        myui.transform.Find("arena_reward/content/getreward").gameObject.GetComponent<BoxCollider>().enabled = false;
        myui.transform.Find("arena_reward/content/getreward/label").gameObject.GetComponent<UILabel>().text = "已领取";
        myui.transform.Find("arena_reward/content/getreward/sprite").gameObject.GetComponent<UISprite>().spriteName = "button_04";
    }

    /// <summary>
    /// Acts only when the guide panel exists. It restores the main info bar and building menu,
    /// destroys the guide, then starts mission guide "5000". The guide is destroyed before that
    /// call.
    /// </summary>
    private static void ArenaBgPressCallBack(GameObject go, bool state)
    {
        AudioManager.PlayOnce("m152");
        if (myuiguide)
        {
            MainInfo.JustActive();
            BuildingMenu.Show();
            GameObject.Destroy(myuiguide);
            myuiguide = null;

            BaseMissionGuide.StartGuide("5000");
        }
    }
    
    /// <summary>
    /// `MainInfo.JustActive` runs even if the panel was already gone, undoing `FirstTenOpen`'s
    /// `JustUnActive`.
    /// </summary>
    private static void ArenaRankingCloseCallBack(GameObject go)
    {
        AudioManager.PlayOnce("m152");
        if (myuifirstten)
        {
            GameObject.Destroy(myuifirstten);
            myuifirstten = null;
        }

        MainInfo.JustActive();
    }

    /// <summary>
    /// `Clear` destroys all three panels, including the ranking panel this button belongs to, and
    /// resets the singleton. `ArenaCtrl.Open` then starts from an empty state.
    /// </summary>
    public static void ArenaRankingGoToArenaCallBack(GameObject go)
    {
        AudioManager.PlayOnce("m152");
        Clear();
        MainInfo.JustActive();
        ArenaCtrl.Open();
    }

    /// <summary>
    /// Overload that writes a name straight to the 3D arena building label. It does nothing when
    /// that object is not in the scene.
    /// </summary>
    public static void ShowTheFirst(string name)
    {
        GameObject go = GameObject.Find("3dUiRoot/3dUiPanel/arenabuilding");
        if (go)
        {
            go.transform.Find("label").gameObject.GetComponent<UILabel>().text = name;
        }
    }

    /// <summary>
    /// Returns 1 when a reward may still be claimed today and 0 otherwise. When
    /// `CityBuildingCtrl.Instance` exists and the main castle level is below 3, the result is
    /// always 0.
    /// </summary>
    private static int GetCanGetRewardCount()
    {
        if (CityBuildingCtrl.Instance !=null && CityBuildingCtrl.Instance.GetMainCastleLevel() < 3)
        {
            return 0;
        }

        //获取当前时间
        DateTime now = UtilTime.GetServerDateTime();

        // The stored value has the form "userId#year#month#day", built from server time.
        string clientinfo = ClientStore.GetArena();
        if (clientinfo.Equals(string.Empty))
        {
            //说明本地没有保存着的值 要创建新值
            ClientStore.SetArena(ClientStore.GetUserId() + "#" + now.Year.ToString() + "#" + now.Month.ToString() + "#" + (0).ToString());
            // An empty store is initialised with the current year and month and day 0. Day 0 never
            // equals a real day, so the result stays 1 until a claim is recorded.
            return 1;
        }

        // Assumes four '#'-separated fields with numeric year, month and day, as written by this
        // class.
        string[] sp = clientinfo.Split('#');
        string lastuserid = sp[0];
        int year =Convert.ToInt32(sp[1]);
        int month = Convert.ToInt32(sp[2]);
        int day = Convert.ToInt32(sp[3]);


        // A different user id resets the record the same way as an empty store, so one player's
        // claim does not suppress another's.
        if (!ClientStore.GetUserId().Equals(lastuserid))
        {
            ClientStore.SetArena(ClientStore.GetUserId() + "#" + now.Year.ToString() + "#" + now.Month.ToString() + "#" + (0).ToString());

            return 1;
        }

        // 0 only when the stored year, month and day all equal the server's today; any other day
        // returns 1.
        if (now.Year == year && now.Month == month && now.Day == day)
        {
            return 0;
        }
        
        return 1;
    }

    /// <summary>
    /// Records the current server date for the current user, making `GetCanGetRewardCount` return 0
    /// until the server day changes.
    /// </summary>
    private static void UpdateLastGetRewardTime()
    {
        //记录下值
        DateTime now = UtilTime.GetServerDateTime();

        ClientStore.SetArena(ClientStore.GetUserId() + "#" + now.Year.ToString() + "#" + now.Month.ToString() + "#" + now.Day.ToString());
    }

    /////////////////////////////////////////////////////////
    // Singleton Lite

    private static GameObject myui;
    /// <summary>
    /// The guide panel and the separate ranking panel. Each is non-null only between its creation
    /// and its destruction.
    /// </summary>
    private static GameObject myuiguide;
    private static GameObject myuifirstten;

    /// <summary>
    /// The `Arena` component attached to `myui`. It hosts the `DoInit` coroutine and holds the
    /// per-screen fields.
    /// </summary>
    private static Arena instance;

    /// <summary>
    /// MonoBehaviours are created through `AddComponent`, as in `Instance()`, not with new.
    /// </summary>
    protected Arena()
    {
    }

    /// <summary>
    /// The first call instantiates the main panel, attaches `Arena` when the prefab has none, and
    /// requests server data. Later calls only re-activate the existing object, without rebuilding
    /// or re-requesting.
    /// </summary>
    public static Arena Instance()
    {
        if (instance == null)
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "Arena").gameObject;
            if (!myui.GetComponent<Arena>())
            {
                instance = myui.AddComponent<Arena>();
            }
            ServerGetArenaMessage();
        }
        else
        {
            instance.gameObject.SetActive(true);
        }
        return instance;
    }

    /// <summary>
    /// Returns the current instance without creating one, so it may be null.
    /// </summary>
    public static Arena GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// True from panel creation until `Clear`, whether or not the panel is currently active.
    /// </summary>
    public static bool IsArenaOpen()
    {
        return (myui != null);
    }
    /// <summary>
    /// True while the ranking panel from `FirstTenOpen` exists.
    /// </summary>
    public static bool IsArenaFirstTenOpen()
    {
        return (myuifirstten != null);
    }
}
