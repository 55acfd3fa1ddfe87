using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's own state, as the server last sent it: resources, experience, military merit,
/// alliance, shield time, the building queue, and the soldiers' levels and numbers. Main adds it
/// as a module when the home base is built (InitSceneMain).
///
/// The server sends the user data as [ { key: value, ... } ] with any of the keys "nickname",
/// "exp", "jungong", "gold" (military funds), "cash" (mineral), "mine" (gas), "dark" (dark
/// matter), "protect_time", "league_id", "title" and "building_amount" (how many buildings the
/// base has, which the loading counts up to). S2CUpdateUserData takes the values as they are now,
/// S2CBaseDataChange takes amounts to add to them.
/// </summary>
public class UserData : MonoBehaviour
{
    public const string KEY_NICKNAME = "nickname";
    public const string KEY_EXP = "exp";
    public const string KEY_JUNGONG = "jungong";
    public const string KEY_GOLD = "gold";
    public const string KEY_MINERAL = "cash";
    public const string KEY_GAS = "mine";
    public const string KEY_DARK = "dark";
    public const string KEY_PROTECT_TIME = "protect_time";
    public const string KEY_LEAGUE_ID = "league_id";
    public const string KEY_TITLE = "title";
    public const string KEY_BUILDING_AMOUNT = "building_amount";

    /// <summary>LeagueId of a player in no alliance.</summary>
    public const int NO_LEAGUE = -1;

    private static UserData instance = null;
    public static UserData Instance
    {
        get { return instance; }
    }

    private static int userID = 0;
    private static int totalBuildingAmount = 0;
    /// <summary>
    /// User data that came before the module was added, taken over in Awake.
    /// </summary>
    private static Dictionary<string, object> pendingData = null;

    public string Nickname { get; set; }
    public int Exp { get; set; }
    public int Jungong { get; set; }
    public int Gold { get; set; }
    public int Mineral { get; set; }
    public int Gas { get; set; }
    public int DarkMatter { get; set; }
    /// <summary>Server time at which the shield ends.</summary>
    public int Protecttime { get; set; }
    public int LeagueId { get; set; }
    public AllianceConsts.AllianceTitle Title { get; set; }

    /// <summary>Build queue: places in use and places owned.</summary>
    public int ProductUsedList { get; set; }
    public int ProductTotalList { get; set; }

    /// <summary>Soldier type to its researched level: 0 still locked, -1 not available yet.</summary>
    public Dictionary<string, int> unlockSoldierMap = new Dictionary<string, int>();
    /// <summary>Soldier type to the number the player has.</summary>
    private Dictionary<string, int> armyMap = new Dictionary<string, int>();

    void Awake()
    {
        instance = this;
        LeagueId = NO_LEAGUE;
        if (pendingData != null)
        {
            ApplyUserData(pendingData, false);
            pendingData = null;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public static void SetUserID(int id)
    {
        userID = id;
    }

    public static int GetUserID()
    {
        return userID;
    }

    public static int GetTotalBuildingAmount()
    {
        return totalBuildingAmount;
    }

    public int GetMineral()
    {
        return Mineral;
    }

    public int GetGas()
    {
        return Gas;
    }

    public int GetDarkMatter()
    {
        return DarkMatter;
    }

    /// <summary>
    /// Server push of the user data (values as they are now).
    /// </summary>
    public static void S2CUpdateUserData(object json)
    {
        Dictionary<string, object> data = GetDataMap(json);
        if (data == null)
            return;
        if (data.ContainsKey(KEY_BUILDING_AMOUNT))
            totalBuildingAmount = Convert.ToInt32(data[KEY_BUILDING_AMOUNT]);
        if (instance == null)
        {
            pendingData = data;
            return;
        }
        instance.ApplyUserData(data, false);
        OnUserDataChanged();
    }

    /// <summary>
    /// Server push of a change of the base data: the amounts to add (negative to take away).
    /// </summary>
    public static void S2CBaseDataChange(object json)
    {
        Dictionary<string, object> data = GetDataMap(json);
        if (data == null || instance == null)
            return;
        instance.ApplyUserData(data, true);
        OnUserDataChanged();
    }

    /// <summary>
    /// Server push of the player's alliance: [ { "league_id": id or -1, "title": title } ].
    /// </summary>
    public static void UpdateUserAllianceInfo(object json)
    {
        Dictionary<string, object> data = GetDataMap(json);
        if (data == null || instance == null)
            return;
        if (data.ContainsKey(KEY_LEAGUE_ID))
            instance.LeagueId = Convert.ToInt32(data[KEY_LEAGUE_ID]);
        if (data.ContainsKey(KEY_TITLE))
            instance.Title = (AllianceConsts.AllianceTitle)Convert.ToByte(data[KEY_TITLE]);
    }

    /// <summary>
    /// Server push of the shield's end: [ server time ].
    /// </summary>
    public static void SetProtectTime(object json)
    {
        List<object> list = json as List<object>;
        if (list == null || list.Count == 0 || instance == null)
            return;
        instance.Protecttime = Convert.ToInt32(list[0]);
        if (IsMainInfoOpen())
            MainInfo.UpdateProtectTime(null);
    }

    /// <summary>
    /// Server push of the build queue: [ places in use, places owned ].
    /// </summary>
    public static void SetProductList(object json)
    {
        List<object> list = json as List<object>;
        if (list == null || list.Count < 2 || instance == null)
            return;
        instance.ProductUsedList = Convert.ToInt32(list[0]);
        instance.ProductTotalList = Convert.ToInt32(list[1]);
        MainInfo.UpdateProductList(instance.ProductUsedList, instance.ProductTotalList);
    }

    static Dictionary<string, object> GetDataMap(object json)
    {
        List<object> list = json as List<object>;
        if (list != null && list.Count > 0)
            return list[0] as Dictionary<string, object>;
        return json as Dictionary<string, object>;
    }

    void ApplyUserData(Dictionary<string, object> data, bool isChange)
    {
        if (data.ContainsKey(KEY_NICKNAME))
            Nickname = (string)data[KEY_NICKNAME];
        Exp = ReadInt(data, KEY_EXP, Exp, isChange);
        Jungong = ReadInt(data, KEY_JUNGONG, Jungong, isChange);
        Gold = ReadInt(data, KEY_GOLD, Gold, isChange);
        Mineral = ReadInt(data, KEY_MINERAL, Mineral, isChange);
        Gas = ReadInt(data, KEY_GAS, Gas, isChange);
        DarkMatter = ReadInt(data, KEY_DARK, DarkMatter, isChange);
        Protecttime = ReadInt(data, KEY_PROTECT_TIME, Protecttime, false);
        LeagueId = ReadInt(data, KEY_LEAGUE_ID, LeagueId, false);
        if (data.ContainsKey(KEY_TITLE))
            Title = (AllianceConsts.AllianceTitle)Convert.ToByte(data[KEY_TITLE]);
        // The rank tip when the merit has raised the rank since the values saved last time.
        ExtraTipCtrl.ShowExpJunGong(Exp, Jungong);
    }

    static int ReadInt(Dictionary<string, object> data, string key, int current, bool isChange)
    {
        object value;
        if (!data.TryGetValue(key, out value) || value == null)
            return current;
        int read = Convert.ToInt32(value);
        return isChange ? current + read : read;
    }

    static void OnUserDataChanged()
    {
        CityBuildingCtrl.UpdateResourceBuildingsState();
        if (IsMainInfoOpen())
            MainInfo.Refresh();
    }

    /// <summary>
    /// The main info panel shows the user data once the home base has opened it (data also comes
    /// while loading, before it exists).
    /// </summary>
    static bool IsMainInfoOpen()
    {
        return UIManager.GetUITransform(UIMainInfo.PATH_MAIN_INFO_PANEL) != null;
    }

    /// <summary>
    /// The researched levels from the server: { soldier type: level }.
    /// </summary>
    public void InitUnlockSoldierMap(object json)
    {
        unlockSoldierMap.Clear();
        Dictionary<string, object> map = json as Dictionary<string, object>;
        if (map == null)
            return;
        foreach (KeyValuePair<string, object> kvp in map)
            unlockSoldierMap[kvp.Key] = Convert.ToInt32(kvp.Value);
    }

    /// <summary>
    /// The soldiers the player has, from the server: { soldier type: number }.
    /// </summary>
    public void InitArmyMap(object json)
    {
        armyMap.Clear();
        Dictionary<string, object> map = json as Dictionary<string, object>;
        if (map == null)
            return;
        foreach (KeyValuePair<string, object> kvp in map)
            armyMap[kvp.Key] = Convert.ToInt32(kvp.Value);
    }

    /// <summary>
    /// The soldiers the player has, soldier type to number (the chat's troop donation list).
    /// </summary>
    public Hashtable GetSoldiers()
    {
        return new Hashtable(armyMap);
    }

    /// <summary>
    /// The researched level of a soldier type; 0 (locked) for a type the server did not list.
    /// </summary>
    public int GetSoldierLevel(string soldierType)
    {
        int level;
        return unlockSoldierMap.TryGetValue(soldierType, out level) ? level : 0;
    }

    /// <summary>
    /// Whether the player may train the type: UnLocked once researched to level 1, Locked at
    /// level 0, UnActive while not available.
    /// </summary>
    public SoldierState GetCustSoldierState(string soldierType)
    {
        int level = GetSoldierLevel(soldierType);
        if (level > 0)
            return SoldierState.UnLocked;
        return level == 0 ? SoldierState.Locked : SoldierState.UnActive;
    }

    /// <summary>
    /// Population taken by the soldiers the player has (each type counts its level-1 population).
    /// </summary>
    public int GetCurPopulation()
    {
        int population = 0;
        foreach (KeyValuePair<string, int> kvp in armyMap)
            population += kvp.Value * ArmyNatureInfo.GetPopulation(UtilString.GetIdFromTypeLevel(kvp.Key, 1));
        return population;
    }

    /// <summary>
    /// Population the base holds: the capacity of its population buildings, raised by the VIP
    /// level's free population percent.
    /// </summary>
    public int GetMaxPopulation()
    {
        int capacity = 0;
        if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.KeyBuildings != null)
        {
            foreach (BuildingBase building in CityBuildingCtrl.Instance.KeyBuildings.Values)
            {
                if (building.CapacityType == CapacityType.Population)
                    capacity += building.Capacity;
            }
        }
        return (int)(capacity * (1f + VipInfo.GetFreePopulationPercent(VipCtrl.vipLevel)));
    }

    /// <summary>
    /// Checks a cost [mineral, gas, gold, dark matter] against what the player has. Short of gold,
    /// it offers the shop through onInsufficientGold; short of mineral or gas (with the gold
    /// enough), it offers to pay the missing part in gold through onInsufficientRes, whose args
    /// are an ArrayList holding that gold; short of dark matter, it says so. True if all is there.
    /// </summary>
    public bool IsSufficientResources(List<int> cost, AlertDialog.Control onInsufficientRes, AlertDialog.Control onInsufficientGold)
    {
        int needMineral = GetCost(cost, 0);
        int needGas = GetCost(cost, 1);
        int needGold = GetCost(cost, 2);
        int needDark = GetCost(cost, 3);

        if (needGold > Gold)
        {
            AlertDialog.ShowDialog(onInsufficientGold, null, "军费不足!", string.Empty,
                new string[] { "去充值", "取消" }, AlertDialog.Style.Welcome);
            return false;
        }

        if (needDark > DarkMatter)
        {
            AlertDialog.ShowDialog(null, null, "提示", "暗物质不足!", new string[] { "确定" }, AlertDialog.Style.UnEnough);
            return false;
        }

        int lackMineral = Math.Max(0, needMineral - Mineral);
        int lackGas = Math.Max(0, needGas - Gas);
        if (lackMineral == 0 && lackGas == 0)
            return true;

        int gold = UtilMath.ConvertMineralToGold(lackMineral) + UtilMath.ConvertGasToGold(lackGas);
        AlertDialog.ShowDialog(onInsufficientRes, new ArrayList() { gold }, "资源不足",
            string.Format("是否花费{0}军费补足资源", UtilString.FormatGreen(gold.ToString())),
            new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        return false;
    }

    /// <summary>
    /// True (and says so through callback) if the mineral or gas of a cost [mineral, gas, ...] is
    /// more than the base's storage can hold, so it could never be gathered.
    /// </summary>
    public bool IsExceedResourceLimit(List<int> cost, AlertDialog.Control callback)
    {
        bool exceed = GetCost(cost, 0) > CityBuildingCtrl.GetMineralTotalCapacity()
            || GetCost(cost, 1) > CityBuildingCtrl.GetGasTotalCapacity();
        if (exceed)
        {
            AlertDialog.ShowDialog(callback, null, "提示", "资源超过仓库上限，请先升级仓库!",
                new string[] { "确定" }, AlertDialog.Style.UnEnough);
        }
        return exceed;
    }

    static int GetCost(List<int> cost, int index)
    {
        return cost != null && index < cost.Count ? cost[index] : 0;
    }

    /// <summary>
    /// isDelete (back to login) forgets the player; otherwise (going to a fight) all is kept for
    /// the way back.
    /// </summary>
    public void Clear(bool isDelete)
    {
        if (!isDelete)
            return;
        Nickname = null;
        Exp = 0;
        Jungong = 0;
        Gold = 0;
        Mineral = 0;
        Gas = 0;
        DarkMatter = 0;
        Protecttime = 0;
        LeagueId = NO_LEAGUE;
        Title = AllianceConsts.AllianceTitle.Member;
        ProductUsedList = 0;
        ProductTotalList = 0;
        unlockSoldierMap.Clear();
        armyMap.Clear();
        totalBuildingAmount = 0;
        pendingData = null;
    }
}
