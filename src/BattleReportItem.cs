using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the battle report list. A report's details hold one entry keyed by the battle id,
/// the battle structure: [0] time, [2] attacker uid, [3] attacker name, [4] defender uid,
/// [5] defender name, [11] defender and [12] attacker military points. The row shows the other
/// side, whether the player attacked or defended, how long ago, the other side's rank badge, a
/// replay button and, while the server allows it, a revenge button.
/// </summary>
public class BattleReportItem : MonoBehaviour
{
    public string mailKey;
    public string battleId;
    public string opponentId;
    public bool isAttacker;

    public void SetData(Dictionary<string, object> message)
    {
        mailKey = message["mailKey"] as string;
        Dictionary<string, object> details = message["details"] as Dictionary<string, object>;
        battleId = string.Empty;
        foreach (string key in details.Keys)
        {
            battleId = key;
            break;
        }
        if (battleId.Length == 0)
        {
            return;
        }
        List<object> battleInfo = (List<object>)details[battleId];

        long battleTime = Convert.ToInt64(battleInfo[0]);
        string attacker = Convert.ToString(battleInfo[2]);
        string attackerName = Convert.ToString(battleInfo[3]);
        string defender = Convert.ToString(battleInfo[4]);
        string defenderName = Convert.ToString(battleInfo[5]);
        int defMilitaryPoints = Convert.ToInt32(battleInfo[11]);
        int attMilitaryPoints = Convert.ToInt32(battleInfo[12]);

        isAttacker = attacker == ClientStore.GetUserId();
        opponentId = isAttacker ? defender : attacker;

        SetLabel("Name", isAttacker ? defenderName : attackerName);
        SetLabel("Type", isAttacker ? "进攻" : "防守");
        SetLabel("Time", UtilMath.FormatColourCdTime((int)(UtilMath.UnixTimeStempNow() - battleTime), "[00ff00]"));

        Transform levelTr = transform.Find("Level");
        if (levelTr != null)
        {
            levelTr.GetComponent<UISprite>().spriteName = RankInfo.GetRankIconByJunGong(isAttacker ? defMilitaryPoints : attMilitaryPoints);
        }

        Transform replayTr = transform.Find("ReplayBtn");
        if (replayTr != null)
        {
            UIEventListener.Get(replayTr.gameObject).onClick = OnReplayClick;
        }

        // Only a defender may strike back, and only at someone on the server's revenge list.
        Transform revengeTr = transform.Find("RevengeBtn");
        if (revengeTr != null)
        {
            bool canRevenge = !isAttacker && EmailBattleReport.IsCanRevange(opponentId);
            revengeTr.gameObject.SetActive(canRevenge);
            UIEventListener.Get(revengeTr.gameObject).onClick = OnRevengeClick;
        }
    }

    private void SetLabel(string childName, string text)
    {
        Transform labelTr = transform.Find(childName);
        if (labelTr != null)
        {
            labelTr.GetComponent<UILabel>().text = text;
        }
    }

    private void OnReplayClick(GameObject go)
    {
        ReplayManager.StartReplay(battleId);
    }

    private void OnRevengeClick(GameObject go)
    {
        // One revenge per attacker: the id leaves the list once it is used.
        EmailBattleReport.RevangeList.Remove(opponentId);
        go.SetActive(false);
        TcpRpc.Revenge(opponentId);
    }
}
