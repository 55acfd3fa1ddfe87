/// <summary>
/// Requests of the VIP gift shop. Buying a gift is the shop's buy call, RpcDispatch's
/// RPC_SERVER_BUY_GOOD, with [goodId, amount].
/// </summary>
public enum RPCMysticShopHandlerReqListType
{
    RPCMysticShopHandlerReqListType_ShopBuy = 1028,
}
