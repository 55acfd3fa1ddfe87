/// <summary>
/// Sign-in requests of the daily sign screen; each equals RpcDispatch's RPC_SERVER_SIGNED_REWARD_*.
/// </summary>
public enum eTcpMsgType
{
    _MsgType_CS_LOGIN_GET_SIGN = 1039,
    _MsgType_CS_LOGIN_GET_RESIGN = 1040,
    _MsgType_Cs_LOGIN_GET_SIGNREWARD = 1041,
}
