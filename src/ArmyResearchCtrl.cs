/*
 * Runs a single army-research panel. Init creates the panel and adds this component, and its Awake
 * stores the shared instance and caches UI transforms. Awake then schedules one research item per
 * army category, one per frame, followed by the building's current research target and a
 * main-scene update. Items are kept by army id. BeginResearch and DoneResearch walk them to start
 * or finish one item and refresh the buttons of the rest, then update the resource labels. Closing
 * schedules a callback that hides the panel and, for the panel's own close button, restores the
 * main info bar and building menu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ArmyResearchCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and reset to null only by Clear(true). RefreshResearchStatus and IsOpened check
    /// it, but the other static entry points expect it to be set already.
    /// </summary>
    private static ArmyResearchCtrl instance = null;
    public static ArmyResearchCtrl Instance { get { return instance; } }

    private FightChooseEffect[] effects;
    private Transform midPartTr;

    /// <summary>
    /// Static grid under Content/Lists. Setting repositionNow asks it to lay out its children again
    /// after items are added or the panel is shown.
    /// </summary>
    private static UIGrid listGrid;

    private Transform finishTransform;

    public UIDraggableCamera ScrollCamera;

    /// <summary>
    /// Keyed by army category id and filled one entry per frame by CreateItem, so it can be
    /// incomplete in the frames right after Awake.
    /// </summary>
    public Dictionary<string, ArmyResearchItem> ArmyResearchItems;
    /// <summary>
    /// Finish and Cancel act on this item only when it is set. DoneResearch reads it and then
    /// clears it to null.
    /// </summary>
    public ArmyResearchItem CurrentProcessingItem;

    public BuildingBase FusionResearcher;

    public static void Init()
    {
        // The instance name ArmyResearchPanel must match the UI paths that Awake and the other
        // methods look up.
        Transform tr = UIManager.InstantiateToParent("UI/Panels/ArmyResearchPanel", "/UIRoot/Camera/Stretch/StretchPanel", "ArmyResearchPanel");
        tr.gameObject.AddComponent<ArmyResearchCtrl>();
        tr.gameObject.SetActive(false);
    }

    public static void Show()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();

        // The first call builds the panel. Later calls refresh item levels from user data before
        // the panel is shown again.
        if (!instance)
        {
            Init();
        }
        else
        {
            RefreshResearchStatus();
        }

        {
            if (null != instance.ScrollCamera)
            {
                // Puts the list at its leftmost scroll position, the same value as the lower clamp
                // bound in FocusOnItem.
                instance.ScrollCamera.transform.localPosition = new Vector3(3323.742f, 66.29f, 0.0f);
            }
        }

        instance.gameObject.SetActive(true);

        if( null != listGrid)
        {
            listGrid.repositionNow = true;
        }

        UpdateUserRes();
    }

    public static void Hide()
    {
        instance.OnHideDone(null);
    }

    public static void OnCloseBtnClicked(UIEventSender evtSender)
    {
        // Goes through StartCloseEffect so OnHideDone runs from TimeManager. Hide calls OnHideDone
        // directly instead.
        instance.StartCloseEffect(new ScheduleCallback(instance.OnHideDone));
    }

    public static void OnFinishBtnClicked(UIEventSender evtSender)
    {
        if (Instance.CurrentProcessingItem)
        {
            Instance.CurrentProcessingItem.OnFinish(null);
        }
    }

    public static void OnCancelBtnClicked(UIEventSender evtSender)
    {
        if (Instance.CurrentProcessingItem)
        {
            Instance.CurrentProcessingItem.OnCancel(null);
        }
    }

    public static void CloseFromotheModule()
    {
        // Uses OnHideSecond, which only deactivates the panel and leaves the main info bar and
        // building menu to the calling module.
        instance.StartCloseEffect(new ScheduleCallback(instance.OnHideSecond));
    }

    public static void RefreshResearchStatus()
    {
        if (!instance) return;
        
        // Only ids found both in the unlock map and among the created items are refreshed, with
        // the map value used as the level.
        foreach (KeyValuePair<string, int> kvp in UserData.Instance.unlockSoldierMap)
        {
            if (!instance.ArmyResearchItems.ContainsKey(kvp.Key)) continue;
            instance.ArmyResearchItems[kvp.Key].Refresh(kvp.Value);
        }
        
        instance.UpdateMainSceneAccesories(null);
    }

    public static bool IsOpened()
    {
        // True only while the instance exists and its object is active in the hierarchy.
        return (instance && instance.IsWindowOpening);
    }

    public bool IsWindowOpening
    {
        get { return gameObject.activeInHierarchy; }
    }

    public Transform FinishButton
    {
        get { return finishTransform; }
    }

    /********************************************/

    private void Awake()
    {
        instance = this;

        {
            // Needs CityBuildingCtrl.Instance to exist before the panel is created. Its
            // ResearchTarget chooses the research that is selected at start.
            FusionResearcher = CityBuildingCtrl.Instance.FusionResearcher;
        }

        {
            ScrollCamera = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/ScrollCamera").GetComponent<UIDraggableCamera>();
            

            midPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent");
        }

        effects = instance.GetComponentsInChildren<FightChooseEffect>();
        UIViewport scrollViewport = ScrollCamera.GetComponent<UIViewport>();
        // Makes the scroll viewport render relative to the main UI camera.
        scrollViewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();

        listGrid = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists").GetComponent<UIGrid>();

        finishTransform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem/ActionButton/FinishBtn");

        InitResearchItems();
    }

    private void InitResearchItems()
    {
        float startRealTime = Time.realtimeSinceStartup;

        ArmyResearchItems = new Dictionary<string, ArmyResearchItem>();

        List<string> types = ArmyCategoryInfo.GetArmyCategory();
        // Sorting fixes the item order, and each index decides both the frame delay and the grid
        // cell.
        types.Sort();

        for (int i = 0; i < types.Count; ++i)
        {
            ArrayList arrs = new ArrayList { types[i], i };
            // Item i is created i frames later, so five categories are built on frames 0 to 4.
            TimeManager.RunAfterFrame(i, CreateItem, arrs);
        }

        // Runs two frames after the last item so every entry is in the dictionary, with the
        // main-scene update two frames later still. For five categories that is frame 6 and then
        // frame 8.
        TimeManager.RunAfterFrame(types.Count + 2, BeginResearch, FusionResearcher.ResearchTarget);
        TimeManager.RunAfterFrame(types.Count + 4, UpdateMainSceneAccesories, null);
    }

    private void UpdateMainSceneAccesories(object param)
    {
        if (MainSceneAccesories.Instance != null)
            MainSceneAccesories.Instance.OnResearchUpdated();
    }

    private void CreateItem(object args)
    {
        ArrayList arr = (ArrayList)args;
        string type = (string)arr[0];
        int index = (int)arr[1];

        Transform tr = UIManager.InstantiateToParent("UI/ArmyResearch/ArmyResearchItem", "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists", type);

        {
            // Fills two rows column by column. Index 0 goes to (0,0), index 1 to (0,-160), index 2
            // to (312,0) and index 5 to (624,-160).
            int col = index / 2;
            int row = index % 2;
            tr.localPosition = new Vector3(col * 312, -row * 160, 0);
        }
        // Lets a drag that starts on an item scroll the list camera.
        tr.GetComponent<UIDragCamera>().draggableCamera = ScrollCamera;
        ArmyResearchItem item = tr.gameObject.AddComponent<ArmyResearchItem>();
        item.ArmyId = type;
        // The level comes from user data, and the item's Init must run before Refresh shows that
        // level.
        item.CurrentLevel = UserData.Instance.GetSoldierLevel(type);
        item.Init();
        item.Refresh(item.CurrentLevel);

        // Dictionary.Add throws if the same category id appears twice in the category list.
        ArmyResearchItems.Add(type, item);

        if (null != listGrid)
        {
            listGrid.repositionNow = true;
        }
    }

    public void BeginResearch(object args)
    {
        // The army id to research. An empty or unknown id starts no item, and the current-research
        // block is then hidden by RefreshCurResearchTarget.
        string selectedType = (string)args;

        foreach (KeyValuePair<string, ArmyResearchItem> kvp in ArmyResearchItems)
        {
            string type = kvp.Key;
            ArmyResearchItem item = kvp.Value;
            if (selectedType == type)
            {
                item.BeginResearch();
            }
            else
            {
                item.RefreshResearchButton();
            }
        }

        RefreshCurResearchTarget(selectedType);
        UpdateUserRes();

        UpdateMainSceneAccesories(null);
    }

    public void RefreshCurResearchTarget(string armyId)
    {
        // An empty id shows the NoCurResearch placeholder in place of the current-item block.
        if (armyId == string.Empty)
        {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").gameObject.SetActive(false);
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/NoCurResearch").gameObject.SetActive(true);
        }
        else
        {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").gameObject.SetActive(true);
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/NoCurResearch").gameObject.SetActive(false);

            int curLevel = UserData.Instance.GetSoldierLevel(armyId);
            // The description comes from row armyId + "_01", column "Des", so id X reads row X_01.
            // The icon sprite is named by the id, and the labels show the current level and
            // current level plus one.
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").Find("name").gameObject.GetComponent<UILabel>().text = (string)ArmyResearchInfo.GetCellValue(armyId + "_01", "Des");
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").Find("ArmyIcon/Icon").gameObject.GetComponent<UISprite>().spriteName = armyId;
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").Find("curlevel").gameObject.GetComponent<UILabel>().text = curLevel.ToString();
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").Find("nextlevel").gameObject.GetComponent<UILabel>().text = (curLevel + 1).ToString();
            // Remaining time starts at "0" until RefleshProgressBar writes a value.
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").Find("ArmyResearchProgress/Remain").gameObject.GetComponent<UILabel>().text = "0";
        }
    }

    public void RefleshProgressBar(string timeleft)
    {
        // Writes the remaining time as given, already formatted, into the current-item label.
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").Find("ArmyResearchProgress/Remain").gameObject.GetComponent<UILabel>().text = timeleft;
    }

    public void DoneResearch()
    {
        foreach (KeyValuePair<string, ArmyResearchItem> kvp in ArmyResearchItems)
        {
            string type = kvp.Key;
            ArmyResearchItem item = kvp.Value;

            // Needs CurrentProcessingItem to be set, because each item's id is compared with its
            // ArmyId.
            if (CurrentProcessingItem.ArmyId == type)
            {
                item.DoneResearch();
            }
            else
            {
                item.RefreshResearchButton();
            }
        }

        // Cleared after the loop, so Finish and Cancel do nothing until research is assigned
        // again.
        CurrentProcessingItem = null;

        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/NoCurResearch").gameObject.SetActive(true);

        UpdateUserRes();
    }

    public void FocusOnItem(string soldierType)
    {
        if (!ArmyResearchItems.ContainsKey(soldierType))
        {
            return;
        }

        ArmyResearchItem item = ArmyResearchItems[soldierType];

        // Item x plus 3000 gives the camera x, clamped to the scroll range. Item x 624 gives 3624
        // and is kept. Item x 0 gives 3000 and is clamped to 3323.742, and item x 1560 gives 4560
        // and is clamped to 4527.781.
        float fTarget = Mathf.Clamp(item.transform.localPosition.x + 3000.0f, 3323.742f, 4527.781f);

        ScrollCamera.transform.localPosition = new Vector3(fTarget, ScrollCamera.transform.localPosition.y, ScrollCamera.transform.localPosition.z);
    }

    public void Clear(bool isDelete)
    {
        // Only true destroys the panel and clears the singleton, so the next Show runs Init again.
        // False does nothing.
        if (isDelete)
        {
            Destroy(gameObject);
            instance = null;
        }
    }

    private void OnHideDone(object param)
    {
        gameObject.SetActive(false);
        MainInfo.JustActive();
        BuildingMenu.Show();
    }

    private void OnHideSecond(object param)
    {
        gameObject.SetActive(false);
    }

    private void StartOpenEffect()
    {
        // Fades the middle part to full alpha over 0.5 seconds, plays the roll-in sound, and plays
        // the end sound 0.01 seconds later.
        TweenAlpha alphaTween = TweenAlpha.Begin(midPartTr.gameObject, 0.5f, 1.0f);
        alphaTween.method = UITweener.Method.EaseInOut;

        AudioManager.PlayRollInAudio();
        TimeManager.RunAfterTime(0.01f, PlayRollInEndAudio);

    }

    private void PlayRollInEndAudio(object param)
    {
        AudioManager.PlayRollInEndAudio();
    }

    private void StartCloseEffect(ScheduleCallback callback)
    {
        // Hands the callback to TimeManager with zero delay instead of calling it inline.
        TimeManager.RunAfterTime(0.00f, callback);
    }

    private void DelayHideMiddle(object args)
    {
        // Fades the middle part out to alpha 0 over 0.25 seconds.
        TweenAlpha alphaTween = TweenAlpha.Begin(midPartTr.gameObject, 0.25f, 0.0f);
        alphaTween.method = UITweener.Method.EaseInOut;
    }

    private static void UpdateUserRes()
    {
        Transform ArmyResearchPanelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel");

        // Static and found by path, so it returns without change when the panel has not been
        // instantiated.
        if (!ArmyResearchPanelTr)
        {
            return;
        }

        Transform responseTr = ArmyResearchPanelTr.Find("LeftContent/UserRes");

        // Each resource count from user data is formatted through UtilMath.FormatDouHao into its
        // label under LeftContent/UserRes.
        responseTr.Find("Gas/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetGas()).ToString();
        responseTr.Find("Mineral/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetMineral()).ToString();
        responseTr.Find("DarkMatter/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetDarkMatter()).ToString();
        responseTr.Find("Gold/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.Gold).ToString();
    }
}
