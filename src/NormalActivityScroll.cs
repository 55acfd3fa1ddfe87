/*
 * Builds a scrollable list of activity entries under the Activity child, one entry per bean, and
 * keeps each entry's countdown text current. Open replaces any existing instance with a new
 * component on the target, stores the beans and rebuilds the list. Close clears the entries and
 * removes the component. Entries are named by bean id, and both the countdown coroutine and
 * SetNewCount find them again by that name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class NormalActivityScroll : MonoBehaviour
{
    /// <summary>
    /// The single live instance that the static Open, Close and SetNewCount work on.
    /// </summary>
    private static NormalActivityScroll sInstance;

    private List<LoginActivityBean> mSortedBeans;

    private void Start()
    {
        StartCoroutine(UpdateCountDown());
    }

    private void SetCountDownTime(LoginActivityBean bean, Transform tr)
    {
        int nowTime = TimeManager.GetServerTime();
        int sub = (int)bean.end_time - nowTime;
        string showStr = string.Empty;
        // The checks run in order: not yet started, then ended, then more than 31536000 remaining
        // (empty text), and otherwise a formatted countdown. For example, end_time 1000 at server
        // time 400 gives sub 600, which goes to FormatCdTime.
        if (bean.start_time > TimeManager.GetServerTime())
        {
            showStr = "未开启";
        }
        else if(sub <= 0)
        {
            showStr = "已结束";
        }
        else if (sub > 31536000)
        {
            showStr = string.Empty;
        }
        else
        {
            showStr = UtilMath.FormatCdTime(sub);
        }
        tr.Find("Desc").gameObject.GetComponent<UILabel>().text = showStr;
    }

    private void SetIconAndImage(LoginActivityBean bean, Transform tr)
    {
        tr.Find("Icon").gameObject.GetComponent<UISprite>().spriteName = bean.icon;
    }

    private IEnumerator UpdateCountDown()
    {
        while(true)
        {
            // The wait comes first, so the first refresh happens 0.5 seconds after Start; until
            // beans are set, the loop just keeps waiting.
            yield return new WaitForSeconds(0.5f);
            if(mSortedBeans == null)
            {
                continue;
            }
            Transform parentTr = transform.Find("Activity");
            foreach (LoginActivityBean bean in mSortedBeans)
            {
                string id = bean.id;
                // Relies on each entry being named by its bean id, as UpdateShow does.
                Transform tr = parentTr.Find(id);
                SetCountDownTime(bean, tr);
            }
        }
    }

    private void DelAllChildren()
    {
        Transform parentTr = transform.Find("Activity");
        foreach (Transform tr in parentTr)
        {
            UIManager.DestoryUI(tr);
        }
    }

    private void UpdateShow()
    {
        // Each old entry is handed to UIManager.DestoryUI before the new ones are built.
        DelAllChildren();
        if(mSortedBeans == null) 
        {
            return;
        }
        string prefabName = "UI/Panels/LoginReward/NormalActivityItem";
        Transform parentTr = transform.Find("Activity");
        string fullPathName = UtilUnity.GetFullPath(parentTr);
        Transform scrollCameraTr = transform.Find("ScrollCamera");
        Transform targetCameraTr = UIManager.GetUITransform("/UIRoot/Camera");
        // Points the scroll viewport at the main UI camera so the list is rendered through it.
        scrollCameraTr.gameObject.GetComponent<UIViewport>().sourceCamera = targetCameraTr.camera;
        foreach(LoginActivityBean bean in mSortedBeans)
        {
            string id = bean.id;
            Transform activityTr = UIManager.InstantiateToParent(prefabName, fullPathName, id);
            UIEventSender eventSender = activityTr.gameObject.AddComponent<UIEventSender>();
            // The click handler gets the id and the sender together in this array, and
            // OnClickActivity unpacks them in this order.
            object[] param = new object[] { id, eventSender };
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(activityTr), OnClickActivity, param);
            activityTr.gameObject.GetComponent<UIDragCamera>().draggableCamera = scrollCameraTr.gameObject.GetComponent<UIDraggableCamera>();
            Transform nameTr = activityTr.Find("Name");
            nameTr.gameObject.GetComponent<UILabel>().text = bean.name;
            SetCountDownTime(bean, activityTr);
            SetIconAndImage(bean, activityTr);
            activityTr.Find("New").gameObject.SetActive(bean.isNew != 0);
        }
        UIGrid grid = parentTr.gameObject.GetComponent<UIGrid>();
        // Asks the grid to lay out the new entries again.
        grid.repositionNow = true;
    }

    private void OnClickActivity(object param)
    {
        object[] arr = (object[])param;
        string id = (string)arr[0];
        UIEventSender eventSender = (UIEventSender)arr[1];
        LoginActivity.DispatchActivityEvent(id, eventSender);
    }

    public static void Open(Transform targetTr, List<LoginActivityBean> beans)
    {
        if (sInstance != null)
        {
            // Only the old component is destroyed here and its entries are not cleared, although
            // UpdateShow below clears the Activity child of the new target.
            Destroy(sInstance);
        }
        sInstance = targetTr.gameObject.AddComponent<NormalActivityScroll>();
        sInstance.mSortedBeans = beans;
        sInstance.UpdateShow();
    }

    public static void Close()
    {
        if (sInstance != null)
        {
            sInstance.DelAllChildren();
            Destroy(sInstance);
        }
    }

    public static void SetNewCount(string activityID, int count)
    {
        if (sInstance == null) return;
        Transform selfTr = sInstance.transform.Find("Activity");
        Transform activityTr = selfTr.Find(activityID);
        if(activityTr == null)
        {
            UtilLog.LogError("no activity transform:"+activityID);
            return;
        }
        Transform newCountTr = activityTr.Find("NewCount");
        // A count of zero or less hides the badge, and a positive count shows it with that amount.
        if(count <= 0)
        {
            newCountTr.gameObject.SetActive(false);
        }
        else
        {
            newCountTr.gameObject.SetActive(true);
            NewCountItem com = newCountTr.gameObject.GetComponent<NewCountItem>();
            com.Amount = count;
        }
        
    }
}
