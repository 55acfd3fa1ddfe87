using System.Collections.Generic;

/// <summary>
/// The attacker's soldiers waiting to be deployed, one queue per type, the help (support) soldiers
/// apart, and the population count. Deployed soldiers of the attacker's own army take their
/// population from the round (AddRoundPopulation) and give it back when they die; a deploy is
/// allowed while GetCurRoundLeftPop() covers the soldier's population, and the round is full
/// (currRoundReachedMax) when the living deployed population reaches MaxRoundPopulation.
/// </summary>
public class SoldierDeployManager
{
    public Dictionary<string, DeploySoldierQueue> typeQueueMap = new Dictionary<string, DeploySoldierQueue>();
    public Dictionary<string, DeploySoldierQueue> helpTypeQueueMap = new Dictionary<string, DeploySoldierQueue>();

    public int MaxPopulation { get; set; }

    /// <summary>
    /// The population that may stand on the field at once: the army's population limit.
    /// </summary>
    public int MaxRoundPopulation
    {
        get { return MaxPopulation; }
    }

    // Population deployed over the fight, and the part of it still alive.
    public int roundDeployedPopulation;
    public int leftRoundDeployedPopulation;
    public bool currRoundReachedMax;

    static void Push(Dictionary<string, DeploySoldierQueue> map, string id, string type, int level, int hp)
    {
        DeploySoldierQueue queue;
        if (!map.TryGetValue(type, out queue))
        {
            int population = ArmyNatureInfo.GetInt(UtilString.GetIdFromTypeLevel(type, level), "population");
            queue = new DeploySoldierQueue(type, population);
            map[type] = queue;
        }
        queue.Push(new DeploySoldierData(id, type, level, hp));
    }

    static int Amount(Dictionary<string, DeploySoldierQueue> map, string type)
    {
        DeploySoldierQueue queue;
        if (type == null || !map.TryGetValue(type, out queue))
        {
            return 0;
        }
        return queue.Count();
    }

    static DeploySoldierData Pop(Dictionary<string, DeploySoldierQueue> map, string type)
    {
        DeploySoldierQueue queue;
        if (type == null || !map.TryGetValue(type, out queue))
        {
            return null;
        }
        return queue.Pop();
    }

    static Dictionary<string, int> AmountDict(Dictionary<string, DeploySoldierQueue> map)
    {
        Dictionary<string, int> dict = new Dictionary<string, int>();
        foreach (KeyValuePair<string, DeploySoldierQueue> kv in map)
        {
            if (kv.Value.Count() > 0)
            {
                dict[kv.Key] = kv.Value.Count();
            }
        }
        return dict;
    }

    static bool IsEmpty(Dictionary<string, DeploySoldierQueue> map)
    {
        foreach (DeploySoldierQueue queue in map.Values)
        {
            if (queue.Count() > 0)
            {
                return false;
            }
        }
        return true;
    }

    public void AddSoldier(string id, string type, int level, int hp)
    {
        Push(typeQueueMap, id, type, level, hp);
    }

    public void AddHelpSoldier(string id, string type, int level, int hp)
    {
        Push(helpTypeQueueMap, id, type, level, hp);
    }

    public int GetAmountByType(string type)
    {
        return Amount(typeQueueMap, type);
    }

    public int GetHelpAmountByType(string type)
    {
        return Amount(helpTypeQueueMap, type);
    }

    public DeploySoldierData PopSoldier(string type)
    {
        return Pop(typeQueueMap, type);
    }

    public DeploySoldierData PopHelpSoldier(string type)
    {
        return Pop(helpTypeQueueMap, type);
    }

    /// <summary>
    /// Type to number still waiting, for the soldier buttons; used-up types are left out.
    /// </summary>
    public Dictionary<string, int> GetTypeAmountDict()
    {
        return AmountDict(typeQueueMap);
    }

    public Dictionary<string, int> GetHelpTypeAmountDict()
    {
        return AmountDict(helpTypeQueueMap);
    }

    /// <summary>
    /// True when neither the army nor the help soldiers have anyone left to deploy.
    /// </summary>
    public bool HasNoMoreSoldier()
    {
        return IsEmpty(typeQueueMap) && IsEmpty(helpTypeQueueMap);
    }

    public bool HasNoMoreHelpSoldier()
    {
        return IsEmpty(helpTypeQueueMap);
    }

    public void AddRoundPopulation(int population)
    {
        roundDeployedPopulation += population;
        leftRoundDeployedPopulation += population;
        if (leftRoundDeployedPopulation >= MaxRoundPopulation)
        {
            currRoundReachedMax = true;
        }
    }

    /// <summary>
    /// Population still free this round, never below zero.
    /// </summary>
    public int GetCurRoundLeftPop()
    {
        int left = MaxRoundPopulation - leftRoundDeployedPopulation;
        return left < 0 ? 0 : left;
    }
}
