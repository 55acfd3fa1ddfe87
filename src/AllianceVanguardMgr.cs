/*
 * Drives a scripted guide for the vanguard activity from server data. OnVanguardInfoGet turns the
 * server's status and shilian flags into an ActivityState plus reward data. It then runs
 * ProcessState at once, defers it until OnHomeTipsClosed, or, at higher home levels, does not
 * start it here. ProcessState resets Step and calls Execute, which picks one handler from State
 * and Step; Next clicks (OnNext) and test-button clicks change Step and call Execute again.
 * Handlers build the vanguard window and the guide overlay lazily. Static flags such as Opened and
 * IsShilianFight gate replays of the guide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllianceVanguardMgr : MonoBehaviour
{
    /// <summary>
    /// Values are ordered: each finished test raises the state by one, and 5 ends the guide.
    /// SetState maps raw ints straight onto these values.
    /// </summary>
    public enum ActivityState : byte
    {
        NotActive   = 0,
        Active      = 1,
        TestOneFinish = 2,
        TestTwoFinish = 3,
        TestThreeFinish = 4,
        FirstRewardPicked = 5,
    }

    /// <summary>
    /// Set by Awake, so the instance that woke most recently wins; the static entry points return
    /// early while it is null.
    /// </summary>
    static AllianceVanguardMgr _instance;
    public static AllianceVanguardMgr Instance {
        get { return _instance; }
    }

    const string status = "status";
    const string shilian = "shilian";
    const string newJunxian = "new_junxian";
    const string newJunxianRewardStatus = "new_junxian_reward_status";
    const string newJunxianRewardDesc = "new_junxian_reward_desc";
    const string nowJunxian = "now_junxian";
    const string nowJunxianRewardDesc = "now_junxian_reward_desc";
    const string nowJunxianRewardStatus = "now_junxian_reward_status";
    const string robBuff = "rob_buff";

    /// <summary>
    /// Opened stops ProcessState from restarting the guide. IsShilianFight is set when OnNext
    /// requests a shilian fight, and it makes the next ProcessState clear Opened so the guide
    /// resumes.
    /// </summary>
    public static bool Opened;
    public static bool IsDonationAnimPlayed;
    /// <summary>
    /// Filled only once, the first time info arrives while it is still 0.
    /// </summary>
    public static int PreviousHomeLevel;
    public static bool IsWaitingHomeTipsClose;
    public static bool IsShilianFight;

    public bool IsGuiding;
    public bool IsPlayingDonationAnim;

    public int FirstRankLevel;
    public bool CanFirstRankLevelRewardPicked;
    public float RobBuff;
    public List<System.Object> FirstRankLevelReward;
    public string FirstRankLevelRewardDesc;
    public string FirstRankLevelRewardIcon;

    public List<System.Object> TodayReward;
    public string TodayRewardDesc;
    public string TodayRewardIcon;
    public bool CanTodayRewardPick;

    public ActivityState State;

    public AllianceVanguardGuide GuideUi;
    public AllianceVanguard Ui;
    /// <summary>
    /// Sub-step within the handler for State; ProcessState and StopGuide reset it to 0.
    /// </summary>
    public int Step;
    public Transform UiAnim;

    /// <summary>
    /// Player id stored by PlayDonationAnim and sent with the shilian request on the next Next
    /// click.
    /// </summary>
    private string robotId = string.Empty;


    /// <summary>
    /// Starts true, so FirstOpen returns early unless the flag has been set to false.
    /// </summary>
    public static bool isFirstOpened = true;

    /// <summary>
    /// Expects a list whose first element is a dictionary keyed by the constants above; a missing
    /// required key or a wrong type throws from the casts or indexers.
    /// </summary>
    public static void OnVanguardInfoGet(System.Object json)
    {
        if (_instance == null)
        {
            return;
        }

        List<System.Object> dataList = (List<System.Object>)json;
        Dictionary<string, System.Object> globalInfoDict = (Dictionary<string, System.Object>)dataList[0];

        // Status 1 and 2 both map to Active, and 2 also marks the donation animation as played.
        // Status 3 maps to FirstRewardPicked; any other value leaves NotActive.
        int state = 0;
        if (Convert.ToInt32(globalInfoDict[status]) == 1)
        {
            state = 1;
        }
        if (Convert.ToInt32(globalInfoDict[status]) == 2)
        {
            state = 1;
            IsDonationAnimPlayed = true;
        }
        if (Convert.ToInt32(globalInfoDict[status]) == 3)
        {
            state = 5;
        }

        // Each shilian flag raises the state by one only if the previous step was reached, so
        // flags are read in order. Status 1 with shilian [1,0,1] yields TestOneFinish, not
        // TestThreeFinish. Because of the short-circuit &&, later entries are read only when
        // needed.
        List<System.Object> shilianStateList = (List<System.Object>)globalInfoDict[shilian];
        if (state == 1 && Convert.ToInt32(shilianStateList[0]) == 1)
        {
            state = 2;
        }
        if (state == 2 && Convert.ToInt32(shilianStateList[1]) == 1)
        {
            state = 3;
        }
        if (state == 3 && Convert.ToInt32(shilianStateList[2]) == 1)
        {
            state = 4;
        }

        _instance.FirstRankLevel = Convert.ToInt32(globalInfoDict[newJunxian]);
        // The pick flag is read first and then forced false when the reward list is null or empty.
        // In that case the earlier description and icon strings are kept.
        _instance.CanFirstRankLevelRewardPicked = Convert.ToInt32(globalInfoDict[newJunxianRewardStatus]) == 1;
        var newJunxianRewardDescItem = (List<System.Object>)globalInfoDict[newJunxianRewardDesc];
        _instance.FirstRankLevelReward = newJunxianRewardDescItem;

        if (newJunxianRewardDescItem == null || newJunxianRewardDescItem.Count == 0)
        {
            _instance.CanFirstRankLevelRewardPicked = false;
        }
        else
        {
            // Each reward entry is itself a list: element 0 is the description and element 1 the
            // icon. Only the first entry is read.
            var newJunxianRewardDescItemFirst = (List<System.Object>)newJunxianRewardDescItem[0];
            _instance.FirstRankLevelRewardDesc = newJunxianRewardDescItemFirst[0].ToString();
            _instance.FirstRankLevelRewardIcon = newJunxianRewardDescItemFirst[1].ToString();
        }

        // rob_buff is optional; when it is absent, RobBuff keeps its earlier value.
        if (globalInfoDict.ContainsKey(robBuff))
        {
            _instance.RobBuff = float.Parse(globalInfoDict[robBuff].ToString());
        }

        List<System.Object> nowJunxianRewardDescItem = (List<System.Object>)globalInfoDict[nowJunxianRewardDesc];
        _instance.TodayReward = nowJunxianRewardDescItem;
        // Same rule as the first-rank reward: an empty list overrides the server's pick flag.
        _instance.CanTodayRewardPick = Convert.ToInt32(globalInfoDict[nowJunxianRewardStatus]) == 1;

        if (nowJunxianRewardDescItem == null || nowJunxianRewardDescItem.Count == 0)
        {
            _instance.CanTodayRewardPick = false;
        }
        else
        {
            var nowJunxianRewardDescItemFirst = (List<System.Object>)nowJunxianRewardDescItem[0];
            _instance.TodayRewardDesc = nowJunxianRewardDescItemFirst[0].ToString();
            _instance.TodayRewardIcon = nowJunxianRewardDescItemFirst[1].ToString();
        }


        if (PreviousHomeLevel == 0)
        {
            PreviousHomeLevel = CityBuildingCtrl.GetHomeLevel();
        }
        // State is stored before deciding whether to start, so a deferred start later runs with
        // this state.
        _instance.SetState(state);

        // Home level 0 starts the guide at once. Level 1 waits for OnHomeTipsClosed. Higher levels
        // do not start it here.
        if (CityBuildingCtrl.GetHomeLevel() == 0)
        {
            _instance.ProcessState();
        }
        else if (CityBuildingCtrl.GetHomeLevel() == 1)
        {
            PreviousHomeLevel = 1;
            IsWaitingHomeTipsClose = true;
        }
    }

    /// <summary>
    /// Without an instance only RewardDesc is set, to an empty string. With one, the fields copy
    /// what OnVanguardInfoGet last parsed, so the description stays null until a non-empty reward
    /// list has arrived.
    /// </summary>
    public static RankRewardStatus GetRankRewardStatus()
    {
        if (_instance == null)
        {
            return new RankRewardStatus() { RewardDesc = string.Empty };
        }

        return new RankRewardStatus()
        {
            RankLevel = _instance.FirstRankLevel,
            CanPicked = _instance.CanFirstRankLevelRewardPicked,
            RewardDesc = _instance.FirstRankLevelRewardDesc,
            RobBuff = _instance.RobBuff,
        };
    }

    /// <summary>
    /// Reports finished when no guide is pending: no instance, NotActive or FirstRewardPicked.
    /// States 1 to 4 return false.
    /// </summary>
    public static bool IsGuideFinished()
    {
        if (_instance == null)
        {
            return true;
        }

        if (_instance.State == ActivityState.NotActive)
        {
            return true;
        }

        if (_instance.State == ActivityState.FirstRewardPicked)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs ProcessState only while isFirstOpened is false, then sets the flag so later calls
    /// return early.
    /// </summary>
    public static void FirstOpen()
    {
        if (_instance == null)
        {
            return;
        }

        if (isFirstOpened)
        {
            return;
        }

        isFirstOpened = true;
        _instance.ProcessState();
    }

    /// <summary>
    /// Pairs with the home level 1 branch of OnVanguardInfoGet. The wait flag is cleared first, so
    /// repeated calls start the guide only once.
    /// </summary>
    public static void OnHomeTipsClosed()
    {
        if (_instance == null)
        {
            return;
        }

        if (!IsWaitingHomeTipsClose)
        {
            return;
        }

        IsWaitingHomeTipsClose = false;
        _instance.ProcessState();
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Waits five seconds, then forces TestOneFinish and replays the guide from step 0.
    /// </summary>
    IEnumerator StartGuide()
    {
        yield return new WaitForSeconds(5f);

        SetState(2);
        ProcessState();
    }

    /// <summary>
    /// The int is cast to byte first, so it wraps modulo 256 (256 becomes NotActive). Values 6 to
    /// 255 give an unnamed state that Execute ignores.
    /// </summary>
    public void SetState(int state)
    {
        State = (ActivityState)(byte)state;
    }


    public void ProcessState()
    {
        // States 0 and 5 have no guide steps.
        if (State == ActivityState.FirstRewardPicked || State == ActivityState.NotActive)
        {
            return;
        }

        // Coming back from a shilian fight clears Opened, so the guide can replay for the state
        // the server now reports.
        if (IsShilianFight)
        {
            Opened = false;
        }
        
        if (Opened)
        {
            return;
        }
        // Flags are set before Execute so that its handlers and later clicks see a running guide
        // at step 0.
        IsShilianFight = false;
        Opened = true;
        IsGuiding = true;
        Step = 0;

        HideOtherModule();

        Execute();
    }

    public void StopGuide()
    {
        IsGuiding = false;
        Step = 0;
    }

    private void Execute()
    {
        // FirstRewardPicked, NotActive and unnamed values match no case and do nothing.
        switch (State)
        {
            case ActivityState.Active:
                ActiveExecute();
                break;

            case ActivityState.TestOneFinish:
                TestOneFinishExecute();
                break;

            case ActivityState.TestTwoFinish:
                TestTwoFinishExecute();
                break;

            case ActivityState.TestThreeFinish:
                TestThreeFinishExecute();
                break;
        }
    }

    /// <summary>
    /// ProcessState reaches step 0; steps 1 and 2 come from Next clicks through OnNext.
    /// </summary>
    private void TestThreeFinishExecute()
    {
        switch (Step)
        {
            case 0:
                TestThreeFinishExecute0();
                break;

            case 1:
                TestThreeFinishExecute1();
                break;

            case 2:
                TestThreeFinishExecute2();
                break;
        }
    }

    private void TestThreeFinishExecute2()
    {
        GuideUtil.Clear();
    }

    private void TestThreeFinishExecute1()
    {
        GuideUi.Hide(false);
        Ui.OnRewardPage(null);
        GuideUtil.PutGuideOnUi(Ui.PickToday);
    }

    /// <summary>
    /// Shows the dialog and Next, so the player's Next click moves on to step 1.
    /// </summary>
    private void TestThreeFinishExecute0()
    {
        InitUi();
        InitGuidePanel();

        GuideUi.HideBg(true);
        GuideUi.HideDialog(true);
        GuideUi.HideNext(true);
        GuideUi.SetText("恭喜你，正式加入联邦先遣军！现在，领取属于你的奖励吧！点击“领取军需补给”按钮，就可以进入补给营了！");

        GuideUtil.PutGuideOnUi(Ui.RewardPage);
    }

    private void TestTwoFinishExecute()
    {
        switch (Step)
        {
            case 0:
                TestTwoFinishExecute0();
                break;

            case 1:
                TestTwoFinishExecute1();
                break;
        }
    }

    /// <summary>
    /// Reached through OnTest3Clicked. InitGuidePanel runs before the Hide calls so that GuideUi
    /// exists. The overlay is then deactivated and the list opens with argument 3; the test one and
    /// two paths pass 1 and 2.
    /// </summary>
    private void TestTwoFinishExecute1()
    {
        Ui.Close();
        GuideUtil.Clear();

        InitGuidePanel();
        Ui.Close();
        HideOtherModule();
        MainInfo.JustUnActive();
        GuideUtil.Clear();
        GuideUi.Hide(false);
        GuideUi.HideNext(false);
        GuideUi.HideBg(false);
        PvpFightChoose.Instance().OpenAllianceVanguardList(3);
    }

    /// <summary>
    /// Reopens the vanguard window and marks the third test button, which OnTest3Clicked answers.
    /// </summary>
    private void TestTwoFinishExecute0()
    {
        InitUi();
        GuideUtil.PutGuideOnUi(Ui.Test3Btn);
    }

    private void TestOneFinishExecute()
    {
        switch (Step)
        {
            case 0:
                TestOneFinishExecute0();
                break;

            case 1:
                TestOneFinishExecute1();
                break;
        }
    }

    private void TestOneFinishExecute0()
    {
        InitUi();
        GuideUtil.PutGuideOnUi(Ui.Test2Btn);
    }

    /// <summary>
    /// Same sequence as TestTwoFinishExecute1, except that the list opens with argument 2.
    /// </summary>
    private void TestOneFinishExecute1()
    {
        Ui.Close();
        GuideUtil.Clear();

        InitGuidePanel();
        Ui.Close();
        HideOtherModule();
        MainInfo.JustUnActive();
        GuideUtil.Clear();
        GuideUi.Hide(false);
        GuideUi.HideNext(false);
        GuideUi.HideBg(false);
        PvpFightChoose.Instance().OpenAllianceVanguardList(2);
    }


    /// <summary>
    /// Step 1 follows a Next click, step 2 follows OnTest1Clicked, and step 3 follows the Next
    /// click shown at step 2.
    /// </summary>
    private void ActiveExecute()
    {
        switch (Step)
        {
            case 0:
                StartCoroutine(ActiveExecuteStep0());
                break;

            case 1:
                ActiveExecuteStep1();
                break;

            case 2:
                StartCoroutine(ActiveExecuteStep2());
                break;

            case 3:
                ActiveExecuteStep3();
                break;
        }
    }

    /// <summary>
    /// The overlay starts with its dialog, Next and background hidden. The UI animation sits
    /// between two 1.5 s waits and is then destroyed, and the dialog and Next appear over the
    /// activity button.
    /// </summary>
    IEnumerator ActiveExecuteStep0()
    {
        InitGuidePanel();

        GuideUi.HideDialog(false);
        GuideUi.HideNext(false);
        GuideUi.HideBg(false);

        yield return StartCoroutine(WaitTwoSecs(1.5f));
        InitUIAnim();
        yield return StartCoroutine(WaitTwoSecs(1.5f));

        Destroy(UiAnim.gameObject);


        LoginActivity.Open();
        GuideUtil.PutGuideOnUi(LoginActivity.AllianceVanguardBtn);
        GuideUi.SetText("嗨！指挥官阁下，点击“活动”按钮进入活动界面，瑞恩教官在“联邦先遣军”中正等着你呢！");

        GuideUi.HideBg(true);
        GuideUi.HideDialog(true);
        GuideUi.HideNext(true);
    }

    /// <summary>
    /// Hides the overlay, removes the login activity and main info panels, and opens the vanguard
    /// window with the marker on the first test button.
    /// </summary>
    void ActiveExecuteStep1()
    {
        GuideUi.Hide(false);

        GuideUtil.Clear();
        LoginActivity.Clear();
        MainInfo.Close();

        InitUi();
        GuideUtil.PutGuideOnUi(Ui.Test1Btn);
    }

    /// <summary>
    /// Unlike the test two and three paths, this one keeps the overlay active with Hide(true) and
    /// shows its dialog, Next and background over the list. The yield break only makes this a
    /// coroutine with no wait.
    /// </summary>
    IEnumerator ActiveExecuteStep2()
    {
        Ui.Close();
        HideOtherModule();
        MainInfo.JustUnActive();
        GuideUtil.Clear();
        GuideUi.Hide(true);
        GuideUi.HideNext(false);
        GuideUi.HideBg(false);
        PvpFightChoose.Instance().OpenAllianceVanguardList(1);

        GuideUi.HideDialog(true);
        GuideUi.HideNext(true);
        GuideUi.HideBg(true);
        GuideUi.SetText("随意选择一个对象，进行攻击吧。只要战胜他，就算你完成一个试炼目标！祝你好运！");
        yield break;
    }

    /// <summary>
    /// Ends the Active walkthrough: hides the overlay and clears IsGuiding and Step.
    /// </summary>
    void ActiveExecuteStep3()
    {
        GuideUi.Hide(false);
        StopGuide();
    }

    /// <summary>
    /// While IsPlayingDonationAnim is set, OnNext sends the shilian request instead of advancing
    /// Step. The spawned prefab is destroyed after 5 s, matching the wait, before the dialog and
    /// Next appear.
    /// </summary>
    public IEnumerator PlayDonationAnim(string playerId)
    {
        robotId = playerId;

        HideOtherModule();
        IsPlayingDonationAnim = true;
        MainInfo.Close();
        GuideUi.Hide(false);
        GuideUi.HideNext(false);
        GuideUi.HideBg(false);
        MainCamera.Instance.StartEaseOutMove(new Vector3(-28.0408f, 71.01758f, -40.67311f), 1);

        yield return new WaitForSeconds(1);

        UnityEngine.Object prefab = AssetManager.GetAsset(string.Format("Role/{0}.prefab", "n004_kongzhongyunshucang"));
		GameObject soldierGo = (GameObject)Instantiate(prefab,  Vector3.zero, Quaternion.identity);
        
        Destroy(soldierGo, 5);
        yield return new WaitForSeconds(5);

        GuideUi.Hide(true);
        GuideUi.HideBg(true);
        GuideUi.SetText("听着，年轻人。联邦先遣军总部给你调集了一队战斗精英，来协助你的任务目标。当然，你得想方设法保证他们活着！不是吗？战士的生命比任务目标更重要！");
        GuideUi.HideNext(true);
    }

    /// <summary>
    /// Each test click is ignored unless State matches, and it sets Step directly instead of
    /// incrementing it.
    /// </summary>
    public void OnTest1Clicked()
    {
        if (State != ActivityState.Active)
        {
            return;
        }

        Step = 2;
        Execute();
    }

    public void OnTest2Clicked()
    {
        if (State != ActivityState.TestOneFinish)
        {
            return;
        }

        Step = 1;
        Execute();
    }

    public void OnTest3Clicked()
    {
        if (State != ActivityState.TestTwoFinish)
        {
            return;
        }

        Step = 1;
        Execute();
    }

    /// <summary>
    /// Created once under the notice UI root; later calls reopen the existing window.
    /// </summary>
    void InitUi()
    {
        if (Ui == null)
        {
            const string goName = "AllianceVanguard";
            const string prefabPath = "UI/AllianceVanguard/AllianceVanguard";
            Transform go = UIManager.InstantiateToAnyParent(prefabPath, "/NoticeUIRoot/Camera/Stretch/StretchPanel", goName);
            Ui = go.gameObject.AddComponent<AllianceVanguard>();
            Ui.Init();
        }
        else
        {
            Ui.Open();
        }
    }

    /// <summary>
    /// Later calls reactivate the existing overlay, since Hide(true) sets it active.
    /// </summary>
    void InitGuidePanel()
    {
        if (GuideUi == null)
        {
            const string goName = "AllianceVanguardGuide";
            const string prefabPath = "UI/AllianceVanguard/AllianceVanguardGuide";
            Transform go = UIManager.InstantiateToAnyParent(prefabPath, "/NoticeUIRoot/Camera/Stretch/StretchPanel", goName);
            GuideUi = go.gameObject.AddComponent<AllianceVanguardGuide>();
            GuideUi.Init();
        }
        else
        {
            GuideUi.Hide(true);
        }
    }

    /// <summary>
    /// Creates a new instance on each call under the main UI root; ActiveExecuteStep0 destroys it
    /// after the second 1.5 s wait.
    /// </summary>
    void InitUIAnim()
    {
        const string goName = "AllianceVanguardUIAnim";
        const string prefabPath = "UI/AllianceVanguard/AllianceVanguardUIAnim";
        Transform go = UIManager.InstantiateToAnyParent(prefabPath, "/UIRoot/Camera/Stretch/StretchPanel", goName);
        UiAnim = go;
    }

    /// <summary>
    /// Waits the given number of seconds, not a fixed two.
    /// </summary>
    IEnumerator WaitTwoSecs(float sec)
    {
        yield return new WaitForSeconds(sec);
    }

    /// <summary>
    /// Closes each listed panel and then reopens MainInfo. Callers that need MainInfo gone close or
    /// deactivate it after this call.
    /// </summary>
    void HideOtherModule()
    {
        AllianceCtrl.HideCreationAndList();
        AllianceCtrl.HideMainPanel();
        BuildingShop.Hide();
        TrainArmyCtrl.Hide();
        TaskCtrl.Hide();
        CashShop.Hide();
        SoldierInfoCtrl.Hide();
        Ranking.Hide();
        TroopReview.Hide();
        Settings.Hide();
        Strategy.Hide();
        StrengthGuide.Hide();
        FightChoose.Clear();
        FightCommonUI.Hide();
        Rank.Hide();
        ArenaCtrl.Clear();
        CompletedImmediately.Hide();
        Chat.Instance().Active(false);
        PvpFightChoose.Hide();
        AccountInformation.Clear();
        Email.Hide();
        EvpCtrl.Clear();
        VipCtrl.Close();
        StrengthGuide.Close();
		BuildingMenu.Hide();
        MainInfo.Open();
    }

    /// <summary>
    /// Destroys the overlay, the vanguard window instance and this manager's own GameObject.
    /// </summary>
    public void Clear()
    {
        if (GuideUi != null)
        {
            Destroy(GuideUi.gameObject);
        }

        if (AllianceVanguard.Instance != null)
        {
            Destroy(AllianceVanguard.Instance.gameObject);
        }

        Destroy(gameObject);
        
    }

    /// <summary>
    /// During the donation animation, Next requests a shilian start with 1 and robotId and sets
    /// IsShilianFight. Otherwise it moves to the next step of the current state.
    /// </summary>
    public void OnNext()
    {
        if (IsPlayingDonationAnim)
        {
            TcpRpc.ReqStartShilian(1, robotId);
            IsShilianFight = true;
            return;
        }

        Step++;
        Execute();
    }

    /// <summary>
    /// Needs home level 2 or higher; below that it only shows a tip.
    /// </summary>
    public static void OpenAllianceVanguard(System.Object args)
    {
        if (_instance == null)
        {
            return;
        }

        if (CityBuildingCtrl.GetHomeLevel() < 2)
        {
            TinyTip.ShowTips("进入联盟先遣军需要主基地 2 级！");
            return;
        }

        LoginActivity.Clear();
        MainInfo.Close();

        _instance.InitUi();
    }
}
