namespace Proto.Enum
{
    /// <summary>
    /// Request ids of the game server packages that the PVP fight choice sends through TcpRpc.Call.
    /// The all-players list is the server request RpcDispatch.RPC_SERVER_GET_PVP_ALLLIST; the trial
    /// (shilian) target list has no other name in the client and takes the next free request id.
    /// </summary>
    public enum ENUM_Package
    {
        Pack_GetPvpAllList = 1025,
        Pack_ReqShilianTargetList = 1090,
    }
}
