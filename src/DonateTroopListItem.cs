/*
 * A troop icon whose click donates one soldier of its type to the receiver via RPC 2041, only when
 * UserData shows at least one owned.
 */
using UnityEngine;
using System.Collections;

public class DonateTroopListItem : MonoBehaviour
{
    public int recvUid;

    public string soldierType = string.Empty;

    private void OnClick()
    {
        // An empty type or a zero receiver makes the click do nothing.
        if (soldierType == string.Empty || recvUid == 0)
            return;

        int cnt = 0;
        Hashtable soldiers = UserData.Instance.GetSoldiers();
        if (soldiers != null)
        {
            if (soldiers.ContainsKey(soldierType))
                cnt = (int)soldiers[soldierType];
        }

        if (cnt > 0)
        {
            TcpRpc.Call(2041, new System.Collections.Generic.List<object> { recvUid, soldierType, 1 });
        }
    }
}
