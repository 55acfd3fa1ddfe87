/*
 * Runs a carousel of activity cards under this transform, one child per bean named by its id, with
 * mCurIndex centred and the other cards spread to both sides at shrinking scale and lower panel
 * depth. When idle, Update starts a one-step Move every AUTO_MOVE_INTERVAL seconds, and drags or
 * clicks on side cards start manual steps. mAutoMoving and mManualMoving keep a second move from
 * starting, and Move clears both when it ends. A separate coroutine rewrites every card's
 * countdown twice a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

public class TopActivityScroll : MonoBehaviour
{
    /// <summary>
    /// Each step away from the centre multiplies the card scale, and the next half-width, by this
    /// factor.
    /// </summary>
    public const float SCALE_SIZE = 0.8f;
    public const float AUTO_MOVE_INTERVAL = 3f;
    public const float MOVE_WIDTH = 360f;
    public const float MOVE_TIME = 0.5f;

    private static TopActivityScroll sInstance;

    private List<LoginActivityBean> mSortedBeans;
    /// <summary>
    /// Stays -1 until Open sets it to the middle of the list.
    /// </summary>
    private int mCurIndex = -1;
    private bool mAutoMoving;
    private bool mManualMoving;

    /// <summary>
    /// A negative value means no move has happened yet, and Update seeds it on the first frame so
    /// the first auto move waits a full interval.
    /// </summary>
    private float mLastMoveTime = -1f;
    private Coroutine mAutoMoveCoroutine;

    private void Start()
    {
        StartCoroutine(UpdateCountDown());
    }

    private bool CanAutoMove()
    {
        if (mManualMoving)
        {
            return false;
        }
        if (mAutoMoving)
        {
            return false;
        }
        if(Time.realtimeSinceStartup - mLastMoveTime < AUTO_MOVE_INTERVAL)
        {
            return false;
        }
        if(mSortedBeans == null)
        {
            return false;
        }
        if(mSortedBeans.Count <= 1)
        {
            return false;
        }
        return true;
    }

    private void Update()
    {
        if(mLastMoveTime < 0f)
        {
            mLastMoveTime = Time.realtimeSinceStartup;
        }
        if(CanAutoMove())
        {
            // Set before the coroutine starts, so later frames fail CanAutoMove while this move
            // runs.
            mAutoMoving = true;
            mAutoMoveCoroutine = StartCoroutine(Move(1, MOVE_TIME));
        }
    }

    private void SetCountDownTime(LoginActivityBean bean, Transform tr)
    {
        int nowTime = TimeManager.GetServerTime();
        int sub = (int)bean.end_time - nowTime;
        string showStr = string.Empty;
        // Unlike the normal list, there is no not-yet-started case here, and more than 31536000
        // remaining shows empty text.
        if (sub <= 0)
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

    private void SetImage(LoginActivityBean bean, Transform tr)
    {
        tr.Find("Icon").gameObject.GetComponent<UISprite>().spriteName = bean.image;
    }

    private IEnumerator UpdateCountDown()
    {
        while(true)
        {
            if(mSortedBeans != null)
            {
                foreach(LoginActivityBean bean in mSortedBeans)
                {
                    string id = bean.id;
                    Transform tr = transform.Find(id);
                    // Cards may not exist yet before UpdateActivity builds them, or may have been
                    // cleared, so missing ones are skipped.
                    if(tr == null)
                    {
                        continue;
                    }
                    SetCountDownTime(bean, tr);
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    // 更新缩放和位置
    public void UpdateScaleAndPos()
    {
        // Needs non-null beans and a valid mCurIndex, and each card needs a BoxCollider and a
        // UIPanel.
        int count = mSortedBeans.Count;
        int halfCount = count / 2;
        // 中间
        int middle = mCurIndex;
        LoginActivityBean middleBean = mSortedBeans[middle];
        Transform middleTr = transform.Find(middleBean.id);
        middleTr.localScale = Vector3.one;
        middleTr.localPosition = Vector3.zero;
        
        float width = middleTr.gameObject.GetComponent<BoxCollider>().size.x;
        float xOffset = 0;
        float scaleSize = 1f;
        int depth = middleTr.gameObject.GetComponent<UIPanel>().depth;
        // Example with 5 cards, centre 2, width W and depth d: i=1 puts cards 1 and 3 at -W/2 and
        // +W/2 with scale 0.8 and depth d-1, and i=2 puts cards 0 and 4 at -0.9W and +0.9W with
        // scale 0.64 and depth d-3. Adding count before the modulo keeps the left index
        // non-negative. With 4 cards and centre 2, i=2 gives index 0 on both sides, so card 0 ends
        // up on the right.
        for (int i = 1; i <= halfCount; i++)
        {
            xOffset += width / 2;
            scaleSize *= SCALE_SIZE;
            depth -= i;
            width *= SCALE_SIZE;
            // left
            int left = (middle - i + count) % count;
            if (left >= 0)
            {
                LoginActivityBean bean = mSortedBeans[left];
                Transform tr = transform.Find(bean.id);
                tr.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
                tr.localPosition = new Vector3(-xOffset, 0, 0);
                tr.gameObject.GetComponent<UIPanel>().depth = depth;
            }
            // right
            int right = (middle + i) % count;
            if (right < count)
            {
                LoginActivityBean bean = mSortedBeans[right];
                Transform tr = transform.Find(bean.id);
                tr.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
                tr.localPosition = new Vector3(xOffset, 0, 0);
                tr.gameObject.GetComponent<UIPanel>().depth = depth;
            }
        }
    }

    private IEnumerator Move(int pageDelta, float moveTime)
    {
        // Stamped at the start, so the auto interval is counted from the moment this move began.
        mLastMoveTime = Time.realtimeSinceStartup;
        int beanCount = mSortedBeans.Count;
        int halfCount = beanCount / 2;
        // Wraps the new centre around the list; for example, mCurIndex 0 with pageDelta -1 and 5
        // cards gives (0 - 1 + 5) % 5 = 4.
        int middle = (mCurIndex + pageDelta + beanCount) % beanCount;
        LoginActivityBean middleBean = mSortedBeans[middle];
        Transform middleTr = transform.Find(middleBean.id);
        TweenPosition.Begin(middleTr.gameObject, moveTime, Vector3.zero);
        TweenScale.Begin(middleTr.gameObject, moveTime, Vector3.one);
        float width = middleTr.gameObject.GetComponent<BoxCollider>().size.x;
        float xOffset = 0;
        float scaleSize = 1f;
        int depth = middleTr.gameObject.GetComponent<UIPanel>().depth;
        for(int i = 1; i <= halfCount; i++)
        {
            xOffset += width / 2;
            scaleSize *= SCALE_SIZE;
            depth -= i;
            width *= SCALE_SIZE;
            // left
            int left = (middle - i + beanCount) % beanCount;
            if (left >= 0)
            {
                LoginActivityBean bean = mSortedBeans[left];
                Transform tr = transform.Find(bean.id);
                Vector3 toScale = new Vector3(scaleSize, scaleSize, scaleSize);
                Vector3 toPos = new Vector3(-xOffset, 0, 0);
                tr.gameObject.GetComponent<UIPanel>().depth = depth;
                TweenScale.Begin(tr.gameObject, moveTime, toScale);
                TweenPosition.Begin(tr.gameObject, moveTime, toPos);
            }
            // right
            int right = (middle + i) % beanCount;
            if (right < beanCount)
            {
                LoginActivityBean bean = mSortedBeans[right];
                Transform tr = transform.Find(bean.id);
                Vector3 toScale = new Vector3(scaleSize, scaleSize, scaleSize);
                Vector3 toPos = new Vector3(xOffset, 0, 0);
                tr.gameObject.GetComponent<UIPanel>().depth = depth;
                TweenScale.Begin(tr.gameObject, moveTime, toScale);
                TweenPosition.Begin(tr.gameObject, moveTime, toPos);
            }
        }
        yield return new WaitForSeconds(moveTime);
        // The index is committed only after the tweens finish. The snap then sets the exact final
        // layout, and both flags are cleared so that a new move can start.
        mCurIndex = middle;
        UpdateScaleAndPos();
        mAutoMoving = false;
        mManualMoving = false;
    }

    /// <summary>
    /// Stops the running auto move through its handle before a manual move starts.
    /// </summary>
    private void StopAutoMove()
    {
        if (mAutoMoving)
        {
            if (mAutoMoveCoroutine != null)
            {
                // Stopping here skips the end of Move, so mCurIndex keeps its old value and the
                // manual move starts from it.
                StopCoroutine(mAutoMoveCoroutine);
                mAutoMoveCoroutine = null;
            }
            mAutoMoving = false;
        }
    }

    private void OnDrag(Vector2 delta)
    {
        StopAutoMove();
        // Later drag events are ignored until Move clears mManualMoving, so each move advances one
        // card.
        if (mManualMoving)
        {
            return;
        }
        mManualMoving = true;
        // Dragging right centres the previous card (pageDelta -1), and a left drag or zero delta
        // centres the next one.
        if (delta.x > 0)
        {
            StartCoroutine(Move(-1, MOVE_TIME));
        }
        else
        {
            StartCoroutine(Move(1, MOVE_TIME));
        }
    }

    private void DelAllChildren()
    {
        foreach (Transform tr in transform)
        {
            UIManager.DestoryUI(tr);
        }
    }

    private void UpdateActivity()
    {
        DelAllChildren();
        if(mSortedBeans == null)
        {
            return;
        }
        int count = mSortedBeans.Count;
        if(count <= 0)
        {
            return;
        }
        if(mCurIndex<0 || mCurIndex >= count)
        {
            return;
        }
        string prefabName = "UI/Panels/LoginReward/TopActivityItem";
        string fullPathName = UtilUnity.GetFullPath(transform);
        foreach(LoginActivityBean bean in mSortedBeans)
        {
            Transform tr = UIManager.InstantiateToParent(prefabName, fullPathName, bean.id);
            UIEventSender eventSender = tr.gameObject.AddComponent<UIEventSender>();
            // The sender itself is the click argument, and OnClickAction reads the card id back
            // from its object name.
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(tr), OnClickAction, eventSender);
            tr.Find("Name").gameObject.GetComponent<UILabel>().text = bean.name;
            SetCountDownTime(bean, tr);
            SetImage(bean, tr);
        }
        UpdateScaleAndPos();
    }

    private void OnClickAction(object param)
    {
        UIEventSender eventSender = (UIEventSender)param;
        string id = eventSender.name;
        LoginActivityBean bean = mSortedBeans[mCurIndex];
        if (bean.id == id)
        {
            LoginActivity.DispatchActivityEvent(id, eventSender);
            return;
        }
        // 点击了非中间元素
        StopAutoMove();
        int count = mSortedBeans.Count;
        int targetIndex = 0;
        // Scans the list for the clicked card, and if no id matches, targetIndex ends at count.
        foreach (LoginActivityBean b in mSortedBeans)
        {
            if(b.id == id)
            {
                break;
            }
            targetIndex++;
        }
        // Example with 5 cards and centre 2: clicking card 1 gives (2 - 1 + 5) % 5 = 1, so Next
        // moves the centre to 1, while card 3 gives 4, which is above halfCount 2, so Prev moves
        // the centre to 3.
        int halfCount = count / 2;
        // This compares the wrapped distance to the left of the centre. Targets
        // in that range call Next, which moves by -1.
        if ((mCurIndex - targetIndex + count) % count <= halfCount)
        {
            Next(1);
        }
        else
        {
            Prev(1);
        }
    }

    /// <summary>
    /// Prev moves the centre forward by one (Move with +1) and Next moves it back by one, so each
    /// call moves exactly one card.
    /// </summary>
    private void Prev(int i)
    {
        if (mSortedBeans == null || mSortedBeans.Count <= 0) return;
        StartCoroutine(Move(1, MOVE_TIME));
    }

    private void Next(int i)
    {
        if (mSortedBeans == null || mSortedBeans.Count <= 0) return;
        StartCoroutine(Move(-1, MOVE_TIME));
    }

    public static void Open(Transform targetTr, List<LoginActivityBean> beans)
    {
        if (sInstance != null)
        {
            Destroy(sInstance);
        }
        sInstance = targetTr.gameObject.AddComponent<TopActivityScroll>();
        sInstance.mSortedBeans = beans;
        // Starts centred on the middle card: for example, 5 beans give index 2 and 4 beans also
        // give 2. beans must not be null.
        sInstance.mCurIndex = beans.Count / 2;
        sInstance.UpdateActivity();
    }

    public static void Close()
    {
        if (sInstance != null)
        {
            sInstance.DelAllChildren();
            Destroy(sInstance);
        }
    }
}
