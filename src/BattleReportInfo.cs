/*
 * Shows a panel that lists unread battle mails in which the local user was not the initiating
 * side, and totals a value taken from those reports. The static Open and Active methods find or
 * create the panel and then call InitList, which runs the OnInitList coroutine on the Instance
 * that Awake registered. The coroutine walks Email.GetSortMailList(Email.EmailsBattle) and adds
 * one grid item per qualifying mail through AddReportItem. It writes the summed return values into
 * the JunGong label, then CallReadEmail sends one RPC 1020 for each mail key it collected. Each
 * mail's "details" map is read by taking its first key and casting that value to a list whose
 * fixed positions hold the time, user keys, names, rank ids and points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleReportInfo : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; InitList starts the coroutine through it, so InitList does nothing until
    /// some instance has woken.
    /// </summary>
    public static BattleReportInfo Instance;
    /// <summary>
    /// Root of the panel. It is null until Active finds or instantiates the panel, and it is null
    /// again after Clear destroys it.
    /// </summary>
    public static Transform BattleReportInfoTr;//BattleReportInfo Panel;

    /// <summary>
    /// Items get a draggable camera only when the count passed to AddReportItem is greater than
    /// this value: with 5 new reports the list can be dragged, with 4 it cannot.
    /// </summary>
    public static int ScrollMinAmount = 4;//超过4个 就 scroll
    /// <summary>
    /// Static flag, so Open acts only on its first call in the process; after that it stays false
    /// for good.
    /// </summary>
    static bool isFirst = true;

    /// <summary>
    /// Mail keys queued by AddReportItem during one list build; CallReadEmail sends them to the
    /// server and then empties the list.
    /// </summary>
    List<object> newEmailKeys = new List<object>();

    void Awake()
    {
        Instance = this;
    }

    public static void InitList()
    {
        if (Instance)
        {
            Instance.StartCoroutine("OnInitList");
        }
    }

    public void StartInitList()
    {
        StartCoroutine("OnInitList");
    }

    /// <summary>
    /// Counts unread (status 0) battle mails whose user key at index 2 is not the local user id.
    /// OnInitList passes this count to every item to decide whether the list can be dragged.
    /// </summary>
    public int GetNewBattleInfoCount()
    {
        List<System.Collections.Generic.Dictionary<string, object>> lists = Email.GetSortMailList(Email.EmailsBattle);
        int len = lists.Count;
        int newMsgCount = 0;
        for (int i = 0; i < len; i++)
        {
            System.Collections.Generic.Dictionary<string, object> message = lists[i];
            int status = System.Convert.ToInt32(message["status"]);
            if (status == 0)
            {
                System.Collections.Generic.Dictionary<string, object> details = message["details"] as System.Collections.Generic.Dictionary<string, object>;
                string battleId = string.Empty;//得到key_Id
                // Only the first key of details is used, so the dictionary's enumeration order
                // decides which entry is read when there is more than one.
                foreach (string key in details.Keys)
                {//id(battle_id)given by server
                    battleId = key;
                    break;
                }
                // This check runs after the loop, and an empty map returns 0 for the whole count
                // instead of skipping just that mail.
                if (details.Keys.Count == 0) { //fix error 
                    return 0;
                }
                List<object> battleInfo = (List<object>)details[battleId];//"battle_structure"
                int attacker = System.Convert.ToInt32(battleInfo[2]); //battle_structure[2] = attacker(userKey, 攻击方),
                // The user key is turned into a string by concatenating it with an empty string,
                // so it can be compared with ClientStore.GetUserId.
                if (attacker + string.Empty != ClientStore.GetUserId())
                {
                    newMsgCount++;
                }
            }
        }
        return newMsgCount;
    }

    /// <summary>
    /// Builds the list one mail per frame. The count of new reports is computed once before the
    /// loop, so every item makes the same drag decision.
    /// </summary>
    public IEnumerator OnInitList()
    {
        List<System.Collections.Generic.Dictionary<string, object>> lists = Email.GetSortMailList(Email.EmailsBattle);

        int len = lists.Count;

        int totalMeLostJunGong = 0;

        int newMsgCount = GetNewBattleInfoCount();

        for (int i = 0; i < len; i++)
        {
            System.Collections.Generic.Dictionary<string, object> message = lists[i];
            int status = System.Convert.ToInt32(message["status"]);
            if (status == 0)
            {
                System.Collections.Generic.Dictionary<string, object> details = message["details"] as System.Collections.Generic.Dictionary<string, object>;
                string battleId = string.Empty;//得到key_Id
                // A mail with an empty details map costs one frame and is skipped without creating
                // an item.
                if (details.Keys.Count == 0)
                {
                    yield return null;
                    continue;
                }
                foreach (string key in details.Keys)
                {//id(battle_id)given by server
                    battleId = key;
                    break;
                }
                List<object> battleInfo = (List<object>)details[battleId];//"battle_structure"
                int attacker = System.Convert.ToInt32(battleInfo[2]); //battle_structure[2] = attacker(userKey, 攻击方),
                if (attacker + string.Empty != ClientStore.GetUserId())
                {
                    totalMeLostJunGong += AddReportItem(message, newMsgCount);
                }

            }
            // Every mail, including read ones, waits for the end of a frame, so a list of N mails
            // takes at least N frames to build.
            yield return new WaitForEndOfFrame();
        }

        // The label is filled only after the loop ends; if the panel is destroyed mid-build, this
        // lookup runs against a missing path.
        UILabel TotalJungongL = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BattleReportInfoPanel/Right/JunGong").GetComponent<UILabel>();
        TotalJungongL.text = totalMeLostJunGong + string.Empty;
        // Read notices go out only after every item has been added.
        CallReadEmail();
        if (newEmailKeys != null)
        {
            newEmailKeys.Clear();
        }
    }

    /// <summary>
    /// Instantiates a grid item from the prefab and queues the mail key first. If details is empty,
    /// it returns 0 before filling the item or adding it to the grid. Otherwise it fills the name,
    /// elapsed time and rank icon, adds the item to the grid, and returns the other side's rank id.
    /// </summary>
    public int AddReportItem(System.Collections.Generic.Dictionary<string, object> message, int listCount)//负责添加每条战斗信息的Item显示
    {//return 军功
        //BattleReportInfo Panel...
        GridHelper gh = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BattleReportInfoPanel/Right/Center/Grid").GetComponent<GridHelper>();
        string oriPath = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/BattleReportInfoPanel/Right/Center/Grid/BattleReportInfoItem");
        Transform infoItem = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/BattleReportInfoPanel/Right/Center/Grid/BattleReportInfoItem", Email.GetEmailPrefabPath(oriPath));
        UILabel Name = infoItem.FindChild("Name").GetComponent<UILabel>();
        UILabel Time = infoItem.FindChild("Time").GetComponent<UILabel>();
        UISprite Level = infoItem.FindChild("Level").GetComponent<UISprite>();
        UIDragCamera infoDragCam = infoItem.GetComponent<UIDragCamera>();
        if (infoDragCam != null)
        {
            UIDraggableCamera cam = BattleReportInfoTr.FindChild("Right/Center/ListCamera").GetComponent<UIDraggableCamera>();
            // Items with no draggable camera stay fixed, so short lists cannot be scrolled.
            if (listCount > ScrollMinAmount)
            {
                infoDragCam.draggableCamera = cam;
            }
            else
            {
                infoDragCam.draggableCamera = null;
            }
        }
        string mailKey = message["mailKey"] as string;
        newEmailKeys.Add(mailKey);

        System.Collections.Generic.Dictionary<string, object> details = message["details"] as System.Collections.Generic.Dictionary<string, object>;
        string battleId = string.Empty;//得到key_Id
        if (details.Keys.Count == 0)
        {
            return 0;
        }
        foreach (string key in details.Keys)
        {//id(battle_id)given by server
            battleId = key;
            break;
        }
        List<object> battleInfo = (List<object>)details[battleId];//battle_id

        int attacker = System.Convert.ToInt32(battleInfo[2]); //battle_structure[2] = attacker(userKey, 攻击方),
        string attackerName = (string)battleInfo[3];//(name, 攻击方)
        int defender = System.Convert.ToInt32(battleInfo[4]);//defender( userKey, 防敌方),
        string defenderName = (string)battleInfo[5];//(name, 防敌方)

        // Indices 9 to 12 of the battle list hold the defending and initiating sides' rank ids,
        // followed by their points, in that order.
        int defRankId = System.Convert.ToInt32(battleInfo[9]);
        int attRankId = System.Convert.ToInt32(battleInfo[10]);
        int defMilitaryPoints = System.Convert.ToInt32(battleInfo[11]);
        int attMilitaryPoints = System.Convert.ToInt32(battleInfo[12]);

        //////==================param done==============////
        long battleTime = System.Convert.ToInt64(battleInfo[0]);
        // Elapsed seconds are now minus the battle time, cast to int. For example, now 1000 and
        // battle 400 gives 600, which is formatted with the green colour tag.
        string timeStr = UtilMath.FormatColourCdTime((int)(UtilMath.UnixTimeStempNow() - battleTime), "[00ff00]");
        Time.text = timeStr;	//距离现在的时间 多少分钟;

        bool isAttacker = false;
        if (attacker + string.Empty == ClientStore.GetUserId())
        {
            isAttacker = true;
        }
        // Shows the other side's name: the defender when the local user's key matches index 2,
        // otherwise the initiating side.
        Name.text = isAttacker ? defenderName + string.Empty : attackerName + string.Empty;
        // Returns the defender's rank id when the local user initiated, and the initiating side's
        // rank id otherwise.
        int lose = isAttacker ? defRankId : attRankId;
        // The icon comes from the local user's own points on either side.
        string levelStr = RankInfo.GetRankIconByJunGong(isAttacker ? attMilitaryPoints : defMilitaryPoints);
        Level.spriteName = levelStr;
        gh.AddItem(infoItem.gameObject);

        return lose;
    }

    /// <summary>
    /// Returns true at the first unread battle mail whose index-2 user key is not the local user,
    /// and false if there is none.
    /// </summary>
    public static bool IsSomeoneAttackMe()
    {
        // Messages with an empty details map are skipped.
        List<System.Collections.Generic.Dictionary<string, object>> lists = Email.GetSortMailList(Email.EmailsBattle);
        int len = lists.Count;
        for (int i = 0; i < len; i++)
        {
            System.Collections.Generic.Dictionary<string, object> message = lists[i];
            int status = System.Convert.ToInt32(message["status"]);
            if (status == 0)
            {
                System.Collections.Generic.Dictionary<string, object> details = message["details"] as System.Collections.Generic.Dictionary<string, object>;
                string battleId = string.Empty;//得到key_Id
                if (details.Keys.Count == 0)
                {
                    continue;
                }
                foreach (string key in details.Keys)
                {//id(battle_id)given by server
                    battleId = key;
                    break;
                }
                List<object> battleInfo = (List<object>)details[battleId];//"battle_structure"
                int attacker = System.Convert.ToInt32(battleInfo[2]); //battle_structure[2] = attacker(userKey, 攻击方),
                if (attacker + string.Empty != ClientStore.GetUserId())
                {
                    return true;
                }
            }
        }
        return false;
    }

    //通知服务器读取邮件
    public void CallReadEmail()
    {
        if (newEmailKeys.Count == 0)
        {
            return;
        }

        for (int i = 0; i < newEmailKeys.Count; i++)
        {
            List<object> lists;
            List<object> args = new List<object>();
            args.Add((string)newEmailKeys[i]);
            lists = args;
            TcpRpc.Call(1020, lists);
        }
        newEmailKeys.Clear();
    }

    //------------------ServerInfo------------
    public static void GetBattleReportInfo()
    {
        // Only forwards to EmailInbox.CallServerInfo.
        EmailInbox.CallServerInfo();
    }

    //------------Button------------------
    public static void Open()
    {
        if (isFirst)
        {
            Active(true);
        }
        isFirst = false;
    }

    /// <summary>
    /// Reuses the cached panel if there is one; otherwise finds it by path, or instantiates the
    /// prefab under StretchPanel and resets its scale to 1. Every path that gets a panel calls
    /// InitList, whatever the value of active.
    /// </summary>
    public static void Active(bool active)
    {
        if (BattleReportInfoTr != null)
        {
            BattleReportInfoTr.gameObject.SetActive(active);
            InitList();
            return;
        }

        BattleReportInfoTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BattleReportInfoPanel");
        if (BattleReportInfoTr == null)
        {
            string name = "BattleReportInfoPanel";
            string pathorg = "UI/Panels/Email/BattleReportInfoPanel";
            BattleReportInfoTr = UIManager.InstantiateToAnyParent(pathorg, "/UIRoot/Camera/Stretch/StretchPanel", name);
        }
        if (BattleReportInfoTr != null)
        {
            BattleReportInfoTr.localScale = new Vector3(1f, 1f, 1f);
            BattleReportInfoTr.gameObject.SetActive(active);

            InitList();
        }
        else
        {
            UtilLog.LogError("can't find BattleReportInfo panel!");
        }
    }

    /// <summary>
    /// Destroys this panel first, then opens the email view on the Report type.
    /// </summary>
    public static void OnDetailBtClick(UIEventSender sender)
    {
        Clear();//close BattleInfoPanel
        //open Email Panel with Report Title!
        Email.ShowEmail(Email.EmailType.Report);

    }
    /// <summary>
    /// Destroys this panel and then hands the click to MainInfo's strength guide.
    /// </summary>
    public static void OnStrongerBtClick(UIEventSender sender)
    {//强化
        Clear();
        MainInfo.OnStrengthGuideClicked(sender);
    }
    public static void OnCloseBtClick(UIEventSender sender)
    {
        Clear();
    }

    /// <summary>
    /// Destroys the panel object and drops the static reference, so the next Active has to find or
    /// rebuild it.
    /// </summary>
    public static void Clear()
    {
        if (BattleReportInfoTr)
        {
            Destroy(BattleReportInfoTr.gameObject);
        }
        BattleReportInfoTr = null;
    }
    /// <summary>
    /// True only when the panel exists and an instance has registered itself in Awake.
    /// </summary>
    public static bool IsOpen()
    {
        return BattleReportInfoTr != null && Instance;
    }
}
