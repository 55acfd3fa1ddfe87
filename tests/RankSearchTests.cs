// The rank search (PvpFightChoose) as the player reaches it from the fight screen's RankSearchBtn,
// a player further on: the other players who may be attacked, one of them who has put up a shield
// since refused and gone on a refresh, another fought to his result and the way home back to the
// list; the random tab's price and its paid search; and short of that price, the tab's own
// refusals. The other players log in and search as their clients do (OtherPlayer), which ends
// their shields.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

public class RankSearchTests : ClientAgainstServer, IDisposable
{
    const string Panel = Stretch + "/PvpFightChoose";
    const string Rows = Panel + "/Middle/Main/Content2";
    const string Random = Panel + "/Middle/Random";
    const string Fight = Stretch + "/FightCommonUI";
    const string Result = Stretch + "/PvpBattleResult";
    const string Dialog = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content";

    readonly List<OtherPlayer> others = new List<OtherPlayer>();

    public RankSearchTests()
    {
        server.StartingPlayer = PlayerStart.Further;
    }

    /// <summary>Another player, whose own search (message 17, [0]) takes his shield down.</summary>
    OtherPlayer Attacker(string account)
    {
        OtherPlayer p = new OtherPlayer(server.Port, account);
        others.Add(p);
        p.Send(17, 0);
        Assert.True(p.WaitFor(m => Convert.ToInt32(m[0]) == 4, 1));
        return p;
    }

    /// <summary>From the home base: the fight screen, its rank search past the shield warning, until
    /// the list has come.</summary>
    static void OpenTheRankSearch()
    {
        Assert.True(FramesUntil(() => SoldierUtil.soldierMap.Count == 15), "soldiers: " + SoldierUtil.soldierMap.Count + " " + string.Join(",", SoldierUtil.soldierMap.Values) + " table " + MassPointCtrl.soldierTable.Count + " scene " + Main.GetSceneType());
        Click(InfoPanel + "/FightBtn");
        Click(Stretch + "/FightChoose/main/RankSearchBtn");
        Assert.Contains("能量盾", Text(Dialog + "/Msg"));
        Click(Dialog + "/BtSure");
        Assert.True(FramesUntil(() => Shown(Panel + "/Middle/Main") && !Shown(Panel + "/Middle/Main/Loading")));
        Assert.False(Shown(Stretch + "/FightChoose/main"));
    }

    [Fact]
    public void TheRankSearchListsThePlayersThatMayBeAttackedAndFightsTheOneChosenToItsResult()
    {
        Attacker("bob");
        OtherPlayer carl = Attacker("carl");
        new OtherPlayer(server.Port, "dave").Dispose(); // still under his new player's shield
        LogInToTheHomeBase();
        OpenTheRankSearch();
        Assert.Equal("军衔搜索", Text(Panel + "/Middle/Title"));
        Assert.Equal("0", Text(Panel + "/Middle/Main/JunGong/Num"));
        Assert.Equal("bob", Text(Rows + "/player1/Name"));
        Assert.Equal("见习士兵", Text(Rows + "/player1/Level"));
        Assert.Equal("carl", Text(Rows + "/player2/Name"));
        Assert.False(Shown(Rows + "/player3"));

        // Carl puts up a shield while the list is shown: the fight is refused, and a refresh
        // leaves his row out.
        carl.Call(1028, new List<object> { "g3001", 1 });
        Assert.True(carl.WaitFor(m => Convert.ToInt32(m[0]) == 2 && m[1] is List<object> push && Convert.ToInt32(push[0]) == 1013
            && Convert.ToInt32(((List<object>)push[1])[0]) == 1, 1));
        Click(Rows + "/player2/FightBtn");
        Assert.True(FramesUntil(() => TipText() == "对方处于保护中"));
        Assert.True(FightCtrl.instance == null); // no fight (a destroyed one compares equal to null)
        Click(Panel + "/Middle/Main/RefleshBtn");
        Assert.True(FramesUntil(() => Shown(Rows + "/player1") && !Shown(Panel + "/Middle/Main/Loading")));
        Assert.False(Shown(Rows + "/player2"));

        // Bob's base, fought to its end against its guns: past half of it destroyed, merit won.
        Click(Rows + "/player1/FightBtn");
        Assert.True(FramesUntil(() => Shown(Fight + "/autoai")));
        Assert.Equal("bob", Text(Fight + "/header/fang/username"));
        Click(Fight + "/autoai");
        for (int i = 0; i < 15; i++)
        {
            Program.Tap(Program.ScreenPoint(new Vector3(-30, 0, 5 + 3 * i)));
            Player.Frames(10);
        }
        Assert.True(FramesUntil(() => Shown(Result + "/Button/Win/Home"), 12000));
        Assert.InRange(int.Parse(Text(Result + "/Detail/Destroy/Destroy")), 50, 100);
        // (The player had no merit before: what he has now is what he won.)
        Assert.True(FramesUntil(() => UserData.Instance.Jungong > 0 && Text(Result + "/Detail/Res/Jungong") == UserData.Instance.Jungong.ToString()));
        string merit = Text(Result + "/Detail/Res/Jungong");

        // Home, the list comes back with the merit won; its close leads back to the fight screen.
        Click(Result + "/Button/Win/Home");
        Assert.True(FramesUntil(() => FightCtrl.instance == null && Shown(Rows + "/player1") && Text(Panel + "/Middle/Main/JunGong/Num") == merit));
        Click(Panel + "/Middle/CloseBtn");
        Assert.True(FramesUntil(() => Shown(Stretch + "/FightChoose/main") && !Shown(Panel)));
        Assert.Equal(merit, Text(Stretch + "/FightChoose/main/jungong"));
    }

    /// <summary>A win whose merit raises the rank opens the rank tip once: its rank and the next;
    /// closed, it stays shut on the way home.</summary>
    [Fact]
    public void AWinThatRaisesTheRankOpensTheRankTipOnce()
    {
        Attacker("bob");
        LogInToTheHomeBase();
        // Merit of fights before, a win short of the second rank.
        SetOnTheServer("player", "Jungong", RankInfo.GetJunGong(2) - 1);
        OpenTheRankSearch();
        Click(Rows + "/player1/FightBtn");
        Assert.True(FramesUntil(() => Shown(Fight + "/autoai")));
        Click(Fight + "/autoai");
        for (int i = 0; i < 15; i++)
        {
            Program.Tap(Program.ScreenPoint(new Vector3(-30, 0, 5 + 3 * i)));
            Player.Frames(10);
        }
        Assert.True(FramesUntil(() => Shown(Result + "/Button/Win/Home"), 12000));
        Assert.True(FramesUntil(() => Shown(Stretch + "/RankTip")));
        Assert.Equal("[00FF00]" + RankInfo.GetNameByLevel(2), Text(Stretch + "/RankTip/level"));
        Assert.Equal(RankInfo.GetNameByLevel(3), Text(Stretch + "/RankTip/nextviplevel"));
        // The new rank's first-time reward (the reward table's 240).
        Assert.Equal("[00FF00]军费x50", Text(Stretch + "/RankTip/firstreward"));
        Click(Stretch + "/RankTip/CertainBtn");
        Assert.False(Shown(Stretch + "/RankTip"));

        Click(Result + "/Button/Win/Home");
        Assert.True(FramesUntil(() => FightCtrl.instance == null && Shown(Rows + "/player1")));
        Player.Frames(120);
        Assert.False(Shown(Stretch + "/RankTip"));
    }

    /// <summary>The random tab takes the search's price as the fight screen does (the reply to
    /// the price asked, message 15) and its button pays for a search.</summary>
    [Fact]
    public void TheRandomTabShowsTheSearchPriceAndItsButtonPaysForASearch()
    {
        LogInToTheHomeBase();
        OpenTheRankSearch();
        Click(Panel + "/Middle/RandomPlayerBtn");
        Assert.True(FramesUntil(() => Shown(Random + "/FightBtn")));
        Assert.Equal("随机搜索", Text(Panel + "/Middle/Title"));
        Assert.False(Shown(Panel + "/Middle/Main"));
        Assert.Equal("150", Text(Random + "/FightBtn/Num"));
        Assert.Equal(Color.green, GameObject.Find(Random + "/FightBtn/Num").GetComponent<UILabel>().color);
        Assert.Equal("jingkuang", GameObject.Find(Random + "/FightBtn/icon").GetComponent<UISprite>().spriteName);

        Click(Random + "/FightBtn");
        Assert.True(FramesUntil(() => Shown(Fight + "/changetarget")));
        Assert.True(FramesUntil(() => Text(Fight + "/hasresource/jingnum") == "149,850"));
    }

    /// <summary>Short of the price (state 0), the tab shows the first cost in red, and its button
    /// tells the first shortfall (gas here) and searches nothing; short of gold, it offers the
    /// recharge, which closes the list for the VIP panel.</summary>
    [Fact]
    public void ShortOfThePriceTheRandomTabRefusesWithTheFirstShortfall()
    {
        LogInToTheHomeBase();
        OpenTheRankSearch();
        Click(Panel + "/Middle/RandomPlayerBtn");
        Assert.True(FramesUntil(() => Shown(Random + "/FightBtn")));

        RpcDispatch.RpcClientPvpNext(Price(0, 300, 20, 0, false));
        Assert.Equal("300", Text(Random + "/FightBtn/Num"));
        Assert.Equal("qikuang", GameObject.Find(Random + "/FightBtn/icon").GetComponent<UISprite>().spriteName);
        Assert.Equal(Color.red, GameObject.Find(Random + "/FightBtn/Num").GetComponent<UILabel>().color);
        Click(Random + "/FightBtn");
        Assert.Equal("天然气不足300", TipText());
        Player.Frames(60);
        Assert.True(FightCtrl.instance == null);

        RpcDispatch.RpcClientPvpNext(Price(0, 0, 20, 0, false));
        Click(Random + "/FightBtn");
        Assert.Equal("军费不足!", Text(Dialog + "/Title"));
        Click(Dialog + "/BtSure");
        Assert.True(FramesUntil(() => Shown(Stretch + "/VipPanel") && !Shown(Panel)));
        Assert.True(FightCtrl.instance == null);
    }

    /// <summary>The reply to a price asked: [[{cash, mine, gold, dark}, 1 payable or 0]].</summary>
    static List<object> Price(int cash, int mine, int gold, int dark, bool payable)
    {
        Dictionary<string, object> cost = new Dictionary<string, object> { { "cash", cash }, { "mine", mine }, { "gold", gold }, { "dark", dark } };
        return new List<object> { new List<object> { cost, payable ? 1 : 0 } };
    }

    public new void Dispose()
    {
        foreach (OtherPlayer p in others)
            p.Dispose();
        base.Dispose();
    }
}
