/*
 * Scrolling chat log whose entries are RichTextItem children seen through a draggable
 * ScrollCamera. AddText builds one entry per message, evicts the oldest past maxCount and calls
 * UpdateAllPos. UpdateAllPos stacks entries upward from the newest at the bottom, lifts short
 * content to the top of the view, toggles colliders by overflow and resets the camera. allItems is
 * ordered oldest first.
 */
using UnityEngine;
using System.Collections;

public class RichText : MonoBehaviour
{
    public int maxCount = 20;

    /// <summary>
    /// Shared by all instances and only incremented, so ids start at 1 and never repeat across
    /// logs.
    /// </summary>
    private static int itemId = 0;

    private ArrayList allItems;

    private UIDraggableCamera draggableCamera;

    public Vector2 viewSize = new Vector2(500f, 180f);

    private Vector3 camerastartpos = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Extra width, shared by all instances, added to viewSize.x for colliders and line placement.
    /// </summary>
    public static int timewidth;
    /// <summary>
    /// Gap below each entry, counted in the layout, the collider height and the bottom line's
    /// position.
    /// </summary>
    public static int bankheight = 32;

    public AnimationClip myani;

    private void Awake()
    {
        // Needs a UIDraggableCamera and a "ScrollCamera" child under the parent; the start
        // position is kept so UpdateAllPos can undo scrolling.
        draggableCamera = transform.parent.GetComponentInChildren<UIDraggableCamera>();
        transform.parent.Find("ScrollCamera").gameObject.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
        camerastartpos = transform.parent.Find("ScrollCamera").localPosition;
    }

    private string GetChildNameByIndex(int index)
    {
        return string.Format("RichTextItem{0:d}", index);
    }

    private void OnDestroy()
    {
        if (allItems != null)
            allItems.Clear();

        allItems = null;
    }

    /// <summary>
    /// Shifts every entry by yDelta without relayout; does nothing for a missing or empty list.
    /// </summary>
    private void MoveAll(int yDelta)
    {
        if (allItems == null || allItems.Count <= 0)
            return;

        foreach (RichTextItem item in allItems)
        {
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y + yDelta, item.transform.localPosition.z);
        }
    }

    private ArrayList GetAllItems()
    {
        return allItems;
    }

    private Vector2 GetViewSize()
    {
        return viewSize;
    }

    private void UpdateAllPos(Vector2 viewSize)
    {
        // Starts at the view's bottom edge, e.g. viewSize.y 180 gives -90.
        float y = (int)(0f - viewSize.y) / 2;

        if (allItems == null)
            return;

        int count = allItems.Count;
        int cnt = 0;

        for (int i = count - 1; i >= 0; --i)
        {
            RichTextItem item = allItems[i] as RichTextItem;

            RichTextParam param = item.gameObject.GetComponent<RichTextParam>();
            if (param)
            {
                // Position uses RichTextParam.size.y when present, while the overflow total cnt
                // always uses GetHeight.
                y += param.size.y + bankheight;
            }
            else
                y += item.GetHeight() + bankheight;

            cnt += item.GetHeight() + bankheight;

            item.transform.localPosition = new Vector3(0f, y, -2f);
        }

        // Example: a 180-high view with two 20-high entries gives y values -38 and 14 and a cnt of
        // 104, so both rise by 76 to 38 and 90, putting the oldest at the top.
        if (cnt < viewSize.y)
        {
            float ydiff = viewSize.y - cnt;

            for (int i = count - 1; i >= 0; --i)
            {
                RichTextItem item = allItems[i] as RichTextItem;

                Vector3 vec = item.transform.localPosition;
                vec.y += ydiff;
                item.transform.localPosition = new Vector3(vec.x, vec.y, vec.z);
            }
        }

        // Content that fits disables the child colliders UIDragCamera needs for drags, so the log
        // cannot scroll; overflowing content re-enables them.
        if (cnt < viewSize.y)
        {
            int tmpChCnt = base.gameObject.transform.childCount;

            for (int i = 0; i < tmpChCnt; ++i)
            {
                if(base.gameObject.transform.GetChild(i).gameObject.GetComponent<BoxCollider>())
                    base.gameObject.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            int tmpChCnt = base.gameObject.transform.childCount;

            for (int i = 0; i < tmpChCnt; ++i)
            {
                if (base.gameObject.transform.GetChild(i).gameObject.GetComponent<BoxCollider>())
                    base.gameObject.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }

        // The spring is stopped so it cannot pull the camera off the reset start position.
        if (draggableCamera.gameObject.GetComponent<SpringPosition>())
            draggableCamera.gameObject.GetComponent<SpringPosition>().enabled = false;

        draggableCamera.gameObject.transform.localPosition = camerastartpos;

        UIPanel[] tmpUIPanel = base.gameObject.GetComponentsInChildren<UIPanel>();

        foreach (UIPanel tmpItem in tmpUIPanel)
        {
            tmpItem.alpha = 1f;
        }

        if (allItems.Count <= 0)
            return;

        // Only the oldest entry shows its top line; AppendTime creates every one hidden.
        RichTextItem item1 = allItems[0] as RichTextItem;

        item1.transform.Find("LineTop").gameObject.SetActive(true);
    }

    public void UpdateAllPos()
    {
        UpdateAllPos(GetViewSize());
    }

    public int AddText(string text, string time)
    {
        if (allItems == null)
        {
            allItems = new ArrayList();
        }

        // Evicting before adding keeps at most maxCount entries; the layout is redone further
        // down.
        if (allItems.Count >= maxCount)
        {
            RichTextItem itemToRemove = allItems[0] as RichTextItem;
            allItems.RemoveAt(0);
            UnityEngine.Object.Destroy(itemToRemove.gameObject);
        }

        itemId++;

        int id = itemId;
        Vector2 winsize = GetViewSize();

        GameObject go = new GameObject(GetChildNameByIndex(id));
        UIDragCamera ddd = go.AddComponent<UIDragCamera>();
        ddd.draggableCamera = draggableCamera;
        go.transform.parent = this.transform;
        go.layer = this.gameObject.layer;
        go.transform.localScale = Vector3.one;

        RichTextItem item = go.AddComponent<RichTextItem>();
        item.id = id;
        // Text is set before AppendTime because the bottom line is placed from GetHeight.
        item.SetText(text, (int)winsize.x);

        AppendTime(go, time);

        go.AddComponent<UIPanel>();

        Animation aniTmp = go.AddComponent<Animation>();
        // The clip is registered as "uipanelshowin05" and waits until the layout below has placed
        // the entry.
        aniTmp.AddClip(myani, "uipanelshowin05");
        aniTmp.clip = myani;
        aniTmp.playAutomatically = false;

        allItems.Add(item);

        int itemHeight = item.GetHeight();

        BoxCollider clider = go.AddComponent<BoxCollider>();
        // Example: width 500, timewidth 0 and height 40 give center (250,-36) and size (500,72),
        // covering the entry and its gap below.
        clider.center = new Vector3((winsize.x + timewidth) / 2f, -itemHeight / 2 - bankheight / 2, 0f);
        clider.size = new Vector3(winsize.x + timewidth, itemHeight + bankheight, 0);

        UpdateAllPos();

        // An inactive entry skips its intro; every Animation in the entry's children is started,
        // not only the one added here.
        if (item.gameObject.activeInHierarchy)
        {
            Animation[] aniArr = item.gameObject.GetComponentsInChildren<Animation>();
            foreach (Animation tmpAni in aniArr)
            {
                tmpAni.Play();
            }
        }

        return id;
    }

    private void ClearAllContent()
    {
        if (allItems == null)
            return;

        foreach (RichTextItem item in allItems)
        {
            UnityEngine.Object.Destroy(item.gameObject);
        }

        allItems.Clear();
    }

    /// <summary>
    /// Entries not in the list are ignored; a removed one is destroyed and the rest are laid out
    /// again.
    /// </summary>
    public void RemoveContent(RichTextItem item)
    {
        if (allItems == null)
            return;

        if (allItems.Contains(item))
        {
            GameObject obj = item.gameObject;
            allItems.Remove(item);
            UnityEngine.Object.Destroy(obj);
            UpdateAllPos();
        }
    }

    /// <summary>
    /// Drops the entry from allItems only, leaving its GameObject in place; an unknown id removes
    /// nothing but still triggers a relayout.
    /// </summary>
    private void RemoveContentById(int id)
    {
        if (allItems == null)
            return;

        RichTextItem item = null;
        foreach (RichTextItem item1 in allItems)
        {
            if (item1.id == id)
            {
                item = item1;
                break;
            }
        }

        allItems.Remove(item);
        UpdateAllPos();
    }

    /// <summary>
    /// Adds two "Line" prefab copies centred on the entry: "LineTop" at the top, turned 180 degrees
    /// about Y and hidden, and another at height plus gap below the origin, the collider's bottom
    /// edge.
    /// </summary>
    private void AppendTime(GameObject richtextitem, string time)
    {
        GameObject line = null;
        GameObject go = null;
        Transform root = null;

        line = UIManager.GetUIPrefab("UI/RichText/special/" + "Line");
        go = Instantiate(line) as GameObject;
        root = go.transform;
        root.parent = richtextitem.transform;
        root.localPosition = new Vector3((GetViewSize().x + timewidth) / 2f, -2f, 0f);
        root.localScale = Vector3.one;
        Quaternion quter = new Quaternion();
        quter.eulerAngles = new Vector3(0, 180, 0);
        root.localRotation = quter;
        go.name = "LineTop";
        go.SetActive(false);

        line = UIManager.GetUIPrefab("UI/RichText/special/" + "Line");
        go = Instantiate(line) as GameObject;
        root = go.transform;
        root.parent = richtextitem.transform;
        root.localPosition = new Vector3((GetViewSize().x + timewidth) / 2f, -(richtextitem.GetComponent<RichTextItem>().GetHeight() + bankheight), 0f);
        root.localScale = Vector3.one;
        quter = new Quaternion();
        quter.eulerAngles = new Vector3(0, 0, 0);
        root.localRotation = quter;
    }

}
