/*
 * Window listing donatable troop types, with one child of "Icons" per type, each named after its
 * type key. Start wires the return button and gives every item its type and the receiver uid. Each
 * frame, the counts, icon sprites and the given/max label are refreshed from UserData and Chat.
 */
using UnityEngine;
using System.Collections;

public class DonateTroopListWnd : MonoBehaviour
{
    public int recvUid;

    private Transform soldierListTr;

    /// <summary>
    /// Only the denominator of the Time label; the given count comes from Chat.
    /// </summary>
    private int MAX_DONATE_TROOPS = 5;

    private void Start()
    {
        InitDonateTroopListWnd();
    }

    private void Update()
    {
        UpdateDonateTroopListWnd();
    }

    private void InitDonateTroopListWnd()
    {
        Transform trans_return = transform.Find("returnBtn");
        UIEventListener.Get(trans_return.gameObject).onClick += CloseDonateTroopListWnd;

        soldierListTr = transform.Find("Icons");

        for (int i = 0; i < soldierListTr.childCount; ++i)
        {
            int index = i + 1;

            Transform soldierTr = soldierListTr.GetChild(i);
            DonateTroopListItem donateTroopItem = soldierTr.GetComponent<DonateTroopListItem>();
            // The child's name doubles as the UserData soldier key and as the sprite name.
            donateTroopItem.soldierType = soldierTr.gameObject.name;
            // Copied once at Start, so recvUid must be set before then; later changes never reach
            // the items.
            donateTroopItem.recvUid = recvUid;
        }
    }

    public void CloseDonateTroopListWnd(GameObject go)
    {
        Chat.Instance().GetChatTroopActive(false);
    }

    private void UpdateDonateTroopListWnd()
    {
        for (int i = 0; i < soldierListTr.childCount; ++i)
        {
            int index = i + 1;

            Transform soldierTr = soldierListTr.GetChild(i);
            UILabel numUILabel = soldierTr.Find("Num").GetComponent<UILabel>();
            UILabel starUILabel = soldierTr.Find("Star").GetComponent<UILabel>();
            UISprite iconUISprite = soldierTr.Find("Icon").GetComponent<UISprite>();

            string soldierType = soldierTr.gameObject.name;
            int level = 0;
            Hashtable soldiers = UserData.Instance.GetSoldiers();
            int cnt = 0;

            // A type missing from the table shows its name with "_1" appended and a count of 0,
            // e.g. "Archer_1".
            if (soldiers != null && soldiers.ContainsKey(soldierType))
            {
                cnt = (int)soldiers[soldierType];
                iconUISprite.spriteName = soldierTr.gameObject.name;
            }
            else
            {
                cnt = 0;
                iconUISprite.spriteName = soldierTr.gameObject.name+"_1";
            }

            numUILabel.text = cnt.ToString();
        }

        Transform trans_time = transform.Find("Time");
        // With three gifts recorded for the receiver, the label reads "3/5".
        trans_time.GetComponent<UILabel>().text = Chat.Instance().GetGiveTroopsCnt(recvUid) + "/" + MAX_DONATE_TROOPS;
    }
}
