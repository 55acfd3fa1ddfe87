// Game server stand-in: the super soldier event (activity 7, UniversSuperSoldier): research draws
// the soldier's cards by the draw bands of the client's table (src/UniversSuperSoldierData.cs: a
// single research by oneLottery, each of ten by tenLottery, a number from 1 to 100), and one card of
// each of the nine kinds trains one super soldier. The client reads the event's price and soldier
// only from the activity: the stand-in's event sells a research for 20 gold (ten for ten times as
// much, as the client shows it) and trains the super mecha s021, which no building trains.
using System;
using System.Collections.Generic;

internal sealed partial class Player
{
    /// <summary>The super soldier's cards held, by card id ("1" to "9").</summary>
    public readonly SortedDictionary<string, int> SuperSoldierCards = new SortedDictionary<string, int>(StringComparer.Ordinal);
}

internal sealed partial class GameSession
{
    const int ActivitySuperSoldier = 7, SuperSoldierResearchGold = 20;
    const string SuperSoldierType = "s021";

    static List<string> SuperSoldierCardIds()
    {
        List<string> ids = new List<string>(SourceTables.Get("UniversSuperSoldierData.cs").Keys);
        ids.Sort(string.CompareOrdinal);
        return ids;
    }

    /// <summary>The event in the activity list: this week, from its first second to its last.</summary>
    [Activity]
    void SuperSoldierActivity(Dictionary<string, object> list, int now)
    {
        List<object> fragments = new List<object>();
        foreach (string id in SuperSoldierCardIds())
        {
            int n;
            player.SuperSoldierCards.TryGetValue(id, out n);
            fragments.Add(new List<object> { id, n });
        }
        int have;
        player.Army.TryGetValue(SuperSoldierType, out have);
        int start = now - now % 86400, end = start + 7 * 86400 - 1;
        list[ActivitySuperSoldier.ToString()] = new Dictionary<string, object>
        {
            { "sort", 2 }, { "status", 1 }, { "destroy_time", end }, { "start_time", start }, { "create_time", start },
            { "end_time", end }, { "top", 0 }, { "name", "宇宙超级兵" }, { "desc", "研发收集碎片，集齐九种碎片训练超级兵" },
            { "channel_type", new List<object>() }, { "member", new List<object>() },
            { "data", new Dictionary<string, object>
                {
                    { "cost", new Dictionary<string, object> { { "gold", SuperSoldierResearchGold } } },
                    { "fragment", fragments },
                    { "soldier", new List<object> { new List<object> { SuperSoldierType, have } } },
                } },
            { "icon", string.Empty }, { "image", string.Empty }, { "show", 1 }, { "new", 0 },
        };
    }

    /// <summary>The card whose band of a draw table ("oneLottery" or "tenLottery") holds the number.</summary>
    static string DrawCard(string table, int number)
    {
        foreach (KeyValuePair<string, Dictionary<string, object>> card in SourceTables.Get("UniversSuperSoldierData.cs"))
        {
            List<object> band = SourceTables.List(card.Value, table);
            if (band.Count == 2 && number >= Convert.ToInt32(band[0]) && number <= Convert.ToInt32(band[1]))
                return card.Key;
        }
        return null;
    }

    /// <summary>[count]: one research or ten, paid in gold; the cards drawn, and the event again.</summary>
    [Call(1083)]
    void ResearchSuperSoldier(List<object> args, int now)
    {
        int count = Convert.ToInt32(args[0]);
        if (count != 1 && count != 10)
            return;
        if (!Pay(new[] { 0, 0, SuperSoldierResearchGold * count, 0 }, 0))
            return;
        for (int i = 0; i < count; i++)
        {
            int number;
            lock (random)
                number = random.Next(1, 101);
            string card = DrawCard(count == 1 ? "oneLottery" : "tenLottery", number);
            if (card == null)
                continue;
            int n;
            player.SuperSoldierCards.TryGetValue(card, out n);
            player.SuperSoldierCards[card] = n + 1;
        }
        PushActivities(now);
    }

    /// <summary>One card of each kind makes one super soldier, of level 1.</summary>
    [Call(1084)]
    void TrainSuperSoldier(List<object> args, int now)
    {
        List<string> cards = SuperSoldierCardIds();
        foreach (string id in cards)
        {
            int n;
            if (!player.SuperSoldierCards.TryGetValue(id, out n) || n <= 0)
            {
                Tip("您的碎片不足");
                return;
            }
        }
        foreach (string id in cards)
            player.SuperSoldierCards[id]--;
        AddSoldiers(SuperSoldierType, 1);
        // Its level (1: nothing researches it) goes with the soldiers' levels that the troops show.
        if (!player.SoldierLevels.ContainsKey(SuperSoldierType))
            player.SoldierLevels[SuperSoldierType] = 1;
        PushTrainInfo(now);
        PushActivities(now);
    }
}
