/*
 * Animates the lottery wheel: a single flag highlight steps around eight slots, fast at first and
 * then slower, and stops on the slot whose rewardId equals LoginReward.getLoginRewardId() once
 * enough time has passed. LoginReward starts it through SetEnable(true) and can replay a finished
 * result with GetRewardIndex. Both paths end in LoginReward.EnableBaoCangPanel. The static
 * Instance is what LoginReward checks before calling in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoginRewardCtr : MonoBehaviour
{
    public static LoginRewardCtr Instance;

    List<GameObject> items = new List<GameObject>();
    public int lastSpeed = 10;
    private int speed = 0;

    private GameObject oldObj = null;
    private int index = 0;
    private int totalTime = 4;
    /// <summary>
    /// Seconds since the last reset, starting at 1. The integer part selects the step interval in
    /// Update.
    /// </summary>
    private float nowTime = 1;

    void Awake()
    {
        Instance = this;
        // Expects children named "0" to "7", each with a Flag child; a missing child throws.
        for (int i = 0; i < 8; i++)
        {
            GameObject tempObj = this.transform.FindChild("" + i).FindChild("Flag").gameObject;
            items.Add(tempObj);
        }
        // The upper bound is exclusive for int Range, so the spin starts on one of slots 0 to 6.
        index = UnityEngine.Random.Range(0, 7);
        this.enabled = false;
    }

    public void GetRewardIndex()
    {
        StartCoroutine("OnGetRewardIndex");
    }

    /// <summary>
    /// Waits until the end of the frame before reading the slots' reward ids. If several slots
    /// match, the showcase ends on the last one.
    /// </summary>
    public IEnumerator OnGetRewardIndex()
    {
        yield return new WaitForEndOfFrame();
        int len = this.items.Count;
        int i = 0;
        while (i < len)
        {
            LoginRewardItem tempSp = items[i].transform.parent.GetComponent<LoginRewardItem>();
            if (tempSp && tempSp.rewardId == LoginReward.getLoginRewardId())
            {
                LoginReward.SetRewardBtEnable(false);
                LoginReward.EnableBaoCangPanel(true, i);
            }
            i++;
        }
    }
    //定时改变记数次数
    void Update()
    {
        nowTime += Time.deltaTime;
        // The interval grows with time: at second 1 a step each frame, at 2 every 2nd frame, at 3
        // every 3rd, then every lastSpeed frames.
        if (speed != (int)nowTime)
        {
            speed = (int)nowTime;
        }

        if (speed == 0)
        {
            if (Time.frameCount % 1 == 0)
            {
                SetPos();
            }
        }
        else if (speed > 0 && speed < 4)
        {
            if (Time.frameCount % speed == 0)
            {
                SetPos();
            }
        }
        else
        {
            if (Time.frameCount % lastSpeed == 0)
            {
                SetPos();
            }
        }
    }
    void SetPos()
    {
        AudioManager.PlayOnce("m189");

        if (oldObj)
        {
            oldObj.SetActive(false);
        }

        // Advances and wraps the index after the slot has been read, so slot 7 is followed by slot
        // 0.
        oldObj = items[index++];
        oldObj.SetActive(true);

        LoginRewardItem checkedItem = oldObj.transform.parent.GetComponent<LoginRewardItem>();
        if (index > 7)
        {
            index = 0;
        }
        // Stopping is allowed only once the integer time reaches totalTime, which is 3 seconds
        // after a reset since nowTime starts at 1, and only on the matching slot.
        if ((int)nowTime >= totalTime && LoginReward.getLoginRewardId() == checkedItem.rewardId)
        {
            AudioManager.PlayOnce("m188");
            //注意奖励数据的发送时机，可能会和服务器数据不同步
            LoginReward.EnableBaoCangPanel(true, checkedItem);
            this.enabled = false;
            SetEnable(false);
        }
    }
    /// <summary>
    /// Every call restarts the timer, so enabling always begins at full speed.
    /// </summary>
    public void SetEnable(bool isEnable)
    {
        ResetReward();
        this.enabled = isEnable;
    }

    public void ResetReward()
    {
        speed = 0;
        nowTime = 1f;
    }

    public static void Clear()
    {
        // Destroys only the component, not its GameObject; Instance then tests false under Unity's
        // null check.
        Destroy(Instance);
    }

    /// <summary>
    /// Shows one tip per reward id, spaced one second apart: ids [a, b, c] appear at 0, 1 and 2
    /// seconds. The id is copied to a local inside the loop, so each delegate keeps its own.
    /// </summary>
    public static void OnCommonPickReward(object rpcdata)
    {
        List<object> obj = (List<object>)rpcdata;

        int i = 0;
        foreach (var value in obj)
        {
            object id = value;
            TimeManager.RunAfterTime(i * 1, delegate(object o)
            {
                TinyTip.Instance().SetTip("恭喜你获得[00ff00]" + LoginRewardDataInfo.GetRewardTipsById(Convert.ToInt32(id)) + "[-]");
            }, null);
            i++;
        }
    }
}
