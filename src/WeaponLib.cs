/*
 * Read-only browser of the weapon library, shown in pages of 30. Open takes the library table from
 * the weapon data, shows its count against the maximum, copies the table's values into a sorted
 * list, and draws page 1. Prev/Next clicks and horizontal drags step pages through
 * OnClickChangePage. Clicking an item moves the select frame onto it and shows its description;
 * nothing here changes the library.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using WeaponDataStructure;

public class WeaponLib : WeaponSubSystem
{
    /// <summary>
    /// Items per page, shared by GenPageInfo and ShowPage.
    /// </summary>
    public const int PAGE_SIZE = 30;

    private int maxPage = 1;
    private int curPage = 1;
    private List<WeaponDataStructure.Weapon> weaponList;
    /// <summary>
    /// Cleared when a drag triggers a page step, and restored by ShowPage or when the page cannot
    /// move.
    /// </summary>
    private bool canDragShowPage = true;
    private Transform dragListener;
    private GameObject tmpDragger;

    public WeaponLib()
    {
    }

    public override string GetPrefabPath()
    {
        return "UI/Weapon/WeaponLib";
    }

    public override string GetName()
    {
        return "WeaponLib";
    }

    public override void Open()
    {
        // RegisterEvents must run before ShowPage, because it finds the dragListener template that
        // ShowPage clones. GenPageInfo must run before ShowPage, because it builds weaponList and
        // maxPage.
        base.Open();
        RegisterEvents();

        var data = WeaponSystem.GetWeaponData();
        var weaponTable = data.GetLibWeaponTable();
        int libCount = weaponTable.Count;
        ShowCapacity(libCount);
        GenPageInfo(weaponTable);
        ShowPage(1);
    }

    public override void RegisterEvents()
    {
        string root = "/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/WeaponLib";
        UIEventManager.RegisterClickEvent(root + "/Prev", OnClickChangePage, -1);
        UIEventManager.RegisterClickEvent(root + "/Next", OnClickChangePage, 1);

        // An inactive template; each page gets an active clone.
        dragListener = panelTr.Find("DragListener");
        dragListener.gameObject.SetActive(false);
    }

    private void OnClickChangePage(object param)
    {
        // Clamps curPage plus the step to 1..maxPage. If the result equals curPage, only a tip is
        // shown and dragging is re-enabled.
        int dir = (int) param;
        UtilLog.LogDebug("WEAPON OnClickShowChangePage " + dir);

        int pageToChange = this.curPage + dir;
        if (pageToChange < 1)
        {
            pageToChange = 1;
        }

        if (pageToChange > maxPage)
        {
            pageToChange = maxPage;
        }

        // you have already in this page
        if (pageToChange == this.curPage)
        {
            TinyTip.ShowTips("当前是最后一页了");
            canDragShowPage = true;
            return;
        }

        ShowPage(pageToChange);
    }

    #region UI Helper

    private void ShowCapacity(int capacity)
    {
        int maxSize = WeaponSystem.GetWeaponData().GetMaxLibSize();
        // The [FFFFFF] and [-] tags are NGUI label colour markup; they draw the slash and the
        // maximum in white.
        panelTr.Find("Capacity").gameObject.GetComponent<UILabel>().text = string.Format("{0} [FFFFFF]/ {1}[-]", capacity,
            maxSize);
    }

    private void GenPageInfo(Dictionary<string, WeaponDataStructure.Weapon> weaponTable)
    {
        // Rounds up. For example, 65 weapons give 65/30 = 2 with remainder 5, so there are 3
        // pages. An empty table gives 1 page.
        curPage = 0;
        maxPage = weaponTable.Count/PAGE_SIZE;
        if (weaponTable.Count % PAGE_SIZE != 0)
        {
            ++maxPage;
        }
        if (maxPage < 1)
        {
            maxPage = 1;
        }

        // Copies the table's values and sorts them, since a Dictionary's enumeration order is not
        // defined. The index of each item in this list is what the click data refers to.
        weaponList = new List<WeaponDataStructure.Weapon>();
        foreach (var item in weaponTable.Values)
        {
            weaponList.Add(item);
        }
        WeaponSystem.SortWeapon(weaponList, false);
    }

    private void ShowPage(int page)
    {
        this.curPage = page;
        Transform pageText = panelTr.Find("Page");
        pageText.gameObject.GetComponent<UILabel>().text = string.Format("{0}/{1}", curPage, maxPage);

        Transform weaponParent = panelTr.Find("Weapons");
        string parentFullPath = UtilUnity.GetFullPath(weaponParent);
        // Renamed and detached so name lookups under Weapons skip old items that Destroy has not
        // yet removed this frame.
        foreach (Transform child in weaponParent)
        {
            child.name = "__DESTROYED__";
            GameObject.Destroy(child.gameObject);
        }
        weaponParent.DetachChildren();
        weaponParent.gameObject.GetComponent<UIGrid>().repositionNow = true;

        // For example, page 3 of 65 weapons draws indices 60 to 64.
        int start = (page - 1) * PAGE_SIZE;
        int end = Math.Min(start + PAGE_SIZE, weaponList.Count);
        for (int i = start; i < end; ++i)
        {
            WeaponDataStructure.Weapon weapon = weaponList[i];
            // The item is named by its serverID, which OnClickShowItemDesc uses to find it again.
            Transform item = UIManager.GetOrCreateUI(parentFullPath, weapon.serverID, "UI/Weapon/WeaponItem");

            // Holds the item name and its index in the whole list, not in the page.
            object[] data = {item.name, i};
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(item), OnClickShowItemDesc, data);
            UIEventListener.Get(item.gameObject).onDrag += OnDragWeapon;

            // create quality frame
            var qualityFrame = WeaponSystem.CreateQualityFrame(WeaponSystem.GetWeaponQuality(weapon.id));
            qualityFrame.transform.parent = item;
            qualityFrame.transform.localPosition = new Vector3(0, 1, 0);
            qualityFrame.transform.localScale = new Vector3(1, 1, 1);
            var frameSprite = qualityFrame.gameObject.GetComponent<UISprite>();
            // The frame is drawn at 90 and the icon at 84, so the frame shows around the icon.
            frameSprite.width = 90;
            frameSprite.height = 90;

            // create icon
            var icon = WeaponSystem.CreateIconByID(weapon.id);
            icon.transform.parent = item;
            icon.transform.localPosition = new Vector3(0, 1, 0);
            icon.transform.localScale = new Vector3(1, 1, 1);
            var sprite = icon.gameObject.GetComponent<UISprite>();
            sprite.width = 84;
            sprite.height = 84;
        }
        Transform selectFrame = panelTr.Find("SelectFrame");
        selectFrame.gameObject.SetActive(false);
        // Re-enables dragging. The old drag layer is replaced with a fresh active clone, so drags
        // on empty panel space also step pages.
        canDragShowPage = true;
        if (tmpDragger != null)
        {
            GameObject.Destroy(tmpDragger);
        }
        tmpDragger = GameObject.Instantiate(dragListener.gameObject) as GameObject;
        tmpDragger.transform.parent = panelTr;
        tmpDragger.transform.localScale = Vector3.one;
        tmpDragger.transform.localPosition = Vector3.zero;
        tmpDragger.GetComponent<UILabel>().text = " ";
        tmpDragger.SetActive(true);
        UIEventListener.Get(tmpDragger).onDrag += OnDragWeapon;
    }

    private void OnDragWeapon(UnityEngine.GameObject go, Vector2 v)
    {
        if (!canDragShowPage)
        {
            return;
        }
        // Positive x beyond 30 steps to the previous page, and negative x beyond -30 to the next.
        if (v.x > 30f)
        {
            UtilLog.LogDebug("drag to change page Next ++++++++++++");
            canDragShowPage = false;
            OnClickChangePage(-1);
        }
        if (v.x < -30f)
        {
            UtilLog.LogDebug("drag to change page Pre ++++++++++++");
            canDragShowPage = false;
            OnClickChangePage(1);
        }
    }

    private void OnClickShowItemDesc(object param)
    {
        object[] data = (object[]) param;

        string name = (string) data[0];
        int index = (int) data[1];

        // Ignores indices past the current list.
        if (weaponList == null || weaponList.Count <= index)
        {
            return;
        }
        WeaponDataStructure.Weapon weapon = weaponList[index];
        // put the select weapon item.
        Transform item = panelTr.Find("Weapons/" + name);
        Transform selectFrame = panelTr.Find("SelectFrame");
        selectFrame.gameObject.SetActive(true);
        // Adds the parent's offset because the item's position is local to Weapons, while the
        // select frame sits directly under the panel.
        selectFrame.localPosition = item.localPosition + panelTr.Find("Weapons").localPosition;

        // show the desc.
        Transform desc = panelTr.Find("Desc/Label");
        desc.gameObject.GetComponent<UILabel>().text = WeaponSystem.GetWeaponDesc(weapon, true);
    }

    #endregion
}
