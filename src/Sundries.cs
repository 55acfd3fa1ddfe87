/*
 * Attaches to a removable object in the city and handles its selection, its removal countdown and
 * its removal requests. Setting MyInfo places the object and wires its click to
 * OpenThisSundriesUI; the countdown UI, its label and its bar are made or found lazily on first
 * use. RefreshProcessBar and GetRemainTime treat mInfo.state as the removal's start timestamp, and
 * every request goes through SundriesManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sundries : MonoBehaviour {
    public const string RES_KEY_MINE = "mine";
    public const string PATH_COUNT_UI = "UI/Panels/SundriesCountDown";
    private SundryInfo mInfo;
    public SundryInfo MyInfo
    {
        get
        {
            return mInfo;
        }
        // The click handler is registered once, however often MyInfo is set.
        set
        {
            mInfo = value;
            //set these values
            transform.position = mInfo.position;
            transform.parent = SundriesManager.SundriesRoot;
            UIEventListener.Get(gameObject).onClick -= OpenThisSundriesUI;
            UIEventListener.Get(gameObject).onClick += OpenThisSundriesUI;
        }
    }
    private Transform countDown;
    public Transform CountDown
    {
        get
        {
            if (countDown == null)
                countDown = UIManager.InstantiateToAnyParent(PATH_COUNT_UI, UtilUnity.GetFullPath(transform),"CountDown");
            return countDown;
        }
    }
    private UILabel infolab;

    public UILabel InfoLab
    {
        get
        {
            if (infolab == null)
                infolab = (UtilUnity.FindChild(CountDown, "Label").GetComponent<UILabel>());
            return infolab;
        }
    }

    private UISlider processBar;
    public UISlider ProcessBar
    {
        get
        {
            if (processBar == null)
                processBar = (UtilUnity.FindChild(CountDown, "ProgressBar").GetComponent<UISlider>());
            return processBar;
        }
    }
    public static void OpenThisSundriesUI(GameObject go)
    {
        // The clicked object must carry a Sundries component; any selected building is deselected
        // so only this object stays selected.
        SundriesUI.SelectedSundries = go.GetComponent<Sundries>();
        BuildingUtil.PlaySelectEffect(go.transform);
        if (CityBuildingCtrl.Instance.SelectedBuilding != null)
            CityBuildingCtrl.Instance.SelectedBuilding.Deselect();
        SundriesUI.Show();
    }

    /// <summary>
    /// refresh process bar
    /// </summary>
    public void RefreshProcessBar()
    {
        int now = UtilTime.GetTimeStamp();
        // For state 1000, maxTime 60 and now 1030, 30 seconds have passed, the bar is at 0.5 and
        // the label shows 30 seconds left.
        int costedTime = now - mInfo.state;
        float perc = (float)costedTime / mInfo.maxTime;
        // Completion is reported only for a positive state, and the label and bar are still set
        // after it.
        if (mInfo.state > 0 && costedTime >= mInfo.maxTime)
        {
            SendRemoveDone();
        }
        InfoLab.text = string.Format("剩余 {0} 秒",mInfo.maxTime-costedTime);
        ProcessBar.value = perc;
    }
    public int GetRemainTime()
    {
        int now = UtilTime.GetTimeStamp();
        int costedTime = now - mInfo.state;
        return mInfo.maxTime - costedTime;
    }
    public void CompletelyClear()
    {
        if(SundriesUI.SelectedSundries == this)
        {
            SundriesUI.Close();
        }
        SundriesManager.sundries.Remove(this);
        Destroy(gameObject);
    }
    private bool CheckRes()
    {
        // Gas must strictly exceed the mine cost; an equal amount counts as not enough.
        if (UserData.Instance.Gas > mInfo.cost_Res[RES_KEY_MINE])
        {
            return true;
        }
        else
            return false;
    }
    public void SendRemove()
    {
        // The queue is busy once used slots reach the total, for example 2 of 2.
        bool isqueueNormal = UserData.Instance.ProductUsedList < UserData.Instance.ProductTotalList;
        if (!isqueueNormal)
        {
            AlertDialog.ShowDialog(null, null, "提示", "建筑列队正忙...", new string[] { "确定" }, AlertDialog.Style.Error);
            return;
        }
        if (!CheckRes())
        {
            AlertDialog.ShowDialog(null, null, "提示", "资源不足", new string[] { "确定" }, AlertDialog.Style.Error);
            return;
        }
        SundriesManager.SendRemove(this);
    }
    public void SendCancelRemove()
    {
        SundriesManager.SendCancelRemove(this);
    }
    private void SendRemoveDone()
    {
        SundriesManager.RemoveDone(this);
    }
}
