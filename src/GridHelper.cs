/*
 * 对UIGrid进行一个扩展，
 */

using UnityEngine;

/// <summary>
/// UIGrid extension that lays children out in a single row or column and names each added child
/// with a running counter.
/// </summary>
public class GridHelper : UIGrid
{
    public GameObject childObject;

    int mySpecialId = 0; //设定子物体的编号  暂时名字作为编号

    /// <summary>
    /// 添加子物体
    /// </summary>
    /// <param name="obj"></param>
    public bool AddItem(GameObject obj)
    {
        if (obj == null)
        {
            UtilLog.LogError("no child object!");
            return false;
        }

        // Assumes one child already sits under the grid, so the first added item lands at slot 0;
        // with no children the first item goes to slot -1.
        int cnt = transform.childCount - 1;

        if (arrangement == Arrangement.Vertical)
        {
            obj.transform.localPosition = new Vector3(0, -cellHeight * cnt, 0);
        }
        else
        {
            obj.transform.localPosition = new Vector3(cellWidth * cnt, 0, 0);
        }

        obj.transform.localScale = Vector3.one;
        //生成信的物体绑定到UIGrid管理
        obj.transform.parent = transform;
        // Names come from a counter that never resets, so DelItemByName works by these numbers
        // even after deletions leave gaps.
        obj.name = (mySpecialId++) + string.Empty;

        return true;
    }

    /// <summary>
    /// 根据名字删除一个物体
    /// </summary>
    /// <param name="specialname"></param>
    public bool DelItemByName(string specialName)
    {

        if (specialName == null)
        {
            UtilLog.LogError("no child Name!");
            return false;
        }
        Transform delTrans = transform.FindChild(specialName);
        GameObject delObject = delTrans != null ? delTrans.gameObject : null;

        if (delObject == null)
        {
            UtilLog.LogWarning("can't find this child! please give a right name!");
            return false;
        }
        
        //统计子物体的总个数
        int cnt = transform.childCount;

        // Index is read back from the local position, so it is only right while children sit
        // exactly on the grid cells.
        int childIndex = getChildIndex(delObject);

        Vector3 delLocalPos = delObject.transform.localPosition;

        // Destroy is deferred to the end of the frame, so the child is detached first to drop it
        // from childCount and GetChild in the loop below.
        delObject.transform.parent = null;
        Destroy(delObject);

        //调整所有的剩余物体位置顺序
        // Child 0 is the one AddItem expects, so the child at index i sits in cell i - 1.
        for (int i = childIndex + 1; i < transform.childCount; ++i)
        {
            Transform childTrans = transform.GetChild(i);

            Vector3 chagePos=new Vector3 ();
            if (arrangement == Arrangement.Vertical)
            {
                chagePos = new Vector3(0, -cellHeight * (i - 1), 0);
            }
            else
            {
                chagePos= new Vector3(cellWidth * (i - 1), 0, 0);
            }

            childTrans.localPosition=chagePos;
        }
        return true;
    }

    /// <summary>
    /// Removes every child at once with DestroyImmediate, so childCount drops on each pass and
    /// index 0 is always the next child.
    /// </summary>
    public void DelAllChild()
    {
        int childCnt = transform.childCount;

        for (int i = 0; i < childCnt; ++i)
        {
            if (transform.childCount >0)
            {
                DestroyImmediate(transform.GetChild(0).gameObject);
            }
        }

    }

    public int getChildIndex(GameObject tempItem){
        int cnt = transform.childCount;

        int index=0;
        if (arrangement == Arrangement.Vertical)
        {
            //由于是负数 先除 取绝对值在强转
            index = -(int)(tempItem.transform.localPosition.y / cellHeight);
        }
        else
        {
            // For a horizontal grid x is non-negative, so truncation gives the cell number, e.g.
            // x=240 with cellWidth 80 gives 2.
            index = (int)(tempItem.transform.localPosition.x / cellWidth);
        }
        return index;
    }

    public void RepositionHelper(int index)
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
