/*
 * Controller for a troop-request chat message. Init splits its RichTextParam click parameter
 * "uid|max" and registers this transform in Chat.jieBingMsgTrTable as the live message for that
 * uid, removing any older entry's chat item. It also hides the donate button on the local user's
 * own request. Each frame, progress from Chat.recvTroopsTable is drawn into the registered
 * message's label and slider.
 */
using System;
using UnityEngine;

public class DonateTroops : MonoBehaviour
{
    private int recvUid;

    private int maxRecvTroopPop;

    private Transform jieBingProgressBar;

    private void Start()
    {
        Init();
    }

    private void Update()
    {
        UpdateDonateProgress();
    }

    public void Init()
    {
        jieBingProgressBar = transform.Find("JieBingProgressBar");

        Transform donateBtn = transform.Find("DonateBtn");
        UIEventListener.Get(donateBtn.gameObject).onClick += OpenDonateTroopListWnd;

        string clickParam = transform.GetComponent<RichTextParam>().GetClickParam();
        string chars = "|";
        // Example: "1234|20" yields recvUid 1234 and maxRecvTroopPop 20; both fields must be
        // present.
        string[] tmp = clickParam.Split(chars.ToCharArray());

        recvUid = UtilMath.ToInt(tmp[0]);
        maxRecvTroopPop = UtilMath.ToInt(tmp[1]);

        if (!Chat.jieBingMsgTrTable.ContainsKey(recvUid))
        {
            Chat.jieBingMsgTrTable.Add(recvUid, transform);
        }
        else
        {
            Transform oldTr = Chat.jieBingMsgTrTable[recvUid] as Transform;
            if (oldTr)
            {
                // The RichTextItem sits on the parent, so the whole earlier entry leaves the troop
                // channel.
                Chat.Instance().GetTroopGroupChannelRichText().RemoveContent(oldTr.parent.GetComponent<RichTextItem>());
            }

            Chat.jieBingMsgTrTable[recvUid] = transform;
        }

        if (recvUid.ToString() == ClientStore.GetUserId())
            transform.Find("DonateBtn").gameObject.SetActive(false);
    }

    public void UpdateDonateProgress()
    {
        if (Chat.recvTroopsTable.ContainsKey(recvUid))
        {
            // Looks up the table rather than using this transform, so only the newest message for
            // the uid is drawn; a destroyed one is skipped.
            Transform messageTr = Chat.jieBingMsgTrTable[recvUid] as Transform;
            if (!messageTr)
                return;

            int num = (int)Chat.recvTroopsTable[recvUid];
            UILabel uilabelChild = messageTr.Find("DonateProgress").GetComponent<UILabel>();
            uilabelChild.text = string.Format("{0:d}/{1:d}", num, maxRecvTroopPop);
            UISlider uislider = messageTr.Find("JieBingProgressBar").GetComponent<UISlider>();
            uislider.sliderValue = num / UtilMath.ToFloat(maxRecvTroopPop);
        }
    }

    public void OpenDonateTroopListWnd(GameObject go)
    {
        Chat.Instance().GetChatTroopActive(true);
        Chat.Instance().GetChatTroopRecId(recvUid);
    }
}
