using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using static ClientPlay;

public class GameServerTests
{
    const string SdkLoginButton = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/SDKLoginCtrl/LoginBt";
    const string BeginGameButton = "/TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel/Default/BeginGameBtn";

    /// <summary>When the server last had a message (ticks).</summary>
    static long lastTraffic;

    /// <summary>Boots the client as the host does against a server of its own, signs in through the
    /// login panel and the server list, and waits for the home base's data and for the calls the
    /// client makes on its own at the start to be answered.</summary>
    static GameServer BootAndLogIn()
    {
        GameServer server = new GameServer();
        server.Log = line => Interlocked.Exchange(ref lastTraffic, DateTime.UtcNow.Ticks);
        server.Start(0);
        Program.PointConfigAtGameServer("127.0.0.1:" + server.Port);
        Player.Reset();
        BootScene.Build();
        Tap(SdkLoginButton);
        Tap(BeginGameButton);
        Assert.True(FramesUntil(() => UserData.Instance != null && UserData.Instance.ProductTotalList > 0));
        Assert.True(FramesUntil(() => DateTime.UtcNow.Ticks - Interlocked.Read(ref lastTraffic) > 300 * TimeSpan.TicksPerMillisecond));
        return server;
    }

    /// <summary>Sends a call and waits for the client to have every answer to it: the server answers
    /// in order, so the answer to a mail count request that follows comes after them.</summary>
    static void CallAndWait(int rpcId, object args)
    {
        TcpRpc.Call(rpcId, args);
        Email.totalEmailCount = -1;
        EmailInbox.CallEmailUnreadInfo();
        Assert.True(FramesUntil(() => Email.totalEmailCount >= 0));
    }

    [Fact]
    public void ClientPassesTheVersionCheckLogsInAndReachesTheHomeBase()
    {
        GameServer server = BootAndLogIn();
        try
        {
            Assert.Equal(Login.LoginState.Logined, Login.state);
            Assert.NotNull(CityBuildingCtrl.Instance);
            Assert.Equal("player", UserData.Instance.Nickname);
            Assert.Equal(5000, UserData.Instance.Mineral);
            Assert.Equal(500, UserData.Instance.Gold);
            Assert.Equal(3, UserData.GetTotalBuildingAmount());
            Assert.Equal(0, UserData.Instance.ProductUsedList);
            Assert.True(FramesUntil(() => UserData.Instance.GetSoldierLevel("s001") == 1));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AnOlderClientIsOfferedTheUpdateInsteadOfTheLogin()
    {
        GameServer server = new GameServer();
        server.ClientVersionCode = Config.versionCode + 1;
        server.Start(0);
        Program.PointConfigAtGameServer("127.0.0.1:" + server.Port);
        try
        {
            Player.Reset();
            BootScene.Build();
            const string title = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Title";
            Assert.True(FramesUntil(() => GameObject.Find(title) != null));
            Assert.Equal("版本更新", GameObject.Find(title).GetComponent<UILabel>().text);
            Assert.Null(GameObject.Find("/Main/Login"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void NewBuildingsArePaidForUntilTheBuildQueueIsFull()
    {
        GameServer server = BootAndLogIn();
        try
        {
            CallAndWait(1004, new List<object> { "b1002", 30, 30, 0 });
            Assert.Equal(1, UserData.Instance.ProductUsedList);
            Assert.Equal(4850, UserData.Instance.Mineral);
            Assert.Equal(4, UserData.GetTotalBuildingAmount());

            CallAndWait(1004, new List<object> { "b1003", 34, 30, 0 });
            CallAndWait(1004, new List<object> { "b1004", 38, 30, 0 });
            Assert.Equal(2, UserData.Instance.ProductUsedList);
            Assert.Equal(4750, UserData.Instance.Mineral);
            Assert.Equal(5000, UserData.Instance.Gas);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AnUpgradeEndsWhenItsTimeIsUpAndACancelledOneIsRefunded()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock();
        server.Clock = () => now;
        try
        {
            CallAndWait(1005, new List<object> { "1", 0 });
            Assert.Equal(1, UserData.Instance.ProductUsedList);
            Assert.Equal(4000, UserData.Instance.Mineral);
            Assert.Equal(4500, UserData.Instance.Gas);

            now += 120;
            CallAndWait(1003, new List<object> { "1" });
            Assert.Equal(0, UserData.Instance.ProductUsedList);

            CallAndWait(1005, new List<object> { "1", 0 });
            Assert.Equal(1000, UserData.Instance.Mineral);
            CallAndWait(1006, new List<object> { "1" });
            Assert.Equal(4000, UserData.Instance.Mineral);
            Assert.Equal(0, UserData.Instance.ProductUsedList);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void MineralShortOfAnUpgradeIsPaidInGoldOnlyWhenTheClientOffersIt()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock();
        server.Clock = () => now;
        try
        {
            // Home base to level 2 and a gas mine (uid 4, after the starting mine and store) built,
            // then the mine to level 2 and a supply depot (uid 5) built and raised: 2750 mineral
            // are left.
            CallAndWait(1005, new List<object> { "1", 0 });
            CallAndWait(1004, new List<object> { "b1002", 30, 30, 0 });
            now += 120;
            CallAndWait(1003, new List<object> { "1" });
            CallAndWait(1003, new List<object> { "4" });
            CallAndWait(1005, new List<object> { "4", 0 });
            CallAndWait(1004, new List<object> { "b1003", 34, 30, 0 });
            now += 60;
            CallAndWait(1003, new List<object> { "4" });
            CallAndWait(1003, new List<object> { "5" });
            CallAndWait(1005, new List<object> { "5", 0 });
            Assert.Equal(2750, UserData.Instance.Mineral);

            // Level 3 of the home base costs 3000 mineral: 250 short, a gold.
            CallAndWait(1005, new List<object> { "1", 0 });
            Assert.Equal(1, UserData.Instance.ProductUsedList);
            Assert.Equal(2750, UserData.Instance.Mineral);
            CallAndWait(1005, new List<object> { "1", 1 });
            Assert.Equal(2, UserData.Instance.ProductUsedList);
            Assert.Equal(0, UserData.Instance.Mineral);
            Assert.Equal(499, UserData.Instance.Gold);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ACollectBringsTheMinesOutputSinceTheLastOne()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock() + 250;
        server.Clock = () => now;
        try
        {
            CallAndWait(1008, new List<object> { "1" });
            Assert.Equal(5040, UserData.Instance.Mineral);
            CallAndWait(1008, new List<object> { "1" });
            Assert.Equal(5040, UserData.Instance.Mineral);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TheWelcomeMailIsListedReadAndItsGoldTakenOnce()
    {
        GameServer server = BootAndLogIn();
        try
        {
            Email.EmailsSystem.Clear();
            CallAndWait(1019, new List<object>());
            Assert.Equal(1, NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Email));
            string key = Assert.Single(Email.EmailsSystem.Keys);

            EmailRead.CallC2SEmailAccessory(key);
            EmailRead.CallC2SEmailAccessory(key);
            CallAndWait(1020, new List<object> { key });
            Assert.Equal(600, UserData.Instance.Gold);
            Assert.Equal(2, Convert.ToInt32(Email.EmailsSystem[key]["status"]));
            Assert.Equal(0, NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Email));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AnAllianceIsFoundedOnceTheMineralItCostsIsThere()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock();
        server.Clock = () => now;
        try
        {
            List<object> founding = new List<object> { "Zerg", 1, 0, 0, "hello", string.Empty, "12345" };
            CallAndWait(2011, founding);
            Assert.Equal(UserData.NO_LEAGUE, UserData.Instance.LeagueId);

            // The home base yields at most 1000 mineral a collect: 75 collects make the 80000.
            for (int i = 0; i < 75; i++)
            {
                now += 6000;
                CallAndWait(1008, new List<object> { "1" });
            }
            Assert.Equal(80000, UserData.Instance.Mineral);

            CallAndWait(2011, founding);
            Assert.Equal(0, UserData.Instance.Mineral);
            Assert.Equal(AllianceConsts.AllianceTitle.President, UserData.Instance.Title);
            Assert.True(FramesUntil(() => AllianceDataStore.Alliance.Name == "Zerg"));
            Assert.Equal(UserData.Instance.LeagueId, AllianceDataStore.Alliance.Id);
            Assert.Equal("player", Assert.Single(AllianceDataStore.Alliance.Members).Name);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ALegalFreeNicknameIsTakenAnIllegalOneIsNot()
    {
        GameServer server = BootAndLogIn();
        try
        {
            CallAndWait(1024, new List<object> { "Raynor!" });
            Assert.Equal("player", UserData.Instance.Nickname);
            CallAndWait(1024, new List<object> { "Raynor" });
            Assert.Equal("Raynor", UserData.Instance.Nickname);
            Assert.Equal(1, AccountInformation.firstsetnickname);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ALoudspeakerMessageCostsGoldAndWaitsForTheLastOne()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock();
        server.Clock = () => now;
        try
        {
            CallAndWait(2003, new List<object> { 2, "gg" });
            Assert.Equal(490, UserData.Instance.Gold);
            CallAndWait(2003, new List<object> { 2, "gg" });
            Assert.Equal(490, UserData.Instance.Gold);
            now += 20;
            CallAndWait(2003, new List<object> { 2, "gg" });
            Assert.Equal(480, UserData.Instance.Gold);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AResearchIsPaidHalfRefundedOnCancelAndFinishedForGold()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock();
        server.Clock = () => now;
        try
        {
            // A fusion lab (uid 4) built: 300 mineral and 100 gas.
            CallAndWait(1004, new List<object> { "b1014", 30, 30, 0 });
            now += 10;
            CallAndWait(1003, new List<object> { "4" });

            // Level 2 of the marine: 1300 mineral and 200 gas, 70 seconds.
            CallAndWait(1009, new List<object> { "4", "s001", 0 });
            Assert.Equal(3400, UserData.Instance.Mineral);
            Assert.Equal(BuildingState.Researching, CityBuildingCtrl.Instance.GetBuildingByKey("4").State);
            CallAndWait(1010, new List<object> { "4", "s001" });
            Assert.Equal(4050, UserData.Instance.Mineral);
            Assert.Equal(4800, UserData.Instance.Gas);

            CallAndWait(1009, new List<object> { "4", "s001", 0 });
            CallAndWait(1011, new List<object> { "4", "s001" });
            Assert.Equal(499, UserData.Instance.Gold);
            Assert.Equal(2, UserData.Instance.GetSoldierLevel("s001"));
            Assert.Equal(BuildingState.Normal, CityBuildingCtrl.Instance.GetBuildingByKey("4").State);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AProtectionBoughtWithGoldCoolsDownBeforeTheNextBuy()
    {
        GameServer server = BootAndLogIn();
        try
        {
            CashShop.GetGoodServerInfo();
            CallAndWait(1023, new List<object>());
            string good = Assert.Single(CashShopInfo.GetGoodIdsByTypeKey(3), id => CashShopInfo.GetPrice(id) == 100);
            int protect = UserData.Instance.Protecttime;

            CallAndWait(1028, new List<object> { good, 1 });
            Assert.Equal(400, UserData.Instance.Gold);
            Assert.Equal(protect + 24 * 3600, UserData.Instance.Protecttime);
            Assert.True(CashShopInfo.GetCdOverTime(good) > TimeManager.GetServerTime());
            CallAndWait(1028, new List<object> { good, 1 });
            Assert.Equal(400, UserData.Instance.Gold);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AMainMissionIsFinishedByTrainingAndItsRewardOpensTheNextOne()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock();
        server.Clock = () => now;
        try
        {
            Assert.True(FramesUntil(() => MissionCtrl.Instance != null && MissionCtrl.Instance.Missions.ContainsKey("1001")));
            Assert.Equal(TaskEntity.MissionState.Unfinish, MissionCtrl.Instance.Missions["1001"].State);

            // A barracks (uid 4), then five marines: 25 gas and 20 seconds each.
            CallAndWait(1004, new List<object> { "b1007", 30, 30, 0 });
            now += 10;
            CallAndWait(1003, new List<object> { "4" });
            CallAndWait(1012, new List<object> { "4", "s001", 5 });
            Assert.Equal(4775, UserData.Instance.Gas);
            now += 100;
            CallAndWait(1015, null);
            Assert.Equal(TaskEntity.MissionState.Finished, MissionCtrl.Instance.Missions["1001"].State);

            MissionCtrl.Instance.PickReward("1001");
            CallAndWait(1023, new List<object>());
            Assert.Equal(5700, UserData.Instance.Mineral);
            Assert.Equal(7, UserData.Instance.GetCurPopulation());
            Assert.False(MissionCtrl.Instance.Missions.ContainsKey("1001"));
            Assert.True(MissionCtrl.Instance.Missions.ContainsKey("1002"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ADailyMissionIsDoneByTheDaysCollectAndItsRewardTakenOnce()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock() + 250;
        server.Clock = () => now;
        try
        {
            CallAndWait(2030, null);
            Assert.Equal(TaskEntity.MissionState.Unfinish, MissionCtrl.Instance.DailyTasks.Tasks.Find(t => t.MissionId == "2002").State);
            CallAndWait(1008, new List<object> { "1" });
            CallAndWait(2030, null);
            Assert.Equal(TaskEntity.MissionState.Finished, MissionCtrl.Instance.DailyTasks.Tasks.Find(t => t.MissionId == "2002").State);

            CallAndWait(2032, new List<object> { "2002" });
            CallAndWait(2032, new List<object> { "2002" });
            Assert.Equal(5300, UserData.Instance.Gas);
            Assert.Equal(1, MissionCtrl.Instance.DailyTasks.Finished);
            Assert.Null(MissionCtrl.Instance.DailyTasks.Tasks.Find(t => t.MissionId == "2002"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void APveStageMoreThanHalfDestroyedIsWonAndItsStoresAreRobbed()
    {
        GameServer server = BootAndLogIn();
        try
        {
            // Stage 1: home base (d1), gas mine (d2), supply depot (d3) and one defence; 200 of each
            // resource to rob.
            CallAndWait(2001, null);
            Assert.True(FightChooseCtrl.FirstFight(1));
            // The client leaves the home base for the fight (its base data is cleared) before the
            // fight's events are sent.
            TcpRpc.ReqStartPVE(1);
            Assert.True(FramesUntil(() => FightCtrl.instance != null && UserData.Instance.Mineral == 0));
            TcpRpc.SyncFightEvent(new List<object>
            {
                new List<object> { 3, "d1", 5000 }, new List<object> { 3, "d2", 300 }, new List<object> { 3, "d2", 300 }, new List<object> { 3, "d3", 5000 },
            });
            TcpRpc.ReqEndFight();
            Assert.True(FramesUntil(() => UserData.Instance.Exp == 10));
            CallAndWait(2001, null);
            Assert.Equal(5200, UserData.Instance.Mineral);
            Assert.Equal(5200, UserData.Instance.Gas);
            Assert.False(FightChooseCtrl.FirstFight(1));
            Assert.True(FightChooseCtrl.FirstFight(2));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AnAttackOnAGeneratedBaseEndsTheProtectionAndRobsItsStores()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock();
        server.Clock = () => now;
        try
        {
            // A level 1 attacker meets a home base (d1), a gas mine, a supply depot and two
            // defences, with 500 of each resource to rob.
            TcpRpc.ReqStartPVP("robot");
            Assert.True(FramesUntil(() => FightCtrl.instance != null && UserData.Instance.Mineral == 0));
            TcpRpc.SyncFightEvent(new List<object>
            {
                new List<object> { 3, "d1", 5000 }, new List<object> { 3, "d2", 5000 }, new List<object> { 3, "d3", 5000 },
            });
            TcpRpc.ReqEndFight();
            Assert.True(FramesUntil(() => UserData.Instance.Exp == 20));
            Assert.Equal(5500, UserData.Instance.Mineral);
            Assert.Equal(now, UserData.Instance.Protecttime);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void WeaponPartsBoughtWithGoldAreMergedAndArmed()
    {
        GameServer server = BootAndLogIn();
        try
        {
            WeaponRpc.C2SGoldResearch(2);
            CallAndWait(1062, null);
            WeaponDataStructure.WeaponUserData weapons = WeaponSystem.GetWeaponData();
            Assert.Equal(460, UserData.Instance.Gold);
            Assert.Equal(2, weapons.GetLibWeaponCount());

            List<string> ids = new List<string>(weapons.GetLibWeaponTable().Keys);
            WeaponRpc.C2SMerge(new List<string> { ids[1] }, ids[0]);
            CallAndWait(1023, new List<object>());
            WeaponDataStructure.Weapon merged = Assert.Single(weapons.GetLibWeaponTable().Values);
            Assert.True(merged.exp > 0);

            WeaponRpc.C2SPutOnWeapon(ids[0], 1);
            CallAndWait(1023, new List<object>());
            Assert.Equal(0, weapons.GetLibWeaponCount());
            Assert.Contains(weapons.GetArmedWeaponTable().Values, armed => armed.ContainsKey(ids[0]));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ASearchForAnOpponentCostsMineralAndStartsAnAttack()
    {
        GameServer server = BootAndLogIn();
        try
        {
            TcpRpc.ReqStartPVPNext(false);
            Assert.True(FramesUntil(() => FightCtrl.instance != null && UserData.Instance.Mineral == 0));
            TcpRpc.ReqEndFight();
            Assert.True(FramesUntil(() => UserData.Instance.Mineral == 4950));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ACampaignChestOpensAtAThirdOfTheChaptersStarsAndIsTakenOnce()
    {
        GameServer server = BootAndLogIn();
        try
        {
            // Stages 1 to 4 won with all their buildings down (the home base, a mine, a depot and
            // one or two defences): twelve of the chapter's thirty stars, 2000 mineral robbed.
            TcpRpc.ReqStartPVE(1);
            Assert.True(FramesUntil(() => FightCtrl.instance != null && UserData.Instance.Mineral == 0));
            int exp = 0;
            for (int stage = 1; stage <= 4; stage++)
            {
                if (stage > 1)
                    TcpRpc.ReqStartPVE(stage);
                List<object> events = new List<object>();
                for (int building = 1; building <= 4 + stage / 3; building++)
                    events.Add(new List<object> { 3, "d" + building, 5000 });
                TcpRpc.SyncFightEvent(events);
                TcpRpc.ReqEndFight();
                exp += 10 * stage;
                Assert.True(FramesUntil(() => UserData.Instance.Exp == exp));
            }
            CallAndWait(2002, new List<object> { 1, 0 });
            CallAndWait(2002, new List<object> { 1, 0 });
            CallAndWait(2002, new List<object> { 1, 1 });
            Assert.Equal(12000, UserData.Instance.Mineral);
            Assert.Equal(7000, UserData.Instance.Gas);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ThePlayersPanelOpensOnTheStartingBaseAndShowsItsGasProduction()
    {
        GameServer server = BootAndLogIn();
        try
        {
            MainInfo.OnPlayerInfoBtnClicked(null);
            Player.Frames(20);
            Transform panel = GameObject.Find("/UIRoot/Camera/Stretch/StretchPanel/AccountInformation").transform;
            // The starting gas mine (level 1) yields 8 a minute's interval: 480 an hour.
            Assert.Equal("480", panel.Find("gaschanliang").GetComponent<UILabel>().text);
            Assert.Equal("600", panel.Find("jingchanliang").GetComponent<UILabel>().text);
            // The starting gas store holds 5000.
            Assert.Equal(UtilMath.FormatDouHao(5000) + "/" + UtilMath.FormatDouHao(5000), panel.Find("gasnum").GetComponent<UILabel>().text);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TheFirstChargePanelListsItsReward()
    {
        GameServer server = BootAndLogIn();
        try
        {
            Assert.True(FirstCharge.CanFirstChargeBtnShow());
            FirstCharge.Open();
            Transform prize = GameObject.Find(UIFirstCharge.PATH_FIRST_CHARGE_PRIZE_ROOT).transform.Find("Prize2");
            Assert.True(prize.gameObject.activeSelf);
            Assert.Equal("军费", prize.Find("Name").GetComponent<UILabel>().text);
            Assert.Equal("x 500", prize.Find("Num").GetComponent<UILabel>().text);
            Assert.False(prize.parent.Find("Prize3").gameObject.activeSelf);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ATimeLimitedGoodIsBoughtOnceADayAndAVipGoodNotBelowItsLevel()
    {
        GameServer server = BootAndLogIn();
        int now = server.Clock();
        server.Clock = () => now;
        try
        {
            CashShop.GetGoodServerInfo();
            CallAndWait(1023, new List<object>());
            string timed = Assert.Single(CashShopInfo.GetGoodIdsByTypeKey(4), id => CashShopInfo.GetPrice(id) == 20);
            string vip = Assert.Single(CashShopInfo.GetGoodIdsByTypeKey(5), id => CashShopInfo.GetVipLevelLimit(id) == 1);

            CallAndWait(1028, new List<object> { timed, 1 });
            Assert.Equal(480, UserData.Instance.Gold);
            Assert.Equal(10000, UserData.Instance.Mineral);
            Assert.Equal(1, CashShopInfo.GetUserLimit(timed));
            CallAndWait(1028, new List<object> { timed, 1 });
            Assert.Equal(480, UserData.Instance.Gold);
            now += 86400;
            CallAndWait(1028, new List<object> { timed, 1 });
            Assert.Equal(460, UserData.Instance.Gold);

            // No money paid: VIP level 0.
            CallAndWait(1028, new List<object> { vip, 1 });
            Assert.Equal(460, UserData.Instance.Gold);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TodaysSignInIsTakenOnceAndCountsTheRunOfDays()
    {
        GameServer server = BootAndLogIn();
        try
        {
            int day = UtilMath.GetNowDateTime().Day;
            Assert.False(LoginSignedRewardCtr.GetOneDayStatus(day));
            Assert.Equal(1, LoginSignedReward.NewCount);

            CallAndWait(1039, new List<object>());
            CallAndWait(1039, new List<object>());
            Assert.True(LoginSignedRewardCtr.GetOneDayStatus(day));
            Assert.Equal(0, LoginSignedReward.NewCount);
            Assert.Equal(1, Convert.ToInt32(LoginActivity.GetBeanByKey("2").data["continue_sign_cnt"]));
        }
        finally
        {
            server.Stop();
        }
    }
}
