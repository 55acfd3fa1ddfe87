/*
 * Holds the client's alliance state in two static fields, Alliance and CheckinInfo. It sends
 * alliance RPCs through TcpRpc and parses each server reply into that state before handing it to
 * AllianceCtrl. Each reply is a list whose element 1 is either a long, read as a result code, or a
 * payload, and most handlers branch on that first. Join, leave, kick, appointment and request
 * messages edit the member and request lists one entry at a time, while UpdateAllianceInfo
 * rebuilds the member list from a full reply. Dismissal, leaving, the local user being kicked, and
 * Clear all replace Alliance with a new AllianceDetail, so anything still holding the old object
 * no longer sees updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class AllianceDataStore : MonoBehaviour
{
    /// <summary>
    /// Replaced rather than cleared on dismissal, on leaving, when the local user is kicked, and in
    /// Clear.
    /// </summary>
    public static AllianceDetail Alliance = new AllianceDetail();

    /// <summary>
    /// Starts with null Members, PickLevel and Packages; OnCheckinInfoReturn swaps in a fully built
    /// object.
    /// </summary>
    public static AllianceCheckinInfo CheckinInfo = new AllianceCheckinInfo();

    /// <summary>
    /// 请求所有联盟信息
    /// </summary>
    public static void GetAllianceInfo()
    {
        TcpRpc.Call((int) RPCType.GetAllianceInfo, new List<object>());
        TcpRpc.Call((int) RPCType.GetOnlinePlayer, new List<object>());
        GetApplyPresidentStatus();
    }

    /// <summary>
    /// 获取军团长竞选资格
    /// </summary>
    public static void GetApplyPresidentStatus()
    {
        TcpRpc.Call((int) RPCType.GetAlliancePresidentApplyStatus, new List<object>());
    }

    /// <summary>
    /// 请求随机数量联盟
    /// </summary>
    public static void GetRandomNAlliance()
    {
        var rpcId = (int) RPCType.GetRandomAllianceList;
        var dataList = new List<object>();
        var number = 20;
        dataList.Add(number);
        TcpRpc.Call(rpcId, dataList);
    }

    /// <summary>
    /// 获取签到信息
    /// </summary>
    public static void GetAllianceCheckinInfo()
    {
        TcpRpc.Call((int) RPCType.CheckinInfo, new List<object>());
    }

    public static void PickReward(int id)
    {
        var rpcId = (int) RPCType.AllianceCheckinPackagePick;
        var dataList = new List<object>();
        dataList.Add(id);
        TcpRpc.Call(rpcId, dataList);
        // Needs CheckinInfo from OnCheckinInfoReturn, because PickLevel is null before that. The
        // id is marked picked locally and the panel is redrawn straight after the call; nothing
        // here reads the server's answer.
        CheckinInfo.PickLevel.Add(id);
        AllianceCtrl.UpdateCheckinInfo(CheckinInfo);
    }

    /// <summary>
    /// 收到请求联盟信息的消息
    /// </summary>
    /// <param name="json">数据</param>
    public static void UpdateAllianceInfo(object json)
    {
        var packet = (List<object>) json;

        // A long in slot 1 is a result code rather than alliance data, so nothing is updated.
        if (packet[1] is long)
        {
            return;
        }
        //拿到一个字典，是联盟信息
        var rpcData = (Dictionary<string, object>) packet[1];

        Alliance.Id = Convert.ToInt32(rpcData["id"]);
        Alliance.MaxMember = Convert.ToInt32(rpcData["max_amount"]);
        Alliance.JungongLimit = Convert.ToInt32(rpcData["need_jungong"]);
        Alliance.Announcement = rpcData["title"].ToString();

        var quark = (Dictionary<string, object>) rpcData["quarks"];
        Alliance.BattleExp = Convert.ToInt32(quark["battle"]);
        Alliance.DonateExp = Convert.ToInt32(quark["donate"]);
        // The two parts are summed: battle 300 and donate 200 give Exp 500.
        Alliance.Exp = Alliance.BattleExp + Alliance.DonateExp;

        Alliance.NextExp = Convert.ToInt32(rpcData["next_level_quarks"]);
        // Two flags are folded into one value. need_approve gives 1 or 0, then a false accept_join
        // overrides it to 2. For example, need_approve true with accept_join true gives 1, and
        // accept_join false gives 2 whatever need_approve is.
        Alliance.Limitation = Convert.ToBoolean(rpcData["need_approve"]) ? 1 : 0;
        Alliance.Limitation = Convert.ToBoolean(rpcData["accept_join"]) ? Alliance.Limitation : 2;
        Alliance.Level = Convert.ToInt32(rpcData["level"]);
        Alliance.Name = rpcData["name"].ToString();

        // "number" is optional here, so QQ keeps its previous value when the key is absent.
        if (rpcData.ContainsKey("number"))
        {
            Alliance.QQ = rpcData["number"].ToString();
        }

        var members = (List<object>) rpcData["members"];
        // The member list is rebuilt from this reply, so someone who left while no push arrived
        // is dropped and every row carries the current values.
        Alliance.Members.Clear();
        foreach (List<object> m in members)
        {
            // After the Clear above, this skips only ids repeated within the same reply, keeping
            // the first one.
            if (IsDuplicateMember(Convert.ToInt32(m[0])))
            {
                continue;
            }

            var offlineTime = 0;
            // Element 6, when present, is a list whose element 1 becomes OfflineTime; shorter rows
            // leave it at 0.
            if (m.Count > 6)
            {
                offlineTime = Convert.ToInt32(((List<object>) m[6])[1]);
            }

            var member = new AllianceMember
            {
                Id = Convert.ToInt32(m[0]),
                Name = m[1].ToString(),
                Title = (AllianceConsts.AllianceTitle) Convert.ToByte(m[2]),
                Level = Convert.ToInt32(m[3]),
                Rank = Convert.ToInt32(m[4]),
                Exp = Convert.ToInt32(m[5]),
                OfflineTime = offlineTime
            };
            Alliance.Members.Add(member);
        }

        // The UI is told only after the whole list is rebuilt, in the order info, members,
        // permissions.
        AllianceCtrl.UpdateAllianceInfo(Alliance);
        AllianceCtrl.InitAllianceMember(Alliance.Members);
        AllianceCtrl.ApplyPermission();
    }

    /// <summary>
    /// 收到创建联盟返回消息
    /// </summary>
    /// <param name="json">json数据</param>
    public static void OnCreateAllianceReturn(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            // On 1 the user becomes President locally and a full alliance refresh is requested;
            // the listed negative codes leave state untouched.
            switch (retId)
            {
                case 1:
                    UserData.Instance.LeagueId = 1;
                    UserData.Instance.Title = AllianceConsts.AllianceTitle.President;
                    GetAllianceInfo();
                    break;
                case -3:
                    break;
                case -4:
                    break;
                case -5:
                    break;
                case -6:
                    break;
                case -7:
                    break;
            }
        }
    }

    /// <summary>
    /// 修改联盟后服务器返回value为1  或者错误码
    /// </summary>
    /// <param name="json"></param>
    public static void OnModifyAllianceReturn(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            // Any code other than 1 only logs a warning, and a payload reply is ignored.
            switch (retId)
            {
                case 1:
                    AllianceCtrl.OnModifyAllianceSuccess();
                    break;
                default:
                    UtilLog.LogWarning("Modify alliance failed");
                    break;
            }
            return;
        }
    }

    /// <summary>
    /// 加入军团
    /// </summary>
    /// <param name="json"></param>
    public static void OnGetRandomAllianceReturn(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            return;
        }

        var briefList = new List<AllianceBrief>();
        var rpcData = (Dictionary<string, object>) packet[1];
        // Each key is an alliance id as a string, and each value is that alliance's field
        // dictionary. Unlike in UpdateAllianceInfo, quarks here is a single number and "number" is
        // required.
        foreach (var RandomAlliance in rpcData)
        {
            //把每一个联盟简略信息添加到列表中
            var allianceBrief = new AllianceBrief {Id = Convert.ToInt32(RandomAlliance.Key)};

            var alliance = (Dictionary<string, object>) RandomAlliance.Value;
            allianceBrief.CurrentMember = Convert.ToInt32(alliance["member_amount"]);
            allianceBrief.MaxMember = Convert.ToInt32(alliance["max_amount"]);
            allianceBrief.JungongLimit = Convert.ToInt32(alliance["need_jungong"]);
            allianceBrief.Announcement = alliance["title"].ToString();
            allianceBrief.Exp = Convert.ToInt32(alliance["quarks"]);
            allianceBrief.NextExp = Convert.ToInt32(alliance["next_level_quarks"]);
            allianceBrief.Limitation = Convert.ToBoolean(alliance["need_approve"]) ? 1 : 0;
            // Same Limitation encoding as in UpdateAllianceInfo.
            allianceBrief.Limitation = Convert.ToBoolean(alliance["accept_join"]) ? allianceBrief.Limitation : 2;
            allianceBrief.Level = Convert.ToInt32(alliance["level"]);
            allianceBrief.Name = alliance["name"].ToString();
            allianceBrief.Rank = Convert.ToInt32(alliance["alliance_top"]);
            allianceBrief.QQ = alliance["number"].ToString();

            briefList.Add(allianceBrief);
        }
        //使用收到的数据更新ui
        AllianceCtrl.OnGetRandomAllianceReturn(briefList);
    }

    /// <summary>
    /// 收到搜索联盟返回消息
    /// </summary>
    /// <param name="json">返回消息</param>
    public static void OnSearchAllianceReturn(object json)
    {
        // Search results share the random-list format and are shown through the same path.
        OnGetRandomAllianceReturn(json);
    }

    /// <summary>
    /// 提交加入联盟后服务器返回
    /// </summary>
    /// <param name="json"></param>
    public static void OnAllianceJoinReturn(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            // The codes are matched, but none of them changes state; any code ends the handling.
            var retId = Convert.ToInt32(packet[1]);
            switch (retId)
            {
                case -10:
                    break;
                case -8:
                    break;
                case -9:
                    break;
                case 2:
                    break;
                case -4:
                    break;
                case -3:
                    break;
            }
            return;
        }

        // The payload is one member row laid out as in UpdateAllianceInfo, without the offline
        // entry.
        var m = (List<object>) packet[1];
        if (IsDuplicateMember(Convert.ToInt32(m[0])))
        {
            return;
        }

        var member = new AllianceMember
        {
            Id = Convert.ToInt32(m[0]),
            Name = m[1].ToString(),
            Title = (AllianceConsts.AllianceTitle) Convert.ToByte(m[2]),
            Level = Convert.ToInt32(m[3]),
            Rank = Convert.ToInt32(m[4]),
            Exp = Convert.ToInt32(m[5])
        };


        var retId2 = member.Id;
        // User ids are compared as strings. If the new member is the local user, the full alliance
        // is fetched instead of adding this single row, and the rebuild in UpdateAllianceInfo then
        // includes them.
        if (retId2.ToString() == ClientStore.GetUserId())
        {
            UserData.Instance.LeagueId = 1;
            UserData.Instance.Title = AllianceConsts.AllianceTitle.Member;
            GetAllianceInfo();
            return;
        }

        Alliance.Members.Add(member);
        AllianceCtrl.AddMember(member);
        AllianceCtrl.UpdateAllianceInfo(Alliance);
    }

    public static void OnRequestListReturn(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            // A code reply still redraws the request list from the requests already stored.
            AllianceCtrl.InitAllianceRequest(Alliance.Requests);
            return;
        }

        var rpcData = (List<object>) packet[1];
        foreach (List<object> req in rpcData)
        {
            // Stored ids are skipped, so a repeated list adds nothing. Stored requests missing
            // from the reply are not removed.
            if (IsDuplicateRequest(Convert.ToInt32(req[0])))
            {
                continue;
            }

            var request = new AllianceRequest
            {
                Id = Convert.ToInt32(req[0]),
                Name = req[1].ToString(),
                Level = Convert.ToInt32(req[2]),
                Jungong = Convert.ToInt32(req[3])
            };
            Alliance.Requests.Add(request);
        }
        AllianceCtrl.InitAllianceRequest(Alliance.Requests);
    }

    public static void OnAllianceDismiss(object rpcdata)
    {
        // Dropping the whole AllianceDetail also discards members and requests; CheckinInfo is
        // left as it is.
        UserData.Instance.LeagueId = -1;
        Alliance = new AllianceDetail();
        AllianceCtrl.ApplyPermission();
    }

    /// <summary>
    /// 成员自动离开联盟
    /// </summary>
    /// <param name="json">服务器推送过来的json</param>
    public static void OnAllianceMemberLeave(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            // Code 1 is treated as the local user leaving and gets the same reset as
            // OnAllianceDismiss.
            if (retId == 1)
            {
                UserData.Instance.LeagueId = -1;
                Alliance = new AllianceDetail();
                AllianceCtrl.ApplyPermission();
            }
            return;
        }

        var jsonData = (Dictionary<string, object>) packet[1];
        Int32 uid = Convert.ToInt32(jsonData["uid"]);
        String nickName = jsonData["nick_name"].ToString();

        Int32 removeMember = -1;
        // Finds the first row with this uid. If none matches, DeleteMember and the info refresh
        // still run.
        for (int i = 0; i < Alliance.Members.Count; i++)
        {
            if (Alliance.Members[i].Id != uid)
            {
                continue;
            }
            removeMember = i;
            break;
        }

        if (removeMember != -1)
        {
            Alliance.Members.RemoveAt(removeMember);
        }
        AllianceCtrl.DeleteMember(uid);
        AllianceCtrl.UpdateAllianceInfo(Alliance);
    }

    /// <summary>
    /// 成员被剔除出联盟
    /// </summary>
    /// <param name="json"></param>
    public static void OnAllianceMemberKicked(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            if (retId == 1)
            {
                return;
            }
            return;
        }

        var jsonData = (Dictionary<string, object>) packet[1];
        Int32 uid = Convert.ToInt32(jsonData["uid"]);
        String nickName = jsonData["nick_name"].ToString();

        // When the kicked uid is the local user's, the alliance is reset and the main panel
        // cleared instead of removing a row.
        if (uid.ToString() == ClientStore.GetUserId())
        {
            UserData.Instance.LeagueId = -1;
            Alliance = new AllianceDetail();
            AllianceCtrl.ClearMainPanel();
            return;
        }

        Int32 removeMember = -1;
        for (int i = 0; i < Alliance.Members.Count; i++)
        {
            if (Alliance.Members[i].Id != uid)
            {
                continue;
            }
            removeMember = i;
            break;
        }

        if (removeMember != -1)
        {
            Alliance.Members.RemoveAt(removeMember);
        }
        AllianceCtrl.DeleteMember(uid);
        AllianceCtrl.UpdateAllianceInfo(Alliance);
    }

    /// <summary>
    /// 职位任命推送
    /// </summary>
    /// <param name="json">json</param>
    public static void OnAllianceMemberAppointed(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            if (retId == 1)
            {
                return;
            }
            return;
        }

        var jsonData = (List<object>) packet[1];
        // Slot 2 of the payload holds the appointment rows, each with the uid at 0 and the new
        // title byte at 2.
        var appointments = (List<object>) jsonData[2];
        foreach (List<object> member in appointments)
        {
            var uid = Convert.ToInt32(member[0]);
            var newTitle = (AllianceConsts.AllianceTitle) Convert.ToByte(member[2]);
            // The local user's own title and permissions are updated before the member row, so
            // ApplyPermission runs once for each appointment row naming this user.
            if (uid.ToString() == ClientStore.GetUserId())
            {
                UserData.Instance.Title = newTitle;
                AllianceCtrl.ApplyPermission();
            }
            // Only the first member with this uid is retitled; a uid not in Members changes
            // nothing there.
            foreach (AllianceMember allianceMember in Alliance.Members)
            {
                if (allianceMember.Id != uid)
                {
                    continue;
                }
                allianceMember.Title = newTitle;
                break;
            }
        }
        // One refresh after all appointments have been applied.
        AllianceCtrl.RefreshMembers();
    }

    public static void OnAllianceRequestApprove(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            switch (retId)
            {
                case 1:                 //成功
                    break;
                case -12:
                    break;
            }
        }
    }

    public static void OnAllianceRequestReject(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            switch (retId)
            {
                case 1:
                    break;
                case -12:
                    break;
            }
        }
        else
        {
            var rpcData = (List<object>) packet[1];
        }
    }

    public static void OnAllianceNewRequest(object json)
    {
        var packet = (List<object>) json;
        // Reads one request row with the same layout as in OnRequestListReturn and skips an id
        // that is already stored.
        var rpcData = (List<object>) packet[1];
        if (IsDuplicateRequest(Convert.ToInt32(rpcData[0])))
        {
            return;
        }

        var request = new AllianceRequest
        {
            Id = Convert.ToInt32(rpcData[0]),
            Name = rpcData[1].ToString(),
            Level = Convert.ToInt32(rpcData[2]),
            Jungong = Convert.ToInt32(rpcData[3])
        };
        Alliance.Requests.Add(request);
        AllianceCtrl.AddRequest(request);
    }

    public static void OnRequestProcessedOfficer(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            return;
        }

        var rpcData = (List<object>) packet[1];
        // Element 0 is the handled request's id; DeleteRequest ignores ids that are not stored.
        var request = Convert.ToInt32(rpcData[0]);
        DeleteRequest(request);
    }

    public static void OnCheckinInfoReturn(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            return;
        }

        var rpcData = (List<object>) packet[1];
        var info = new AllianceCheckinInfo();
        // Payload order: checked flag, member names, reward level, picked ids, then packages keyed
        // by id string.
        info.Checked = Convert.ToBoolean(rpcData[0]);
        info.Members = new List<String>();
        var members = (List<object>) rpcData[1];
        foreach (var member in members)
        {
            info.Members.Add(member.ToString());
        }
        info.RewardLevel = Convert.ToInt32(rpcData[2]);
        info.PickLevel = new List<int>();

        var pickLevel = (List<object>) rpcData[3];
        foreach (var pick in pickLevel)
        {
            info.PickLevel.Add(Convert.ToInt32(pick));
        }

        var packages = (Dictionary<string, object>) rpcData[4];
        var dict = new Dictionary<int, CheckinPackage>();
        foreach (var package in packages)
        {
            // Each package value is [amount, [rewardId, ...]]. For example, key "2" with [10,
            // [5001]] stores Packages[2] with RewardAmount 10 and RewardId 5001. Two keys that
            // convert to the same int make Add throw.
            dict.Add(Convert.ToInt32(package.Key),
                new CheckinPackage
                {
                    RewardId = Convert.ToInt32(((List<object>) ((List<object>) package.Value)[1])[0]),
                    RewardAmount = Convert.ToInt32(((List<object>) package.Value)[0])
                });
        }
        info.Packages = dict;
        CheckinInfo = info;
        AllianceCtrl.UpdateCheckinInfo(CheckinInfo);
    }

    public static void OnCheckinReturn(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            if (retId == 1)
            {
                // Success is applied locally. This needs a prior OnCheckinInfoReturn, since
                // Members and Packages start null and Packages must hold keys 1 to 4.
                CheckinInfo.Checked = true;
                CheckinInfo.Members.Add(UserData.Instance.Nickname);
                // Ends at the highest id whose RewardAmount is met, or leaves RewardLevel
                // unchanged if none is met. With amounts 5, 10, 20 and 30 and 12 members, it ends
                // at 2.
                for (int i = 1; i < 5; i++)
                {
                    if (CheckinInfo.Members.Count >= CheckinInfo.Packages[i].RewardAmount)
                    {
                        CheckinInfo.RewardLevel = i;
                    }
                }
                AllianceCtrl.UpdateCheckinInfo(CheckinInfo);
            }
            return;
        }
    }

    public static void OnRewardPickReturn(object json)
    {
        var packet = (List<object>) json;
        if (packet[1] is long)
        {
            var retId = Convert.ToInt32(packet[1]);
            if (retId == 1)
            {
                // On success, slot 2 carries the reward, whose element 0 is the reward id named in
                // the tip.
                var data = (List<object>) packet[2];
                TinyTip.Instance().SetTip("恭喜你获得[00ff00]" + LoginRewardDataInfo.GetRewardTipsById(Convert.ToInt32(data[0])) + "[-]");
            }
            return;
        }
    }

    /// <summary>
    /// 删除一条请求，在拒绝请求或者开始加入联盟后调用
    /// </summary>
    /// <param name="id"></param>
    public static void DeleteRequest(int id)
    {
        Int32 removeItem = -1;
        for (var i = 0; i < Alliance.Requests.Count; i++)
        {
            if (Alliance.Requests[i].Id != id)
            {
                continue;
            }
            removeItem = i;
            break;
        }

        // An unknown id returns quietly, so AllianceCtrl.DeleteRequest runs only for a request
        // that was stored.
        if (removeItem == -1)
        {
            return;
        }

        Alliance.Requests.RemoveAt(removeItem);
        AllianceCtrl.DeleteRequest(id);
    }

    public static void Clear()
    {
        Alliance = new AllianceDetail();
        CheckinInfo = new AllianceCheckinInfo();
    }

    public static int OfficerAmount(AllianceConsts.AllianceTitle title)
    {
        // Counts members whose title is exactly the one asked for: with titles President, Member
        // and Member, asking for Member gives 2.
        if (Alliance == null)
        {
            return 0;
        }

        var count = 0;
        foreach (var member in Alliance.Members)
        {
            if (member.Title != title)
                continue;
            count++;
        }
        return count;
    }

    /// <summary>
    /// Matches by id only; it keeps repeated list or push replies from adding the same applicant
    /// twice.
    /// </summary>
    private static bool IsDuplicateRequest(int id)
    {
        return Alliance.Requests.Any(request => request.Id == id);
    }

    /// <summary>
    /// 是否是已经重复的会员
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private static bool IsDuplicateMember(int id)
    {
        return Alliance.Members.Any(member => member.Id == id);
    }

    public static void UpdateApplyPresidentStatus(object json)
    {
        // Here the whole reply object is converted, not slot 1 as in the other handlers.
        Alliance.CanApplyPresident = Convert.ToBoolean(json);
        AllianceCtrl.UpdateApplyPresidentStatus();
    }
}
