/// <summary>
/// Delegate shape for RPC handlers that take one untyped data object.
/// </summary>
public delegate void RpcFunc(object rpcData);
