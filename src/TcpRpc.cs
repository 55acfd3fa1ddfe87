/*
 * Frames and routes the game's socket messages. OnRpcClient decompresses one received payload and
 * parses it as a JSON list of message id and data, then hands the data to the matching handler.
 * The private Rpc method builds an outgoing JSON list of id and data, prefixes its byte length and
 * writes it through the shared Net object. CLIENT constants are ids that are received and SERVER
 * constants are ids that are sent, so equal values in the two groups never meet. Call picks HTTP
 * or socket tunnelling, and CallHeartBeat throttles keep-alives with a static timestamp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TcpRpc : MonoBehaviour
{
    public const int PROTOCOL_HEADER_LENGTH = 4;

    public const int RPC_TYPE_LOGIN = 1;
    public const int RPC_TYPE_WEB_PROXY = 2;
    /// <summary>
    /// Value 3 goes out as a heartbeat, but an incoming 3 is handled as RPC_TYPE_CLIENT_PVE,
    /// because inbound and outbound ids are compared separately.
    /// </summary>
    public const int RPC_TYPE_HEARTBEAT = 3;
    public const float HEARTBEAT_INTERVAL = 10.0f;

    public const int RPC_TYPE_CLIENT_PVE = 3;
    public const int RPC_TYPE_CLIENT_PVP = 4;
    public const int RPC_TYPE_CLIENT_ARENA = 8;
    public const int RPC_TYPE_CLIENT_EXIT_FIGHT = 5;
    public const int RPC_TYPE_CLIENT_PVP_END_FIGHT = 6;
    public const int RPC_TYPE_CLIENT_PVE_END_FIGHT = 7;
    public const int RPC_TYPE_CLIENT_ARENA_END_FIGHT = 9;
    public const int RPC_TYPE_CLIENT_CHALLENGE_FIGHT = 10;
    public const int RPC_TYPE_CLIENT_END_CHALLENGE_FIGHT = 11;
    public const int RPC_TYPE_CLIENT_EVP = 12;
    public const int RPC_TYPE_CLIENT_EVP_END_FIGHT = 13;
    public const int RPC_TYPE_CLIENT_EVP_BUY_RESET = 14;
    public const int RPC_TYPE_CLIENT_PVP_NEXT = 15;
    public const int RPC_TYPE_CLIENT_START_KUANGZHAN = 16;
    public const int RPC_TYPE_CLIENT_END_KUANGZHAN = 17;

    public const int RPC_TYPE_SERVER_PVE = 4;
    public const int RPC_TYPE_SERVER_PVP = 5;
    public const int RPC_TYPE_SERVER_ARENA = 8;
    public const int RPC_TYPE_SERVER_FIGHT_EVENT = 6;
    public const int RPC_TYPE_SERVER_END_FIGHT = 7;
    public const int RPC_TYPE_SERVER_UNIVERSE_INFO = 9;
    public const int RPC_TYPE_SERVER_EXPLORE_UNIVERSE = 10;
    public const int RPC_TYPE_SERVER_REQ_HELP_SOLDIER = 11;
    public const int RPC_TYPE_SERVER_BUY_HELP_SOLDIER = 12;
    public const int RPC_TYPE_SERVER_CHALLENGE_INVITE_FIGHT = 13;
    public const int RPC_TYPE_SERVER_EVP = 14;
    public const int RPC_TYPE_SERVER_EVP_BUY_RESET = 15;
    public const int RPC_TYPE_SERVER_EVP_HOME = 16;
    public const int RPC_TYPE_SERVER_PVP_NEXT = 17;
    public const int RPC_TYPE_SERVER_SHILIAN = 18;
	public const int RPC_TYPE_SERVER_REVENGE = 19;
	public const int RPC_SERVER_CLIENT_TIME = 20;
    public const int RPC_SERVER_KUANGZHAN = 21;

    /// <summary>
    /// Real-time stamp of the last heartbeat sent; because it starts at 0, no heartbeat goes out
    /// during the first ten seconds after startup.
    /// </summary>
    static float lastHeartBeatTime = 0;

    public static void OnRpcClient(byte[] content)
    {
        // Null or empty payloads are logged and dropped before decompression is attempted.
        if (content == null || content.Length <= 0)
        {
            UtilLog.LogError("empty rpc client");
            return;
        }

        //解压缩
        byte[] rpcByte = UtilCompress.zlibDecompress(content);

        //反序列化
        string rpcString = UtilString.BytesToString(rpcByte);
        UtilLog.LogNormal("s2c:" + rpcString);

        // The message must be a JSON array. MiniJSON returns whole numbers as long, which is why
        // ids and timestamps are cast through long before being narrowed to int.
        List<object> rpc = (List<object>)MiniJSON.Json.Deserialize(rpcString);

        int rpcId = (int)((long)rpc[0]);

        // Branches on the id; an id that matches no branch is ignored without any log.
        if (rpcId == RPC_TYPE_LOGIN)
        {
            // Login data is a list of the user id string followed by the server time. The id is
            // stored both as a string and as an int, and Convert.ToInt32 throws on a non-numeric
            // id.
            List<object> loginInfo = (List<object>)rpc[1];

            string userID = (string)loginInfo[0];
            ClientStore.SetUserId(userID);
            int uId = Convert.ToInt32(userID);
            UserData.SetUserID(uId);

            int serverSendTime = (int)((long)loginInfo[1]);
            TimeManager.SetServerTime(serverSendTime);

            // The user id and server time are set before the login handler runs, so its code
            // already sees them.
            RpcDispatch.RpcClientLogin(loginInfo);
        }
        else if (rpcId == RPC_TYPE_CLIENT_PVP)
        {
            RpcDispatch.RpcClientPVP(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_PVE)
        {
            RpcDispatch.RpcClientPVE(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_ARENA)
        {
            RpcDispatch.RpcClientArena(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_EXIT_FIGHT)
        {
            RpcDispatch.RpcClientExitFight();
        }
        else if (rpcId == RPC_TYPE_CLIENT_PVP_END_FIGHT)
        {
            RpcDispatch.RpcClientPVPEndFight(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_PVE_END_FIGHT)
        {
            RpcDispatch.RpcClientPVEEndFight(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_ARENA_END_FIGHT)
        {
            RpcDispatch.RpcClientArenaEndFight(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_CHALLENGE_FIGHT)
        {
            RpcDispatch.RpcClientChallengeFight(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_END_CHALLENGE_FIGHT)
        {
            RpcDispatch.RpcClientEndChallengeFight(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_EVP)
        {
            RpcDispatch.RpcClientEVP(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_EVP_END_FIGHT)
        {
            RpcDispatch.RpcClientEvpEndFight(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_EVP_BUY_RESET)
        {
            EvpFightLogic.EvpReset(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_PVP_NEXT)
        {
            RpcDispatch.RpcClientPvpNext(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_START_KUANGZHAN)
        {
            RpcDispatch.RpcClientStartKuangzhan(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_CLIENT_END_KUANGZHAN)
        {
            RpcDispatch.RpcClientEndKuangzhan(rpc[1]);
        }
        else if (rpcId == RPC_TYPE_WEB_PROXY)
        {
            // Proxy replies carry an invoke id, a result and the server time; the clock is updated
            // before the result is dispatched by invoke id.
            List<object> httpRpcInfo = (List<object>)rpc[1];
            int invokeId = (int)((long)httpRpcInfo[0]);
            object invokeResult = httpRpcInfo[1];
            int serverSendTime = (int)((long)httpRpcInfo[2]);
            TimeManager.SetServerTime(serverSendTime);

            RpcDispatch.Dispatch(invokeId, invokeResult);
        }
    }

    /// <summary>
    /// Wire format is a length header from IntToBytes covering only the JSON bytes, followed by
    /// those bytes; unlike inbound data, nothing is compressed here.
    /// </summary>
    private static void Rpc(int rpcId, object data)
    {
        // The data slot is always present, so callers with nothing to send pass string.Empty to
        // keep the list at two entries.
        List<object> rpcMsgList = new List<object>();
        rpcMsgList.Add(rpcId);
        rpcMsgList.Add(data);//这里的data是因为有的只有协议号，没有数据

        string rpcArgs = MiniJSON.Json.Serialize(rpcMsgList);

        byte[] rpcByteArgs = UtilString.StringToBytes(rpcArgs);
        int length = rpcByteArgs.Length;

        // Example: a 12-byte JSON body gets a header encoding 12, followed by the 12 body bytes.
        byte[] rpcLengthByte = UtilString.IntToBytes(length);

        byte[] result = UtilString.ConcatByteArray(new byte[][] {
							rpcLengthByte,		//传输数据长度
							rpcByteArgs	//RPC数据
						});

        Net net = Net.GetInstance();
        // Without a Net instance the message is dropped rather than queued, and
        // Login.OnSocketErrorMsg receives a network error message.
        if (net == null)
        {
            UtilLog.LogWarning("no net obj when rpc:" + rpcId + "," + data);
            Login.OnSocketErrorMsg("网络错误");
            return;
        }

        net.TcpSend(result);
        // The outgoing text is logged only when a Net object existed and TcpSend was called.
        UtilLog.LogNormal("c2s:" + rpcArgs);
    }

    public static void CallLogin(object rpcData)
    {
        Rpc(RPC_TYPE_LOGIN, rpcData);
    }

    public static void ReqStartPVP(string opponentId)
    {
        Rpc(RPC_TYPE_SERVER_PVP, opponentId);
    }

    public static void ReqKuangzhanFight(int mineId)
    {
        Rpc(RPC_SERVER_KUANGZHAN, mineId);
    }

    public static void Revenge(string opponentId)
    {
        Rpc(RPC_TYPE_SERVER_REVENGE, opponentId);
    }

    /// <summary>
    /// Data is a two-item list: shilianId, then opponentId.
    /// </summary>
    public static void ReqStartShilian(int shilianId, string opponentId)
    {
        List<object> data = new List<object> { shilianId, opponentId };
        Rpc(RPC_TYPE_SERVER_SHILIAN, data);
    }

    /// <summary>
    /// The flag goes out as the number 1 or 0, not as a JSON boolean.
    /// </summary>
    public static void ReqStartPVPNext(bool first)
    {
        if (first)
        {
            Rpc(RPC_TYPE_SERVER_PVP_NEXT, 1);
        }
        else
        {
            Rpc(RPC_TYPE_SERVER_PVP_NEXT, 0);
        }
    }

    public static void ChallengeInviteFight(string opponentId)
    {
        Rpc(RPC_TYPE_SERVER_CHALLENGE_INVITE_FIGHT, opponentId);
    }

    public static void ReqHelpSoldier()
    {
        Rpc(RPC_TYPE_SERVER_REQ_HELP_SOLDIER, string.Empty);
    }

    public static void BuyHelpSoldier()
    {
        Rpc(RPC_TYPE_SERVER_BUY_HELP_SOLDIER, string.Empty);
    }

    public static void BuyEvpReset()
    {
        Rpc(RPC_TYPE_SERVER_EVP_BUY_RESET, string.Empty);
    }

    public static void ReqUniverseInfo()
    {
        Rpc(RPC_TYPE_SERVER_UNIVERSE_INFO, string.Empty);
    }

    /// <summary>
    /// Sent as a four-number list in the order left-down x, left-down y, right-up x, right-up y.
    /// </summary>
    public static void ExploreUniverse(int leftDownX, int leftDownY, int rightUpX, int rightUpY)
    {
        List<object> data = new List<object>();
        data.Add((int)(leftDownX));
        data.Add((int)(leftDownY));
        data.Add((int)(rightUpX));
        data.Add((int)(rightUpY));
        Rpc(RPC_TYPE_SERVER_EXPLORE_UNIVERSE, data);
    }

    public static void ReqStartPVE(int fubenId)
    {
        Rpc(RPC_TYPE_SERVER_PVE, fubenId);
    }

    public static void ReqStartArena(string opponentId)
    {
        Rpc(RPC_TYPE_SERVER_ARENA, opponentId);
    }

    public static void ReqStartEVP(int evpId)
    {
        Rpc(RPC_TYPE_SERVER_EVP, evpId);
    }

    public static void ReqEndFight()
    {
        Rpc(RPC_TYPE_SERVER_END_FIGHT, string.Empty);
    }

    public static void ReqEvpShutdown()
    {
        Rpc(RPC_TYPE_SERVER_EVP_HOME, string.Empty);
    }

    public static void SyncFightEvent(object rpcData)
    {
        Rpc(RPC_TYPE_SERVER_FIGHT_EVENT, rpcData);
    }

    /// <summary>
    /// 同步客户端本地时间
    /// </summary>
    public static void SyncClientTime(int time)
    {
        Rpc(RPC_SERVER_CLIENT_TIME, time);
    }

    /// <summary>
    /// Tunnels a request through the socket under RPC_TYPE_WEB_PROXY, so the wire list becomes [2,
    /// [rpcId, rpcData]].
    /// </summary>
    public static void OldCall(int rpcId, object rpcData)
    {
        List<object> rpcMsgList = new List<object>();
        rpcMsgList.Add(rpcId);
        rpcMsgList.Add(rpcData);
        Rpc(RPC_TYPE_WEB_PROXY, rpcMsgList);
    }

    /// <summary>
    /// Uses HTTP when HttpRpc.clientInvokeURL is set and non-empty, and the socket proxy when it is
    /// null or empty.
    /// </summary>
    public static void Call(int rpcId, object rpcData)
    {
        if (HttpRpc.clientInvokeURL == null || HttpRpc.clientInvokeURL.Length == 0)
        {
            OldCall(rpcId, rpcData);
        }
        else
        {
            HttpRpc.ClientInvoke(rpcId, rpcData);
        }
    }

    /// <summary>
    /// Can be called every frame, because it sends at most once per HEARTBEAT_INTERVAL of real
    /// time. Example: a send at 25.3 s makes every call return early until 35.3 s.
    /// </summary>
    public static void CallHeartBeat()
    {
        float current = Time.realtimeSinceStartup;
        if (current - lastHeartBeatTime < HEARTBEAT_INTERVAL)
        {
            return;
        }

        lastHeartBeatTime = current;
        Rpc(RPC_TYPE_HEARTBEAT, string.Empty);
    }
}
