/*
 * Builds nine discount labels, 1折 to 9折, in a three-by-three grid under RollList and moves a sign
 * icon between them. StartDraw schedules RollSign every 0.1 s, and each tick hops the sign to a
 * random slot other than the current one. StopDraw cancels the schedule and parks the sign on the
 * given slot. The static instance is set in Start, so the static calls need the component to have
 * started first.
 */
using UnityEngine;
using System.Collections.Generic;

//在panel上，随机显示折扣
public class LuckyDraw : MonoBehaviour {
    private static int schId = -1;
    private static LuckyDraw instance = null;//脚本实例
    private static List<Transform> discountTrs = new List<Transform>(); //折扣标签

    private GameObject signGobj;//标志物体
    private int curNum = 1;//从1-9随机显示

    public static void ActiveSelf(bool active)
    {
        if (!instance) return ;
        instance.gameObject.SetActive(active);
    }
    
    public static void StartDraw()
    {
        // The schedule id is overwritten, so a second StartDraw without a StopDraw loses the first
        // id.
        schId = TimeManager.RunTimeEvery(0.1f, RollSign);
    }

    public static void StopDraw(int pos)
    {
        // A position outside 1 to 9 returns early, leaving the schedule running and the sign
        // rolling.
        if (pos <= 0 || pos > 9)
        {
            return;
        }
        TimeManager.RemoveSchedule(schId);
        schId = -1;
        instance.SetSignAtIndex(pos);
    }

    private static void RollSign(object args)
    {
        if (instance == null)
        {
            return ;
        }
        
        instance._RollSign(null);
    }
	
    void Start() {
        instance = this;
        signGobj = transform.Find("SignIcon").gameObject;

        InitAllDiscount();
	}

    private void _RollSign(object args)
    {
        curNum = GetRandomNum(curNum);
        SetSignAtIndex(curNum);
        signGobj.gameObject.SetActive(true);
    }

    private void SetSignAtIndex(int pos)
    {
        Transform parentTransform = this.transform.Find(string.Format("RollList/{0}", pos));
        signGobj.transform.parent = parentTransform;
        signGobj.transform.localPosition = Vector3.zero;
    }

    private int GetRandomNum(int cur)
    {
        // Draws again whenever the result equals the current slot, so every tick moves the sign.
        while (true)
        {
            int tmp = 1 + (int)(UnityEngine.Random.value * 9);
            if (cur == tmp) continue;
            return tmp;
        }
    }

    //显示
    private void InitAllDiscount()
    {
        // The label list is static, so only the first instance builds the labels; OnDestroy
        // empties it so the next panel builds them again.
        if (discountTrs.Count > 0)
        {
            return ;
        }
        Transform trans = null;
        string parentPath = UtilUnity.GetFullPath(this.transform.Find("RollList"));
        for (int i = 0; i < 9; i++)
        {
            trans = UIManager.InstantiateToParent("UI/DiscountSale/Discount", parentPath, (i + 1).ToString());
            // Three per row, 100 apart horizontally and 90 apart vertically: i = 0 sits at (-100,
            // 180), i = 4 at (0, 90) and i = 8 at (100, 0).
            trans.localPosition = new Vector3(-100 + (i% 3) * 100, 180 - (i/ 3) * (90));
            trans.Find("Label").GetComponent<UILabel>().text = string.Format("{0}折", i + 1);
            discountTrs.Add(trans);
        }
    }

    void OnDestroy()
    {
        discountTrs.Clear();
    }
}
