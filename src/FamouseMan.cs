/*
 * Drives a four-tab leaderboard panel. The four Get...Data methods parse a response dictionary
 * with "desc", "my_rank" and "rank_info" entries into static per-tab lists. Open builds a shared
 * pool of row objects once and redraws the tab held in curPos. A tab click goes through
 * ChangeRankList, which moves the highlight, sets curPos and calls OpenRankList. The static fields
 * outlive the component, and the live panel is reached through instance, which Awake sets. The
 * player's own fight score is computed locally from the soldier and weapon score tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FamouseMan : MonoBehaviour
{
    /// <summary>
    /// Tab identifiers. None is the starting value of curPos, so OpenRankList draws no list until a
    /// tab has been clicked.
    /// </summary>
    public enum TabPos
    {
        FightGadBtn = 0,
        ExploitBtn = 1,
        ArenaBtn = 2,
        AssemblyBtn = 3,
        None = 4,
    }

    public Transform fightGodBtn;
    public Transform exploitBtn;
    public Transform arenaBtn;
    public Transform assemblyBtn;
    public Transform scrollParentTr;
    public UIDraggableCamera leftScrollCamera;
    public UIDraggableCamera rightScrollCamera;
    public UILabel myRank;
    public UILabel myData;
    public UILabel markContext;

    /// <summary>
    /// Set in Awake. The static methods reach scene objects through it, and InitRankItems and the
    /// tab click handlers use it without a null check.
    /// </summary>
    private static FamouseMan instance;

    /// <summary>
    /// Pool of row transforms shared by the four tabs. InitRankItems builds it once and OnDestroy
    /// clears it.
    /// </summary>
    private static List<Transform> listItems = new List<Transform>();

    class ExploitRank
    {
        public static int myRank;
        public static int myExploit;

        public string nickName;
        public int exploit;
        public int uid;

        /// <summary>
        /// Each rank_info entry is a list shaped [uid, exploit, nickName]. The static myRank and
        /// myExploit hold the local player's values for the panel footer.
        /// </summary>
        public ExploitRank(object data)
        {
            List<System.Object> info = (List<System.Object>)data;
            uid = UtilMath.GetJsonInt(info[0]);
            exploit = UtilMath.GetJsonInt(info[1]);
            nickName = UtilMath.GetJsonString(info[2]);
        }
    }
    static List<ExploitRank> exploitData = new List<ExploitRank>();

    /// <summary>
    /// Entries are shaped [uid, fightNum, nickName]. myFgihtNum is filled by GetUserFightScore, not
    /// read from the response.
    /// </summary>
    class FightGod
    {
        public static int myRank;
        public static int myFgihtNum;

        public string nickName;
        public int fightNum;
        public int uid;

        public FightGod(object data)
        {
            List<System.Object> info = (List<System.Object>)data;
            uid = UtilMath.GetJsonInt(info[0]);
            fightNum = UtilMath.GetJsonInt(info[1]);
            nickName = UtilMath.GetJsonString(info[2]);
        }
    }

    static List<FightGod> fightGodData = new List<FightGod>();

    /// <summary>
    /// Entries are shaped [uid, nickName]. There is no score, so UpdateArena passes an empty third
    /// label.
    /// </summary>
    class ArenaRank
    {
        public static int myRank;

        public string nickName;
        public int uid;
        public int rank;

        public ArenaRank(object data)
        {
            List<System.Object> info = (List<System.Object>)data;
            uid = UtilMath.GetJsonInt(info[0]);
            nickName = UtilMath.GetJsonString(info[1]);
        }
    }

    static List<ArenaRank> arenaData = new List<ArenaRank>();

    /// <summary>
    /// Entries are shaped [uid, myNum, nickName], and myNum fills the third column.
    /// </summary>
    class AssemblyRank
    {
        public static int myRank;
        public static int myValue;

        public string nickName;
        public int uid;
        public int myNum;

        public AssemblyRank(object data)
        {
            List<System.Object> info = (List<System.Object>)data;
            uid = UtilMath.GetJsonInt(info[0]);
            myNum = UtilMath.GetJsonInt(info[1]);
            nickName = UtilMath.GetJsonString(info[2]);
        }
    }

    static List<AssemblyRank> assemblyData = new List<AssemblyRank>();

    public static string exploitDataIndex = "8";
    public static string fightGodDataIndex = "20";
    public static string arenaDataIndex = "22";
    public static string assemblyDataIndex = "23";

    private static string exploitDescText = string.Empty;
    private static string fightGodDescText = string.Empty;
    private static string arenaDescText = string.Empty;
    private static string assemblyDescText = string.Empty;

    /// <summary>
    /// The fill loop in InitRankItems runs while i &lt;= MaxRankNum, so 10 yields 11 rows, indices
    /// 0 to 10.
    /// </summary>
    private static int MaxRankNum = 10;

    /// <summary>
    /// These are static, so the selected tab and its highlighted button persist across Open calls.
    /// </summary>
    private static TabPos curPos = TabPos.None;
    private static Transform curActivedTabTr = null;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Both scroll viewports take the UI root camera as their source camera.
        Camera cam = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
        rightScrollCamera.GetComponent<UIViewport>().sourceCamera = cam;
        leftScrollCamera.GetComponent<UIViewport>().sourceCamera = cam;

        // Tab clicks are registered by each button's full hierarchy path.
        UIEventManager.RegisterClickEvent(fightGodBtn.GetFullPath(), OpenFightGod);
        UIEventManager.RegisterClickEvent(exploitBtn.GetFullPath(), OpenExploitRank);
        UIEventManager.RegisterClickEvent(arenaBtn.GetFullPath(), OpenArenaRank);
        UIEventManager.RegisterClickEvent(assemblyBtn.GetFullPath(), OpenAssemblyRank);
    }

    void OnDestroy()
    {
        // The rows live under this object, so the pool is emptied when it is destroyed. Otherwise
        // InitRankItems would see Count > 0 and keep the destroyed transforms.
        listItems.Clear();
    }

    /// <summary>
    /// Shows the panel, builds the rows on first use, and redraws the current tab from cached data.
    /// While curPos is still None, nothing is redrawn.
    /// </summary>
    public static void Open()
    {
        if (instance)
        {
            instance.gameObject.SetActive(true);
        }
        // InitRankItems needs instance, because it parents the rows under instance's
        // Right/ScrollParent.
        InitRankItems();
        OpenRankList();
    }

    /// <summary>
    /// With true, Open runs first, which already activates the panel, and SetActive(true) repeats
    /// it. With false the panel is only hidden and the cached data is kept.
    /// </summary>
    public static void ActiveSelf(bool active)
    {
        if (active)
            Open();
        if (instance)
            instance.gameObject.SetActive(active);
    }

    /// <summary>
    /// Instantiates rows named Famouse0 upward from the FamouseItem prefab and stacks them 45 units
    /// apart going down, so row 3 sits at y = -135. It returns at once if the pool already exists.
    /// </summary>
    static void InitRankItems()
    {
        if (listItems.Count > 0)
            return;

        Transform itemTr = null;
        for (int i = 0; i <= MaxRankNum; i++)
        {
            itemTr = UIManager.InstantiateToParent("UI/Rank/FamouseItem", instance.transform.Find("Right/ScrollParent").GetFullPath(),
                                                   string.Format("Famouse{0}", i));
            itemTr.localPosition = new Vector3(0, -(45 * i), 0);
            listItems.Add(itemTr);
        }
    }

    /// <summary>
    /// Dispatches to the current tab's redraw. TabPos.None matches no case and leaves the rows as
    /// they are.
    /// </summary>
    static void OpenRankList()
    {
        switch (curPos)
        {
            case TabPos.FightGadBtn:
                UpdateFightGod();
                break;
            case TabPos.ExploitBtn:
                UpdateExploit();
                break;
            case TabPos.ArenaBtn:
                UpdateArena();
                break;
            case TabPos.AssemblyBtn:
                UpdateAssembly();
                break;
        }
    }

    static void UpdateFightGod()
    {
        Transform tr = null;
        FightGod data = null;
        // Row i shows rank i + 1. With 4 entries, rows 0 to 3 are filled and the rest are hidden;
        // an empty list hides every row.
        for (int i = 0; i < listItems.Count; i++)
        {
            tr = listItems[i];
            if (i < fightGodData.Count)
            {
                data = fightGodData[i];
                tr.GetComponent<FamouseItem>().UpdateUI(instance.rightScrollCamera, (i + 1).ToString(), data.nickName, data.fightNum.ToString());
                tr.gameObject.SetActive(true);
            }
            else
            {
                tr.gameObject.SetActive(false);
            }
        }

        RefreshTitle("       名次            昵称              当前战力");
        instance.markContext.text = fightGodDescText;
        instance.leftScrollCamera.transform.localPosition = new Vector3(3000, 0, 0);
        // A myRank of 0 or below shows the unranked text instead of a number.
        instance.myRank.text = FightGod.myRank > 0 ? string.Format("我的排名：{0}", FightGod.myRank) : "我的排名：未上榜";
        instance.myData.text = string.Format("我的战斗力：{0}", FightGod.myFgihtNum);
    }

    static void UpdateExploit()
    {
        Transform tr = null;
        ExploitRank data = null;
        for (int i = 0; i < listItems.Count; i++)
        {
            tr = listItems[i];
            if (i < exploitData.Count)
            {
                data = exploitData[i];
                tr.GetComponent<FamouseItem>().UpdateUI(instance.rightScrollCamera, (i + 1).ToString(), data.nickName, data.exploit.ToString());
                tr.gameObject.SetActive(true);
            }
            else
            {
                tr.gameObject.SetActive(false);
            }
        }

        RefreshTitle("       名次            昵称                军功值");
        instance.markContext.text = exploitDescText;
        instance.leftScrollCamera.transform.localPosition = new Vector3(3000, 0, 0);
        instance.myRank.text = ExploitRank.myRank > 0 ? string.Format("我的排名：{0}", ExploitRank.myRank) : "我的排名：未上榜";
        instance.myData.text = string.Format("我的军功：{0}", ExploitRank.myExploit);
    }

    static void UpdateArena()
    {
        Transform tr = null;
        ArenaRank data = null;
        for (int i = 0; i < listItems.Count; i++)
        {
            tr = listItems[i];
            if (i < arenaData.Count)
            {
                data = arenaData[i];
                // Arena rows leave the third label empty because ArenaRank has no score.
                tr.GetComponent<FamouseItem>().UpdateUI(instance.rightScrollCamera, (i + 1).ToString(), data.nickName, string.Empty);
                tr.gameObject.SetActive(true);
            }
            else
            {
                tr.gameObject.SetActive(false);
            }
        }

        RefreshTitle("       名次             昵称");
        instance.markContext.text = arenaDescText;
        instance.leftScrollCamera.transform.localPosition = new Vector3(3000, 0, 0);
        instance.myRank.text = ArenaRank.myRank > 0 ? string.Format("我的排名：{0}", ArenaRank.myRank) : "我的排名：未上榜";
        instance.myData.text = string.Empty;
    }

    static void UpdateAssembly()
    {
        Transform tr = null;
        AssemblyRank data = null;
        for (int i = 0; i < listItems.Count; i++)
        {
            tr = listItems[i];
            if (i < assemblyData.Count)
            {
                data = assemblyData[i];
                tr.GetComponent<FamouseItem>().UpdateUI(instance.rightScrollCamera, (i + 1).ToString(), data.nickName, data.myNum.ToString());
                tr.gameObject.SetActive(true);
            }
            else
            {
                tr.gameObject.SetActive(false);
            }
        }

        RefreshTitle("       名次             昵称               人民币");
        instance.markContext.text = assemblyDescText;
        instance.leftScrollCamera.transform.localPosition = new Vector3(3000, 0, 0);
        instance.myRank.text = AssemblyRank.myRank > 0 ? string.Format("我的排名：{0}", AssemblyRank.myRank) : "我的排名：未上榜";
        instance.myData.text = string.Empty;
    }

    /// <summary>
    /// The title label carries the column headers. Nothing happens if there is no panel.
    /// </summary>
    static void RefreshTitle(string text)
    {
        if (null != instance)
            instance.transform.Find("Right/Title").GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// Each tab handler plays the click sound and then switches tabs. instance must exist, since
    /// its button transform is read.
    /// </summary>
    public static void OpenFightGod(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        ChangeRankList(TabPos.FightGadBtn, instance.fightGodBtn);
    }

    public static void OpenExploitRank(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        ChangeRankList(TabPos.ExploitBtn, instance.exploitBtn);
    }

    public static void OpenArenaRank(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        ChangeRankList(TabPos.ArenaBtn, instance.arenaBtn);
    }

    public static void OpenAssemblyRank(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        ChangeRankList(TabPos.AssemblyBtn, instance.assemblyBtn);
    }

    /// <summary>
    /// A click on the active tab is ignored, so the list is not redrawn. Otherwise the old button
    /// is unhighlighted (ActiveTabBtn ignores the null left by the first click) and the new one is
    /// highlighted. curPos must be set before OpenRankList, which dispatches on it.
    /// </summary>
    static void ChangeRankList(TabPos pos, Transform posTr)
    {
        if (curPos == pos)
            return;

        ActiveTabBtn(curActivedTabTr, false);

        curActivedTabTr = posTr;
        ActiveTabBtn(curActivedTabTr, true);

        curPos = pos;
        OpenRankList();
    }

    /// <summary>
    /// Shows Bg_Choosed and hides Bg_Unchoosed, or the reverse, so exactly one of the two
    /// backgrounds is visible.
    /// </summary>
    static void ActiveTabBtn(Transform tr, bool active)
    {
        if (!tr)
            return;
        tr.Find("Bg_Unchoosed").gameObject.SetActive(!active);
        tr.Find("Bg_Choosed").gameObject.SetActive(active);
    }

    public static void GetExploitData(LoginActivityBean reData)
    {
        Dictionary<string, System.Object> retmp = reData.data;
        // Data is always stored, but the list is redrawn only if the panel is visible on this
        // tab. Otherwise it is drawn when the tab is next shown.
        exploitDescText = (string)retmp["desc"];
        ExploitRank.myRank = Convert.ToInt32(retmp["my_rank"]);
        ExploitRank.myExploit = UserData.Instance != null? UserData.Instance.Jungong : 0;

        var rank_info = (List<object>)retmp["rank_info"];
        // The list is cleared before filling, so each response replaces the previous ranking
        // instead of adding to it.
        exploitData.Clear();
        foreach (object el in rank_info)
        {
            exploitData.Add(new ExploitRank(el));
        }

        if (instance != null && instance.transform.gameObject.activeInHierarchy && curPos == TabPos.ExploitBtn)
            UpdateExploit();
    }

    /// <summary>
    /// Same flow as GetExploitData, except that the player's own value is computed by
    /// GetUserFightScore rather than read from the response.
    /// </summary>
    public static void GetFightGodData(LoginActivityBean reData)
    {
        Dictionary<string, System.Object> retmp = reData.data;
        fightGodDescText = (string)retmp["desc"];
        FightGod.myRank = Convert.ToInt32(retmp["my_rank"]);
        FightGod.myFgihtNum = GetUserFightScore();

        var rank_info = (List<object>)retmp["rank_info"];
        fightGodData.Clear();
        foreach (object el in rank_info)
        {
            fightGodData.Add(new FightGod(el));
        }

        if (instance != null && instance.transform.gameObject.activeInHierarchy && curPos == TabPos.FightGadBtn)
            UpdateFightGod();
    }

    /// <summary>
    /// Fight score is the army score plus the score of the armed weapons of the four use types.
    /// </summary>
    private static int GetUserFightScore()
    {
        return GetUserArmyScore() + GetUserWeaponScore();
    }

    /// <summary>
    /// Adds the "score" column of WeaponScoreData for each weapon, keyed by GetWeaponScoreID of its
    /// id. An empty dictionary gives 0.
    /// </summary>
    private static int CountWeaponScore(Dictionary<string, WeaponDataStructure.Weapon> dic)
    {
        int weaponScore = 0;
        foreach (var el in dic)
        {
            weaponScore += Convert.ToInt32(WeaponScoreData.GetValueByKey(GetWeaponScoreID(el.Value.id), "score"));
        }
        return weaponScore;
    }

    /// <summary>
    /// Builds a score key from the weapon's quanlity column followed by the id's suffix from the
    /// last underscore, underscore included. For example, id "w_12" with quanlity 3 gives "3_12". A
    /// null or empty id gives an empty string.
    /// </summary>
    public static string GetWeaponScoreID(string id)
    {
        if (string.IsNullOrEmpty(id))
            return string.Empty;

        DataRow row = DataManager.GetTable<TableWeapon>().GetRow(id);
        int quality = Convert.ToInt32(row["quanlity"]);
        int start = id.LastIndexOf('_');
        string scoreID = quality + id.Substring(start);
        return scoreID;
    }

    private static int GetUserWeaponScore()
    {
        int weaponScore = 0;
        
        weaponScore += CountWeaponScore(WeaponSystem.GetWeaponData().GetArmedWeapons(WeaponDataStructure.UseType.AirPlane));
        weaponScore += CountWeaponScore(WeaponSystem.GetWeaponData().GetArmedWeapons(WeaponDataStructure.UseType.Building));
        weaponScore += CountWeaponScore(WeaponSystem.GetWeaponData().GetArmedWeapons(WeaponDataStructure.UseType.Mecha));
        weaponScore += CountWeaponScore(WeaponSystem.GetWeaponData().GetArmedWeapons(WeaponDataStructure.UseType.Soldier));

        return weaponScore;
    }

    /// <summary>
    /// For each soldier type, looks up the score keyed by the type plus a two-digit level and
    /// multiplies it by the owned amount. For example, type "s" at level 5 with amount 4 uses key
    /// "s_05" and adds 4 times its score. Levels of 0 or below count as 1, and levels of 10 or more
    /// are written without padding.
    /// </summary>
    public static int GetUserArmyScore()
    {
        int armyScore = 0;
        foreach (var el in SoldierUtil.GetSoldierTypeAmountMap())
        {
            int level = UserData.Instance.GetSoldierLevel(el.Key);
            level = level <= 0 ? 1 : UserData.Instance.GetSoldierLevel(el.Key);
            string strLevel = level > 9 ? level.ToString() : "0" + level.ToString();
            string id = el.Key + "_" + strLevel;
            int score = Convert.ToInt32(ArmyScoreData.GetValueByKey(id, "score"));
            armyScore += score * el.Value;
        }
        return armyScore;
    }

    /// <summary>
    /// Same flow as the other handlers, but it stores no personal value because arena entries carry
    /// no score.
    /// </summary>
    public static void GetArenaData(LoginActivityBean reData)
    {
        Dictionary<string, System.Object> retmp = reData.data;
        arenaDescText = (string)retmp["desc"];
        ArenaRank.myRank = Convert.ToInt32(retmp["my_rank"]);

        var rank_info = (List<object>)retmp["rank_info"];
        arenaData.Clear();
        foreach (object el in rank_info)
        {
            arenaData.Add(new ArenaRank(el));
        }

        if (instance != null && instance.transform.gameObject.activeInHierarchy && curPos == TabPos.ArenaBtn)
            UpdateArena();
    }

    /// <summary>
    /// Same flow again; UpdateAssembly clears myData, so no personal value is shown for this tab.
    /// </summary>
    public static void GetAssemblyData(LoginActivityBean reData)
    {
        Dictionary<string, System.Object> retmp = reData.data;
        assemblyDescText = (string)retmp["desc"];
        AssemblyRank.myRank = Convert.ToInt32(retmp["my_rank"]);
        var rank_info = (List<object>)retmp["rank_info"];
        assemblyData.Clear();
        foreach (object el in rank_info)
        {
            assemblyData.Add(new AssemblyRank(el));
        }

        if (instance != null && instance.transform.gameObject.activeInHierarchy && curPos == TabPos.AssemblyBtn)
            UpdateAssembly();
    }
}
