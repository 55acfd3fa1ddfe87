// Game server stand-in: the store payments and what they lead to. The client asks for an order code
// (call 1055) before it opens the store's pay window for a good of its store table
// (src/AndroidGoodsData.cs, as a real server shares it), and gets it (push 1049 [order code, good
// id]). The store's billing stand-in never completes a payment, so the store never tells the server
// of a paid order and nothing is credited: the money paid (Player.ChargedAmount) stays as it is,
// and with it the VIP level, which the server sends with the home base (push 1041).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

internal sealed partial class Player
{
    /// <summary>Orders handed out for store payments (none is ever paid).</summary>
    public int OrdersMade;
}

internal sealed partial class GameSession
{
    static readonly Regex StoreGoodRow = new Regex(@"tempdic\.Add\(""(\w+)""");
    static HashSet<string> storeGoods;

    /// <summary>The ids of the goods sold for money (the client's store table).</summary>
    static HashSet<string> StoreGoods()
    {
        lock (StoreGoodRow)
        {
            if (storeGoods == null)
            {
                storeGoods = new HashSet<string>();
                string path = GameData.SourceFile("AndroidGoodsData.cs");
                if (path != null)
                    foreach (Match m in StoreGoodRow.Matches(File.ReadAllText(path)))
                        storeGoods.Add(m.Groups[1].Value);
            }
            return storeGoods;
        }
    }

    /// <summary>[good id]: an order code for a payment of that good, [order code, good id].</summary>
    [Call(1055)]
    void OrderCode(List<object> args, int now)
    {
        string id = args.Count > 0 ? Convert.ToString(args[0]) : string.Empty;
        if (!StoreGoods().Contains(id))
        {
            server.Write("! order for a good that the store does not sell: " + id);
            return;
        }
        player.OrdersMade++;
        Push(1049, new List<object> { string.Format("{0}-{1}-{2}", player.Uid, now, player.OrdersMade), id });
    }

    /// <summary>The VIP state as VipCtrl.InitVipData reads it: the level that the money paid
    /// reaches and that money, and the VIP's free uses of the day (none used: the stand-in has no
    /// lottery, VIP builders or free arena fights) with when they start again.</summary>
    [AtHomeBase]
    void PushVipInfo(int now)
    {
        SettleDay(now);
        Push(1041, new List<object>
        {
            new Dictionary<string, object>
            {
                { "level", player.VipLevel() }, { "recharge_amount", player.ChargedAmount },
                { "free_lottery_cnt", 0 }, { "free_lottery_flush_time", player.DailyRefresh },
                { "free_builder_amount", 0 },
                { "free_arena_fight_cnt", 0 }, { "free_arena_flush_time", player.DailyRefresh },
            },
        });
    }
}
