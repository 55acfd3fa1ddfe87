/// <summary>
/// Request ids of the ranking screen; each equals the server call of the same name in RpcDispatch
/// (RPC_SERVER_GET_*_RANK_DATA and RPC_SERVER_ALLIANCE_VIEW_BY_AID).
/// </summary>
public enum ApiId
{
    API_MILITARY_RANK = 1036,
    API_ALLIANCE_KUAKE_RANK = 1037,
    API_CONSUME_DIAMOND_RANK = 1038,
    API_ARMY_FEE_RANK = 1051,
    API_QUERY_ALLIANCE_DETAIL_INFO = 2027,
}
