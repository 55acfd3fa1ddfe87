/*
 * Draws one row of the charge rewards list from a server data list and a claim status, and makes
 * its pick button act on that status. InitUI hides every slot under Prize, shows one slot per
 * prize, sets the title and the button look, then registers DispatchEvent with the row's charge
 * amount and status as they are at that call. DispatchEvent either shows a tip or asks
 * ChargeRewards to claim the row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChargeRewardItem : MonoBehaviour
{
    private Transform prizeTr=null;
    void Start()
    {
    }

    void Update()
    {
    }
	//显示奖励和领取状态
    //参数里有充值钱数和奖品啊
    public void InitUI(object data,int status)
    {
        prizeTr = transform.Find("Prize");
        foreach(Transform tr in prizeTr)
        {
            tr.gameObject.SetActive(false);
        }
        // Expected layout: [0] charge amount, [1] number shown in the title, [2] list of prizes,
        // each a list of [slot name or card kind, description]; a different shape throws
        // InvalidCastException or ArgumentOutOfRangeException.
        List<object> dataList=(List<object>)data;
        int chargeAmount= UtilMath.GetJsonInt(dataList[0]);
        int labelType = UtilMath.GetJsonInt(dataList[1]);
        this.gameObject.name=chargeAmount.ToString();
        transform.Find("Title").GetComponent<UILabel>().text=string.Format("累计充值\n{0}军费",labelType);
        List<object>  prizesList=(List<object>)dataList[2]; 
        Transform prizeItem = null;

        for (int i = 0; i < prizesList.Count; i++)
        {
            List<object> prizeData = (List<object>)prizesList[i]; 
            // The first prize always uses the Card slot, and its [0] is a card kind for the icon
            // lookup; later prizes name their own slot, so a name with no matching child makes
            // Find return null and the next line throw.
            string prizeTrName = i == 0 ? "Card" : (string)prizeData[0];
            string prizeDes = (string)prizeData[1];
            prizeItem = prizeTr.Find(prizeTrName);
            // Slots 0 and 1 are 200 apart and later ones 175 apart: x = -310, -110, 40, 215 for i
            // = 0..3.
            int offset=i>1 ? 175 :200 ;
            prizeItem.localPosition = new Vector3(-310 + i * offset,0,0);
            prizeItem.gameObject.SetActive(true);
            prizeItem.Find("Reward").GetComponent<UILabel>().text = prizeDes;
            if(i==0)
            {
                prizeItem.Find("Icon").GetComponent<UISprite>().spriteName = CardAndSpriteName[(string)prizeData[0]];
            }
        }

        Transform PickBtnTr=transform.Find("PickBtn");
        PickBtnTr.gameObject.GetComponent<UISprite>().spriteName = status == 1 ? "button_02" : "button_04";
        PickBtnTr.Find("Label").GetComponent<UILabel>().text = status == 2 ? "已领取":"领取";

        string path = UtilUnity.GetFullPath(PickBtnTr);
        UIEventManager.RegisterClickEvent(path, DispatchEvent, new System.Collections.ArrayList() { chargeAmount, status }, -1);
    }

    //根据领取状态做出反应，0是没达到充值数目，1是可领取，2是已领取。
    public void DispatchEvent(object args)
    {
        // Slot 0 of the boxed ArrayList holds the charge amount, not the title number, and that
        // amount is what the claim request sends.
        int labelType = (int)((System.Collections.ArrayList)args)[0];
        int status = (int)((System.Collections.ArrayList)args)[1];

        switch (status)
        {
            case 0:
                TinyTip.Instance().SetTip("充值数额不够，请充值!");
                break;
            case 1:
                ChargeRewards.PickOneRewards(labelType);
                break;
            case 2:
                TinyTip.Instance().SetTip("您已领取该项奖励!");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Gives the icon sprite for the first prize's card kind; a kind missing from this table throws
    /// KeyNotFoundException.
    /// </summary>
    private static Dictionary<string, string> CardAndSpriteName = new Dictionary<string, string>
                                                                    {
                                                                        {"whitecard","p0011"},    
                                                                        {"greencard","p0012"},
                                                                        {"bluecard","p0013"},
                                                                        {"purplecard","p0014"},
                                                                        {"orangecard","p0015"},
                                                                    };

}
