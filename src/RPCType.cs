/// <summary>
/// Alliance requests sent by AllianceDataStore and AllianceCheckin; the values are RpcDispatch's
/// RPC_SERVER_ALLIANCE_* ids. The online-player query has no entry there and takes 2010, the free
/// id just below the alliance range.
/// </summary>
public enum RPCType
{
    GetOnlinePlayer = 2010,
    GetRandomAllianceList = 2021,
    GetAllianceInfo = 2023,
    Checkin = 2024,
    AllianceCheckinPackagePick = 2025,
    CheckinInfo = 2026,
    GetAlliancePresidentApplyStatus = 2029,
}
