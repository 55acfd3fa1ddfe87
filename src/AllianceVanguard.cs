/*
 * Drives the vanguard activity window in two modes: a test panel with three sequential test
 * buttons, and a vanguard panel with main and reward tabs, a rank entry and reward pickup. Init
 * must run first because it finds every widget by path and registers the click handlers.
 * RefreshFinishState then reads AllianceVanguardMgr to pick the panel, enable one test button at a
 * time and set the reward buttons. Awake stores the instance statically for the static
 * IntoPvpChoose. A reward pickup disables its button, clears the manager's flag, updates the
 * login-activity badge count and sends a parameterless RPC.
 */
using System;
using UnityEngine;
using ProtoBuf;

public class AllianceVanguard : MonoBehaviour {
  /// <summary>
  /// Set in Awake, so with several instances the one awakened last is used.
  /// </summary>
  private static AllianceVanguard _instance = null;
  public static AllianceVanguard Instance {
    get {
      return _instance;
    }
  }

  void Awake() {
    _instance = this;
  }

  void OnTest3Btn(object args) {
    if (!StarUserInfo.IsCanFight()) {
      return;
    }

    AllianceVanguardMgr.Instance.OnTest3Clicked();
  }

  void OnTest2Btn(object args) {
    if (!StarUserInfo.IsCanFight()) {
      return;
    }

    AllianceVanguardMgr.Instance.OnTest2Clicked();
  }

  /// <summary>
  /// Tests 2 and 3 always require IsCanFight. Test 1 checks it only once IsDonationAnimPlayed is
  /// true, so before that point the click goes through anyway.
  /// </summary>
  void OnTest1Btn(object args) {
    if (AllianceVanguardMgr.IsDonationAnimPlayed && !StarUserInfo.IsCanFight()) {
      return;
    }

    AllianceVanguardMgr.Instance.OnTest1Clicked();
  }

  /// <summary>
  /// Init overwrites these public references from fixed child paths, so any inspector assignment is
  /// replaced.
  /// </summary>
  public Transform TestPanel;
  public Transform VanguardPanel;

  public Transform Test1Btn;
  public Transform Test1Finish;
  public Transform Test2Btn;
  public Transform Test2Finish;
  public Transform Test3Btn;
  public Transform Test3Finish;
  public Transform CloseBtn;

  public Transform MainPage;
  public Transform RewardPage;
  public Transform RankPage;

  public Transform GoPvp;
  public Transform PickToday;
  public Transform PickFirst;

  public Transform SubPage1;
  public Transform SubPage2;

  public UILabel Jungong;
  public UILabel Junxian;

  public UISlider Progress;

  public UILabel TodayReward;
  public UILabel FirstReachReward;

  public UISprite TodayIcon;
  public UISprite FirstReachIcon;

  public void Init() {
    TestPanel = transform.Find("TestPanel");
    VanguardPanel = transform.Find("VanguardPanel");

    Test1Btn = transform.Find("TestPanel/Test1/Btn");
    Test2Btn = transform.Find("TestPanel/Test2/Btn");
    Test3Btn = transform.Find("TestPanel/Test3/Btn");

    Test1Finish = transform.Find("TestPanel/Test1/Finish");
    Test2Finish = transform.Find("TestPanel/Test2/Finish");
    Test3Finish = transform.Find("TestPanel/Test3/Finish");

    CloseBtn = transform.Find("CloseBtn");

    MainPage = transform.Find("VanguardPanel/Tabs/Tab1");
    RewardPage = transform.Find("VanguardPanel/Tabs/Tab2");
    RankPage = transform.Find("VanguardPanel/Tabs/Tab3");

    GoPvp = transform.Find("VanguardPanel/SubPages/SubPage1/Btn");
    PickToday = transform.Find("VanguardPanel/SubPages/SubPage2/BtnToday");
    PickFirst = transform.Find("VanguardPanel/SubPages/SubPage2/BtnFirstReach");

    SubPage1 = transform.Find("VanguardPanel/SubPages/SubPage1");
    SubPage2 = transform.Find("VanguardPanel/SubPages/SubPage2");

    Jungong = transform.Find("VanguardPanel/Values/Jungong").GetComponent<UILabel>();
    Junxian = transform.Find("VanguardPanel/Values/Junxian").GetComponent<UILabel>();

    Progress = transform.Find("VanguardPanel/Progress").GetComponent<UISlider>();

    TodayReward = transform.Find("VanguardPanel/SubPages/SubPage2/TodayRewards/Today").GetComponent<UILabel>();
    FirstReachReward = transform.Find("VanguardPanel/SubPages/SubPage2/FirstReachRewards/FirstReach").GetComponent<UILabel>();

    TodayIcon = transform.Find("VanguardPanel/SubPages/SubPage2/TodayRewards/TodayRewardItem/Icon").GetComponent<UISprite>();
    FirstReachIcon = transform.Find("VanguardPanel/SubPages/SubPage2/FirstReachRewards/TodayRewardItem/Icon").GetComponent<UISprite>();

    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(Test1Btn), OnTest1Btn);
    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(Test2Btn), OnTest2Btn);
    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(Test3Btn), OnTest3Btn);
    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(CloseBtn), OnClose);

    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(MainPage), OnMainPage);
    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(RewardPage), OnRewardPage);
    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(RankPage), OnRankPage);

    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(GoPvp), OnGoPvp);
    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(PickToday), OnPickToday);
    UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(PickFirst), OnPickFirst);

    // Ends with RefreshFinishState, which destroys this object if the manager is missing.
    RefreshFinishState();
  }

  void OnRankPage(object args) {
    // Closes this window, which reopens the main info. It then opens the rank view with OnActive
    // as its callback, so the rank view can show or hide this window.
    _instance.Close();
    Rank.Instance(OnActive).SetVisible(true);
  }

  void OnActive(bool active) {
    gameObject.SetActive(active);
  }

  /// <summary>
  /// Switches panels directly, without checking the manager state that RefreshFinishState reads.
  /// </summary>
  public void EnableVanguardPanel() {
    TestPanel.gameObject.SetActive(false);
    VanguardPanel.gameObject.SetActive(true);
  }

  void OnPickFirst(object args) {
    UtilLog.LogDebug("Pick first");
    // The button is disabled and greyed out before command 1058 is sent. RefreshFinishState can
    // turn it back on from the manager flag.
    PickFirst.GetComponent<BoxCollider>().enabled = false;
    PickFirst.Find("Bg").GetComponent<UISprite>().spriteName = "button_04";
    AllianceVanguardMgr.Instance.CanFirstRankLevelRewardPicked = false;
    UpdateNewCount();
    int cmd = 1058;
    TcpRpc.Call(cmd, null);
  }

  void OnPickToday(object args) {
    UtilLog.LogDebug("Pick today");
    PickToday.GetComponent<BoxCollider>().enabled = false;
    PickToday.Find("Bg").GetComponent<UISprite>().spriteName = "button_04";

    // Unlike OnPickFirst, this sends its command before clearing the flag, and then advances the
    // manager with OnNext.
    int cmd = 1057;
    TcpRpc.Call(cmd, null);

    AllianceVanguardMgr.Instance.CanTodayRewardPick = false;
    UpdateNewCount();
    AllianceVanguardMgr.Instance.OnNext();
  }

  void OnGoPvp(object args) {
    AudioManager.PlayFirstLevelBtnAudio();
    if (!StarUserInfo.IsCanFight()) {
      return;
    }

    // When the defend cooldown text differs from the fixed string compared here, a confirm dialog
    // is shown and PVP entry waits for the OnIntoPvp callback. Otherwise entry happens at once.
    if (MainInfo.GetDefendCdTime() != "没有护盾") {
      AlertDialog.ShowDialog(OnIntoPvp, null, "提示", "基地现在处于能量盾保护中，如果要参与PVP战斗，能量盾将被[FF0000]取消[-]。请问指挥官是否继续参与PVP战斗？", new string[] { "确定", "取消" }, AlertDialog.Style.UnEnough);
    } else {
      IntoPvpChoose();
    }
  }

  void OnIntoPvp(bool issure, object args) {
    if (issure) {
      IntoPvpChoose();
    }
  }

  /// <summary>
  /// Static, so it works through _instance. Close reopens the main info, and then JustUnActive runs
  /// after it, the building menu is hidden and the PVP fight chooser is shown.
  /// </summary>
  static void IntoPvpChoose() {
    _instance.Close();
    MainInfo.JustUnActive();
    BuildingMenu.Hide();
    PvpFightChoose.Instance().SetDynamicVisible(true);
    PvpFightChoose.Instance().SetCloseOpenFightChoose(false);
  }

  public void OnRewardPage(object args) {
    // The two tabs swap sprite names to mark which one is selected, and only the matching sub page
    // stays active. OnMainPage does the reverse.
    MainPage.Find("Bg").GetComponent<UISprite>().spriteName = "tag_03";
    RewardPage.Find("Bg").GetComponent<UISprite>().spriteName = "tag_02";
    SubPage1.gameObject.SetActive(false);
    SubPage2.gameObject.SetActive(true);
  }

  void OnMainPage(object args) {
    MainPage.Find("Bg").GetComponent<UISprite>().spriteName = "tag_04";
    RewardPage.Find("Bg").GetComponent<UISprite>().spriteName = "tag_01";
    SubPage1.gameObject.SetActive(true);
    SubPage2.gameObject.SetActive(false);
  }

  void OnClose(object args) {
    // Unlike Close, this also shuts the strength guide immediately.
    StrengthGuide.CloseImmediately();
    gameObject.SetActive(false);
    MainInfo.Open();
  }

  public void RefreshFinishState() {
    // Without the manager there is no state to show, so the window destroys itself and skips every
    // widget update.
    if (AllianceVanguardMgr.Instance == null) {
      Destroy(gameObject);
      return;
    }
    UpdateNewCount();
    Jungong.text = UserData.Instance.Jungong.ToString();
    Junxian.text = RankInfo.GetNameByJungong(UserData.Instance.Jungong);
    // Fraction of the Jungong that RankInfo gives for level 97. For example, 500 of 2000 gives
    // 0.25. The float casts keep integer division from truncating the value to 0.
    Progress.value = (UserData.Instance.Jungong * 1.0f) / (RankInfo.GetJungongByLevel(97) * 1.0f);
    Progress.ForceUpdate();

    // The reward buttons follow the manager flags: enabled with button_01 when the reward can be
    // picked, disabled with button_04 otherwise.
    PickToday.GetComponent<BoxCollider>().enabled = AllianceVanguardMgr.Instance.CanTodayRewardPick;
    PickToday.Find("Bg").GetComponent<UISprite>().spriteName = AllianceVanguardMgr.Instance.CanTodayRewardPick ? "button_01" : "button_04";
    PickFirst.GetComponent<BoxCollider>().enabled = AllianceVanguardMgr.Instance.CanFirstRankLevelRewardPicked;
    PickFirst.Find("Bg").GetComponent<UISprite>().spriteName = AllianceVanguardMgr.Instance.CanFirstRankLevelRewardPicked ? "button_01" : "button_04";

    TodayReward.text = AllianceVanguardMgr.Instance.TodayRewardDesc;
    FirstReachReward.text = AllianceVanguardMgr.Instance.FirstRankLevelRewardDesc;

    // Each test state enables only the next test button and greys the others, and finish marks
    // build up for the tests already done. This method only turns finish marks on. From
    // TestThreeFinish onward, the vanguard panel replaces the test panel.
    switch (AllianceVanguardMgr.Instance.State) {
      case AllianceVanguardMgr.ActivityState.Active:
        TestPanel.gameObject.SetActive(true);
        VanguardPanel.gameObject.SetActive(false);

        Test1Btn.GetComponent<BoxCollider>().enabled = true;
        Test2Btn.GetComponent<BoxCollider>().enabled = false;
        Test3Btn.GetComponent<BoxCollider>().enabled = false;

        Test1Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_01";
        Test2Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_04";
        Test3Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_04";
        break;
      case AllianceVanguardMgr.ActivityState.TestOneFinish:
        TestPanel.gameObject.SetActive(true);
        VanguardPanel.gameObject.SetActive(false);

        Test1Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_04";
        Test2Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_01";
        Test3Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_04";

        Test1Btn.GetComponent<BoxCollider>().enabled = false;
        Test2Btn.GetComponent<BoxCollider>().enabled = true;
        Test3Btn.GetComponent<BoxCollider>().enabled = false;

        Test1Finish.gameObject.SetActive(true);
        break;
      case AllianceVanguardMgr.ActivityState.TestTwoFinish:
        TestPanel.gameObject.SetActive(true);
        VanguardPanel.gameObject.SetActive(false);

        Test1Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_04";
        Test2Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_04";
        Test3Btn.Find("Bg").GetComponent<UISprite>().spriteName = "button_01";

        Test1Btn.GetComponent<BoxCollider>().enabled = false;
        Test2Btn.GetComponent<BoxCollider>().enabled = false;
        Test3Btn.GetComponent<BoxCollider>().enabled = true;

        Test1Finish.gameObject.SetActive(true);
        Test2Finish.gameObject.SetActive(true);
        break;
      case AllianceVanguardMgr.ActivityState.TestThreeFinish:
        TestPanel.gameObject.SetActive(false);
        VanguardPanel.gameObject.SetActive(true);
        break;
      case AllianceVanguardMgr.ActivityState.FirstRewardPicked:
        TestPanel.gameObject.SetActive(false);
        VanguardPanel.gameObject.SetActive(true);
        break;
      // Any other state leaves both panels as they were.
      default:
        break;
    }
  }

  public void Close() {
    gameObject.SetActive(false);
    MainInfo.Open();
  }

  /// <summary>
  /// Closes the main info first, then shows and refreshes this window. The refresh destroys the
  /// window if the manager is absent.
  /// </summary>
  public void Open() {
    MainInfo.Close();
    gameObject.SetActive(true);
    RefreshFinishState();
  }

  public void UpdateNewCount() {
    // Counts pickable rewards from 0 to 2; for example, both flags true gives 2. The count is
    // pushed as the alliance activity badge before the total is recomputed.
    int newCount = 0;

    if (AllianceVanguardMgr.Instance.CanFirstRankLevelRewardPicked) {
      newCount++;
    }

    if (AllianceVanguardMgr.Instance.CanTodayRewardPick) {
      newCount++;
    }

    LoginActivity.SetNewCountByActivityID(LoginActivity.ActivityID.Alliance, newCount);
    LoginActivity.SetTotalNewCount();
  }
}
