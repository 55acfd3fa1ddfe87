/*
 * Shows a paged grid of weapons so the player can pick one, then hands the pick to a callback
 * supplied by the caller. Callers use the static Show. It replaces any open instance, stores the
 * list and the nullFirst flag, opens the panel, and then stores the callback and its argument.
 * Open computes the page count and draws page 1. Item clicks, Prev/Next buttons and horizontal
 * drags end in ShowPage or OnChooseWeapon, which share curPage, maxPage and choosedWeapon. Confirm
 * closes the panel and then calls back with the last chosen weapon; the close button hides the
 * panel without calling back.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NewbieGuide;
using WeaponDataStructure;

// used to choose one weapon
public sealed class WeaponChoose : WeaponSubSystem
{
    /// <summary>
    /// Items per page. GenPageInfo and ShowPage both use it, so the page count and page slices stay
    /// consistent.
    /// </summary>
    public const int PAGE_SIZE = 24;

    private bool nullFirst; // whether a none type weapon should be shown first
    /// <summary>
    /// At least 1 after GenPageInfo. OnClickChangePage clamps page steps to this value.
    /// </summary>
    private int maxPage = 1;
    /// <summary>
    /// 1-based once a page is shown. GenPageInfo sets it to 0, so it differs from the page that
    /// Open then shows.
    /// </summary>
    private int curPage = 0;
    /// <summary>
    /// Stays Weapon.Null until an item is clicked, so confirming without a click passes Null to the
    /// callback.
    /// </summary>
    private WeaponDataStructure.Weapon choosedWeapon = WeaponDataStructure.Weapon.Null;
    /// <summary>
    /// The caller's list, held by reference and not copied, so the insert in GenPageInfo changes
    /// the caller's list too.
    /// </summary>
    private List<WeaponDataStructure.Weapon> weaponList;

    /// <summary>
    /// Called once on confirm with the chosen weapon and chooseArgs. chooseArgs is passed back
    /// unchanged; WeaponMerge uses it to carry a slot index.
    /// </summary>
    private Action<WeaponDataStructure.Weapon, object> chooseCallback;
    private object chooseArgs;

    /// <summary>
    /// Cleared when a drag triggers a page step. It is set back by ShowPage, or by
    /// OnClickChangePage when the page cannot move.
    /// </summary>
    private bool canDragShowPage = true;
    /// <summary>
    /// An inactive template in the prefab. ShowPage clones it for each page drawn.
    /// </summary>
    private Transform dragListener;
    private GameObject tmpDragger;

    /// <summary>
    /// The single open chooser. Show and Hide are the only places that set it.
    /// </summary>
    private static WeaponChoose instance = null;
    public static WeaponChoose Instance
    {
        get { return instance; }
    }

    public override string GetPrefabPath()
    {
        return "UI/Weapon/WeaponChoose";
    }

    public override string GetName()
    {
        return "WeaponChoose";
    }

    public override void Open()
    {
        // RegisterEvents must run before ShowPage, because ShowPage clones dragListener, which
        // RegisterEvents looks up. GenPageInfo must run before ShowPage to set maxPage and the
        // leading Null entry.
        base.Open();
        RegisterEvents();
        ShowCapacity(weaponList.Count);
        GenPageInfo();
        ShowPage(1);
    }

    public override void RegisterEvents()
    {
        // Handlers are bound by full scene path, so this string must match where the panel sits in
        // the hierarchy.
        string root = "/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/WeaponChoose";
        // The int given here reaches OnClickChangePage as the page step: -1 for Prev, 1 for Next.
        UIEventManager.RegisterClickEvent(root + "/Prev", OnClickChangePage, -1);
        UIEventManager.RegisterClickEvent(root + "/Next", OnClickChangePage, 1);
        UIEventManager.RegisterClickEvent(root + "/Close", OnClickClose, null);
        UIEventManager.RegisterClickEvent(root + "/Confirm", OnClickConfirm, null);

        dragListener = panelTr.Find("DragListener");
        dragListener.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lets the guide pick an item by its index in weaponList. When nullFirst is set, that list
    /// starts with Weapon.Null. Does nothing unless a guide is running.
    /// </summary>
    public void NewbieGuideChooseWeapon(int index)
    {
        if (!NewbieGuideCtrl.IsRunningGuide())
        {
            return;
        }

        if (weaponList.Count == 0)
        {
            UtilLog.LogError("No Newbie Weapon!");
            return;
        }

        OnChooseWeapon(weaponList[index]);
    }

    public void NewbieGuideConfirm()
    {
        OnClickConfirm(null);
    }

    #region event callbacks

    private void OnClickClose(object param)
    {
        UtilLog.LogDebug("WEAPON CHOOSE OnClickClose");
        Hide();
    }

    private void OnClickChangePage(object param)
    {
        // Adds the step and clamps the result to 1..maxPage. For example, on page 1 of 3 a step of
        // -1 gives 0, which clamps to 1; that equals curPage, so only the tip is shown.
        int dir = (int) param;
        UtilLog.LogDebug("WEAPON CHOOSE OnClickShowChangePage " + dir);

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

        // Clears the description, because ShowPage also hides the select frame and the old text
        // would otherwise remain.
        ShowDesc(string.Empty);
        ShowPage(pageToChange);
    }

    /// <summary>
    /// Serves both the item objects and the drag layer. A horizontal delta beyond 30 steps one
    /// page: positive x goes to the previous page, negative x to the next.
    /// </summary>
    private void OnDragWeapon(UnityEngine.GameObject go, Vector2 v)
    {
        if (!canDragShowPage)
        {
            return;
        }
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

    private void OnClickConfirm(object param)
    {
        // Closes before calling back, so the callback runs after this panel is gone. It may open
        // other UI, such as WeaponMerge refreshing its icons.
        Close();

        if (chooseCallback == null)
        {
            return;
        }
        chooseCallback(choosedWeapon, chooseArgs);
    }

    #endregion

    #region UI Helper

    private void ShowCapacity(int capacity)
    {
        // Shows the library count over the maximum library size, both read from the weapon data.
        int libCount = WeaponSystem.GetWeaponData().GetLibWeaponCount();
        int maxSize = WeaponSystem.GetWeaponData().GetMaxLibSize();
        panelTr.Find("Capacity").gameObject.GetComponent<UILabel>().text = string.Format("{0} / {1}", libCount,
            maxSize);
    }

    private void ShowDesc(string desc)
    {
        if (desc == null)
        {
            desc = string.Empty;
        }

        panelTr.Find("Desc/Label").gameObject.GetComponent<UILabel>().text = desc;
    }

    private void GenPageInfo()
    {
        // Page count is rounded up. For example, 49 weapons plus the Null entry make 50; 50/24 is
        // 2 with remainder 2, so there are 3 pages. An empty list gives 0, which is raised to 1.
        curPage = 0;
        if (nullFirst)
        {
            // Puts a Null entry first, so choosing it empties the caller's slot.
            weaponList.Insert(0, WeaponDataStructure.Weapon.Null);
        }
        int maxCount = weaponList.Count;
        maxPage = maxCount / PAGE_SIZE;
        if (maxCount % PAGE_SIZE != 0)
        {
            ++maxPage;
        }
        if (maxPage < 1)
        {
            maxPage = 1;
        }
    }

    private void ShowPage(int page)
    {
        this.curPage = page;
        Transform pageText = panelTr.Find("Page");
        pageText.gameObject.GetComponent<UILabel>().text = string.Format("{0}/{1}", curPage, maxPage);

        Transform weaponParent = panelTr.Find("Weapons");
        string parentFullPath = UtilUnity.GetFullPath(weaponParent);

        // Renaming and detaching make name lookups under Weapons miss the old items, since Unity's
        // Destroy only takes effect later in the frame.
        foreach (Transform child in  weaponParent)
        {
            child.name = "__DESTROYED__";
            GameObject.Destroy(child.gameObject);
        }
        weaponParent.DetachChildren();
        // Makes the NGUI grid lay out the new children.
        weaponParent.gameObject.GetComponent<UIGrid>().repositionNow = true;

        // For example, page 3 gives start 48 and end min(72, 50) = 50, so only 2 items are drawn.
        int start = (page - 1)*PAGE_SIZE;
        int end = Math.Min(start + PAGE_SIZE, weaponList.Count);
        for (int i = start; i < end; ++i)
        {
            WeaponDataStructure.Weapon weapon = weaponList[i];
            // The item is named by GetWeaponGoName; OnChooseWeapon finds it again by the same
            // name.
            string go = WeaponSystem.GetWeaponGoName(weapon);
            Transform item = UIManager.GetOrCreateUI(parentFullPath, go, "UI/Weapon/WeaponItem");

            // The click passes the weapon itself, which OnChooseWeapon stores as choosedWeapon.
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(item), OnChooseWeapon, weapon);
            UIEventListener.Get(item.gameObject).onDrag += OnDragWeapon;

            // create quality frame
            var qualityFrame = WeaponSystem.CreateQualityFrame(WeaponSystem.GetWeaponQuality(weapon.id));
            qualityFrame.transform.parent = item;
            qualityFrame.transform.localPosition = new Vector3(0, 0, 0);
            qualityFrame.transform.localScale = new Vector3(1.03f, 1.03f, 1.03f);

            // create icon
            var icon = WeaponSystem.CreateIconByID(weapon.id);
            icon.transform.parent = item;
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        }

        // hide the select frame
        panelTr.Find("SelectFrame").gameObject.SetActive(false);
        // Re-enables dragging. The previous page's drag layer is destroyed and a new active clone
        // of the template is added, so drags outside the items also step pages.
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

    /// <summary>
    /// A null param becomes Weapon.Null. The select frame is placed at the item's position plus the
    /// Weapons parent's position, which are both offsets inside the panel.
    /// </summary>
    private void OnChooseWeapon(object param)
    {
        WeaponDataStructure.Weapon wpn = param == null ? WeaponDataStructure.Weapon.Null : (WeaponDataStructure.Weapon) param;
        this.choosedWeapon = wpn;

        // put the select weapon item.
        Transform selectFrame = panelTr.Find("SelectFrame");
        Transform weaponParent = panelTr.Find("Weapons");
        string go = WeaponSystem.GetWeaponGoName(wpn);
        Transform item = weaponParent.Find(go);
        selectFrame.gameObject.SetActive(true);
        selectFrame.localPosition = weaponParent.localPosition + item.localPosition;

        ShowDesc(WeaponSystem.GetWeaponDesc(wpn, true));
    }

    #endregion

    private void SetCallback(Action<WeaponDataStructure.Weapon, object> cb, object args)
    {
        chooseCallback = cb;
        chooseArgs = args;
    }

    public static void Show(Action<WeaponDataStructure.Weapon, object> cb, object args, bool nullFirst, List<WeaponDataStructure.Weapon> weaponList)
    {
        // Only one chooser exists at a time; an open one is closed and replaced.
        if (instance != null)
        {
            instance.Close();
            instance = null;
        }
        instance = new WeaponChoose();
        // The fields are set before Open, because Open reads weaponList and nullFirst. The
        // callback is stored afterwards; it is only needed on confirm.
        instance.nullFirst = nullFirst;
        instance.weaponList = weaponList;
        instance.Open();
        instance.SetCallback(cb, args);
    }

    /// <summary>
    /// close the instance
    /// </summary>
    public static void Hide()
    {
        // Clears instance as well as closing, so Instance returns null afterwards.
        if (instance != null)
        {
            instance.Close();
            instance = null;
        }
    }

    
}
