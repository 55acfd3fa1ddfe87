// Game server stand-in: space, the stars of the space table of Database.sql (a resource each,
// cash, mine or dark, which the client shows as gas, crystal and dark matter, yielding its
// productivity every 100 seconds), which players occupy by a fight (kuangzhan) and collect from.
// Calls: 2090 the stars (push 2090 {id: {owner uid or 0, name: the owner's, type, productivity,
// startT: when it began to yield for its owner}}); 2091 the transmit points (push 2091 [points,
// seconds to the next]: ten at most, one spent on each fight for a star, one back every hour);
// 2092 [star] gives the player's star up, 2093 [star] collects what it yielded (an hour after the
// last time at the soonest), each answered by push 2092 [star, its info]; 2094 [number] buys
// points at 10 gold each, up to ten. The fight: TcpRpc message 21 [star] answered by 16: for a free
// star [star, own army, its garrison: the base of the star's mapFile (fuben_pline)], for another
// player's [star, own army, the holder's base, battle id, powers]. Its end (7, after the fight
// events 6 that Fights.cs records) is answered by 17 [soldiers sent by type, 1 won or 0 lost,
// crystal, gas, dark matter taken, percent destroyed]: half the base destroyed (buildings counted
// by size times level, as the client counts) wins the star, with what it yielded since its holder
// last collected; a player holds one star (SpaceConsts.MAX_OCCUPY), so the one he held before is
// given up. Soldiers that fell are lost. A fight for another player's star ends in a battle report
// in both players' mail (Reports.cs), whose replay may be shared.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

internal sealed partial class Player
{
    /// <summary>Space: the star held (0 none) and since when it yields for him; transmit points
    /// spent and not back yet, and when the next one started coming back.</summary>
    public int SpaceStar, SpaceStarSince, SpacePointsSpent, SpacePointsSince;
}

internal sealed partial class GameSession
{
    const int MSG_START_KUANGZHAN = 21;
    const int TO_KUANGZHAN = 16, TO_KUANGZHAN_END = 17;
    const int C_SPACE_STARS = 2090, C_TRANSMIT_POINT = 2091, C_UPDATE_STAR = 2092;
    const int MaxTransmitPoints = 10, PointBackSeconds = 3600, PointGold = 10, CollectSeconds = 3600, YieldSeconds = 100;

    /// <summary>A star of the space table: its resource, yield, name and the base of its mapFile.</summary>
    sealed class SpaceStarRow
    {
        public int Id, Productivity;
        public string Type, Name;
        public readonly List<Building> Base = new List<Building>();
    }

    static SortedDictionary<int, SpaceStarRow> spaceStars;

    /// <summary>The stars, read from Database.sql (space, space_star_name, fuben_pline).</summary>
    static SortedDictionary<int, SpaceStarRow> SpaceStars()
    {
        lock (typeof(SpaceStarRow))
        {
            if (spaceStars != null)
                return spaceStars;
            spaceStars = new SortedDictionary<int, SpaceStarRow>();
            using (SqliteConnection db = GameData.OpenDatabase())
            {
                if (db == null)
                    return spaceStars;
                Dictionary<int, string> mapFiles = new Dictionary<int, string>();
                SqliteCommand stars = db.CreateCommand();
                stars.CommandText = "select s.id, s.type, s.productivity, s.mapFile, n.CashName, n.MineName, n.DarkName from space s left join space_star_name n on n.ID = s.name order by s.id";
                using (SqliteDataReader r = stars.ExecuteReader())
                {
                    while (r.Read())
                    {
                        SpaceStarRow row = new SpaceStarRow { Id = r.GetInt32(0), Type = r.GetString(1), Productivity = r.GetInt32(2) };
                        int nameColumn = row.Type == "cash" ? 4 : row.Type == "mine" ? 5 : 6;
                        row.Name = r.IsDBNull(nameColumn) ? string.Empty : r.GetString(nameColumn);
                        mapFiles[row.Id] = r.GetString(3);
                        spaceStars[row.Id] = row;
                    }
                }
                foreach (SpaceStarRow row in spaceStars.Values)
                {
                    SqliteCommand lines = db.CreateCommand();
                    lines.CommandText = "select id, coordinate, building_id from fuben_pline where fubenName = $file order by id";
                    lines.Parameters.AddWithValue("$file", mapFiles[row.Id]);
                    using (SqliteDataReader r = lines.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            string[] at = r.GetString(1).Trim('[', ']').Split(',');
                            string[] id = r.GetString(2).Split('_');
                            row.Base.Add(new Building
                            {
                                Uid = r.GetInt32(0).ToString(), Type = id[0], Level = int.Parse(id[1]),
                                X = int.Parse(at[0].Trim()), Y = int.Parse(at[1].Trim()),
                            });
                        }
                    }
                }
            }
            return spaceStars;
        }
    }

    /// <summary>The player holding a star, or null.</summary>
    Player HolderOf(int star)
    {
        return server.accounts.AllPlayers().Find(p => p.SpaceStar == star);
    }

    /// <summary>A star as SpaceDataManager reads it.</summary>
    Dictionary<string, object> StarInfo(SpaceStarRow row)
    {
        Player holder = HolderOf(row.Id);
        return new Dictionary<string, object>
        {
            { "owner", holder == null ? 0 : holder.Uid }, { "name", holder == null ? string.Empty : holder.Nickname },
            { "type", row.Type }, { "productivity", row.Productivity }, { "startT", holder == null ? 0 : holder.SpaceStarSince },
        };
    }

    /// <summary>What a held star yielded since its holder last collected: [crystal, gas, dark matter].</summary>
    static int[] StarYield(SpaceStarRow row, Player holder, int now)
    {
        int amount = row.Productivity * Math.Max(0, now - holder.SpaceStarSince) / YieldSeconds;
        return new[] { row.Type == "mine" ? amount : 0, row.Type == "cash" ? amount : 0, row.Type == "dark" ? amount : 0 };
    }

    /// <summary>A star's change, to the player and to the other players connected.</summary>
    void PushStar(SpaceStarRow row)
    {
        List<object> update = new List<object> { row.Id, StarInfo(row) };
        List<GameSession> all;
        lock (server.sessions)
            all = new List<GameSession>(server.sessions);
        foreach (GameSession s in all)
            if (s == this || s.player != null)
                s.Push(C_UPDATE_STAR, update);
    }

    [Call(C_SPACE_STARS)]
    void PushSpaceStars(List<object> args, int now)
    {
        Dictionary<string, object> stars = new Dictionary<string, object>();
        foreach (SpaceStarRow row in SpaceStars().Values)
            stars[row.Id.ToString()] = StarInfo(row);
        Push(C_SPACE_STARS, stars);
    }

    /// <summary>Gives back the points whose hour has passed.</summary>
    void SettlePoints(int now)
    {
        if (player.SpacePointsSpent <= 0)
            return;
        int back = Math.Min(player.SpacePointsSpent, (now - player.SpacePointsSince) / PointBackSeconds);
        player.SpacePointsSpent -= back;
        player.SpacePointsSince += back * PointBackSeconds;
    }

    [Call(C_TRANSMIT_POINT)]
    void PushTransmitPoints(List<object> args, int now)
    {
        SettlePoints(now);
        int left = player.SpacePointsSpent > 0 ? PointBackSeconds - (now - player.SpacePointsSince) : 0;
        Push(C_TRANSMIT_POINT, new List<object> { MaxTransmitPoints - player.SpacePointsSpent, left });
    }

    /// <summary>The star a call names: its id (a bare number the client sends), or the player's own
    /// when the call brings none.</summary>
    SpaceStarRow CalledStar(List<object> args)
    {
        int id = args.Count > 0 ? Convert.ToInt32(args[0]) : player.SpaceStar;
        SpaceStarRow row;
        if (id != player.SpaceStar || id <= 0 || !SpaceStars().TryGetValue(id, out row))
        {
            Tip("这不是您的星球");
            return null;
        }
        return row;
    }

    [Call(2092)]
    void GiveUpStar(List<object> args, int now)
    {
        SpaceStarRow row = CalledStar(args);
        if (row == null)
            return;
        player.SpaceStar = 0;
        player.SpaceStarSince = 0;
        PushStar(row);
    }

    [Call(2093)]
    void CollectStar(List<object> args, int now)
    {
        SpaceStarRow row = CalledStar(args);
        if (row == null)
            return;
        if (now - player.SpaceStarSince < CollectSeconds)
        {
            Tip("正在生产资源");
            return;
        }
        int[] got = StarYield(row, player, now);
        player.Mineral += got[0];
        player.Gas += got[1];
        player.Dark += got[2];
        player.SpaceStarSince = now;
        PushChange(got[0], got[1], 0, got[2]);
        PushStar(row);
    }

    [Call(2094)]
    void BuyTransmitPoints(List<object> args, int now)
    {
        SettlePoints(now);
        int n = args.Count > 0 ? Convert.ToInt32(args[0]) : 0;
        if (n < 1 || n > player.SpacePointsSpent)
        {
            Tip("不需要购买传送点");
            return;
        }
        if (!Pay(new[] { 0, 0, n * PointGold, 0 }, 0))
            return;
        player.SpacePointsSpent -= n;
    }

    /// <summary>The star being fought for (0 when none), its holder then, its fight (also
    /// Fights.cs's fight, which records its events) and the score of each building.</summary>
    int starFightId;
    Player starHolder;
    Fight starFight;
    Dictionary<string, int> starScores;

    [Message(MSG_START_KUANGZHAN)]
    void StartStarFight(object data, int now)
    {
        int id = Convert.ToInt32(data);
        SpaceStarRow row;
        if (fight != null || !SpaceStars().TryGetValue(id, out row))
        {
            Tip(fight != null ? "正在战斗中" : "星球不存在");
            return;
        }
        Player holder = HolderOf(id);
        SettlePoints(now);
        if (holder == player || player.Army.Count == 0 || player.SpacePointsSpent >= MaxTransmitPoints)
        {
            Tip(holder == player ? "这是您的星球" : player.Army.Count == 0 ? "您没有一兵一卒可以战斗" : "您的传送点数不足");
            return;
        }
        if (player.SpacePointsSpent++ == 0)
            player.SpacePointsSince = now;
        PushTransmitPoints(null, now);
        Fight f = new Fight { Stage = id };
        List<Building> buildings;
        if (holder == null)
        {
            buildings = row.Base;
            Dictionary<string, object> self = AttackSide(f);
            Dictionary<string, object> garrison = DefenceSide(f, buildings, row.Name, 1);
            send(TO_KUANGZHAN, new List<object> { id, self, garrison });
        }
        else
        {
            // What the star yielded may be taken (as SpaceStarInfo shows it, 可掠夺资源).
            int[] yielded = StarYield(row, holder, now);
            f.Opponent = holder;
            f.OpponentId = holder.Uid.ToString();
            f.BattleId = Guid.NewGuid().ToString("N");
            f.Cash = yielded[0];
            f.Mine = yielded[1];
            f.Dark = yielded[2];
            Dictionary<string, object> enemy;
            lock (holder)
            {
                buildings = new List<Building>(holder.Buildings.Values);
                enemy = DefenceSide(f, buildings, holder.Nickname, GameData.Level(holder.Exp));
            }
            Dictionary<string, object> self = AttackSide(f);
            int attack = 0, defence = 0;
            foreach (object o in (List<object>)self["soldierList"])
                attack += Convert.ToInt32(((Dictionary<string, object>)o)["hp"]);
            foreach (int hp in f.BuildingHp.Values)
                defence += hp;
            send(TO_KUANGZHAN, new List<object> { id, self, enemy, f.BattleId, attack, defence });
        }
        fight = starFight = f;
        starFightId = id;
        starHolder = holder;
        starScores = Scores(buildings);
    }

    /// <summary>The end of a fight for a star (message 7 while one runs): false when none runs.</summary>
    bool EndStarFight(int now)
    {
        Fight f = starFight;
        if (f == null || fight != f)
            return false;
        fight = null;
        starFight = null;
        SpaceStarRow row = SpaceStars()[starFightId];
        int percent = DestroyedPercent(f, starScores);
        bool win = percent >= 50 && HolderOf(row.Id) == starHolder;
        Dictionary<string, object> deployed = SentSoldiers(f);
        LoseTheDead(f);
        int[] got = new int[3];
        if (win)
        {
            SpaceStarRow held;
            if (player.SpaceStar > 0 && SpaceStars().TryGetValue(player.SpaceStar, out held))
            {
                player.SpaceStar = 0;
                PushStar(held);
            }
            if (starHolder != null)
                lock (starHolder)
                {
                    got = StarYield(row, starHolder, now);
                    starHolder.SpaceStar = 0;
                    starHolder.SpaceStarSince = 0;
                }
            player.SpaceStar = row.Id;
            player.SpaceStarSince = now;
            player.Mineral += got[0];
            player.Gas += got[1];
            player.Dark += got[2];
            PushChange(got[0], got[1], 0, got[2]);
            PushStar(row);
        }
        // A fight for another player's star ends in a battle report, as any fight against his base
        // (Reports.cs): its replay is kept and may be shared.
        if (starHolder != null)
            WriteFightReport(player, starHolder, f.OpponentId, starHolder.Nickname, f.BattleId, win, win ? 1 : 0, percent, got[0], got[1], got[2], 0, deployed, now);
        starHolder = null;
        send(TO_KUANGZHAN_END, new List<object> { deployed, win ? 1 : 0, got[0], got[1], got[2], percent });
        return true;
    }
}
