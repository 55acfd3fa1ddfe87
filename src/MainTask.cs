/*
 * Shows the main-line task panel and the guard area of the city. MainTask is a static controller:
 * SetMisionData stores the current TaskEntity, and Open creates the panel on first use and fills
 * it through UpdateItemInfo. Depending on task state, the panel's guide button either starts the
 * mission guide through MissionCtrl or claims the reward. UIMainTask holds the panel paths and
 * maps the close button and background to closing. GuardArea collects map cells around buildings,
 * and GuardAreaRenderer paints them as white pixels into a point-filtered mask texture on a flat
 * quad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainTask : MonoBehaviour
{
    /// <summary>
    /// Panel root; null until Init runs and again after Clear.
    /// </summary>
    private static Transform rootTr = null;
    private static Transform itemTr;
    private static Transform guideBtnTr;
    /// <summary>
    /// Latest task from SetMisionData; it may be null, and then Open does nothing.
    /// </summary>
    private static TaskEntity taskEn;

    /// <summary>
    /// Highlight on the guide button, created by UpdateItemInfo in the early stage;
    /// ShowNewbieGuideFrame skips its own frame while this one is visible.
    /// </summary>
    public static Transform guideFrame;

    /// <summary>
    /// Falls through to TaskCtrl once all missions are done. Otherwise it needs a task with a
    /// non-empty MissionId before it builds or shows the panel.
    /// </summary>
    public static void Open()
    {
        if (MissionCtrl.Instance && MissionCtrl.Instance.AreMissionsAllFinished())
        {
            TaskCtrl.Open();
            return;
        }

        if (taskEn == null || taskEn.MissionId.Equals(""))
        {
            return;
        }

        if (!rootTr)
        {
            Init();
        }

        UpdateItemInfo();
        rootTr.gameObject.SetActive(true);
        ShowEffect(true);

        //点击关闭按钮会调用OnCloseBtnClicked函数
        rootTr.Find("CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
        // The open panel makes the Mission-button highlight unnecessary; Close shows it again.
        BaseMissionGuide.HideNewbieGuideFrame();
    }

    /// <summary>
    /// Expects Open to have created rootTr already. Restores the main UI and building menu, then
    /// may show the newbie frame.
    /// </summary>
    public static void Close()
    {
        rootTr.gameObject.SetActive(false);

        MainInfo.JustActive();
        BuildingMenu.Show();

        BaseMissionGuide.ShowNewbieGuideFrame();
    }

    /// <summary>
    /// Drops cached references and destroys the panel, so the next Open builds it again.
    /// </summary>
    public static void Clear()
    {
        itemTr = null;
        guideBtnTr = null;
        taskEn = null;
        if (rootTr)
        {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }

    /// <summary>
    /// Stores the task even when it is null or empty, which makes a later Open return early. A
    /// panel that is already visible refreshes at once.
    /// </summary>
    public static void SetMisionData(TaskEntity task)
    {
        taskEn = task;

        if (task == null)
        {
            return;
        }

        if (task.MissionId.Equals(""))
        {
            return;
        }

        /// 如果主线任务面板已开启
        if (rootTr && rootTr.gameObject.activeInHierarchy)
        {
            UpdateItemInfo();
        }
    }

    private static void UpdateItemInfo()
    {
        // Needs itemTr from Init and a non-null taskEn. Each reward row shows only when its amount
        // is above zero: Gas 0 hides the Gas row, while Mineral 300 shows "300".
        if (!itemTr)
        {
            UtilLog.LogDebug("RootTr is null!s");
            return;
        }
        itemTr.Find("Name").GetComponent<UILabel>().text = taskEn.Name;
        itemTr.Find("Target").GetComponent<UILabel>().text = taskEn.Desc;
        Transform prizeTr = itemTr.Find("Prize");
     
        ///金币
        prizeTr.Find("Mineral").gameObject.SetActive((taskEn.Mineral > 0));
        if (taskEn.Mineral > 0)
        {
            prizeTr.Find("Mineral/Num").GetComponent<UILabel>().text = taskEn.Mineral.ToString();
        }

        ///部队
        prizeTr.Find("Army").gameObject.SetActive((taskEn.RewardSoldierAmount > 0));
        if (taskEn.RewardSoldierAmount > 0)
        {
            prizeTr.Find("Army/Num").GetComponent<UILabel>().text = taskEn.RewardSoldierAmount.ToString();
            prizeTr.Find("Army/Icon").GetComponent<UISprite>().spriteName = taskEn.RewardSoldierType;
        }

        ///油
        prizeTr.Find("Gas").gameObject.SetActive((taskEn.Gas > 0));
        if (taskEn.Gas > 0)
        {
            prizeTr.Find("Gas/Num").GetComponent<UILabel>().text = taskEn.Gas.ToString();
        }

        ///Exp
        prizeTr.Find("Exp").gameObject.SetActive((taskEn.Exp > 0));
        if (taskEn.Exp > 0)
        {
            prizeTr.Find("Exp/Num").GetComponent<UILabel>().text = taskEn.Exp.ToString();
        }

        ///采购费用
        prizeTr.Find("ArmyFee").gameObject.SetActive((taskEn.Gold > 0));
        if (taskEn.Gold > 0)
        {
            prizeTr.Find("ArmyFee/Num").GetComponent<UILabel>().text = taskEn.Gold.ToString();
        }

        if (!guideBtnTr)
        {
            return;
        }

        // Published so ShouldClickResponse lets this button through while no guide is running.
        BaseMissionGuide.GuideMeBtn = guideBtnTr;

        // The highlight exists only in the early stage; once that stage is over, the frame object
        // is destroyed.
        if (BaseMissionGuide.IsHomeLevelLessThanTwo() && guideFrame == null)
        {
              guideFrame=GuideUtil.PutGuideOnUiSelfManage(guideBtnTr);
        }
        else if (!BaseMissionGuide.IsHomeLevelLessThanTwo() && guideFrame != null)
        {
            MonoBehaviour.Destroy(guideFrame.gameObject);
        }

        UILabel guideLabel = guideBtnTr.Find("Label").GetComponent<UILabel>();
        string guideBtnPath = UtilUnity.GetFullPath(guideBtnTr);

        // The mission id travels as element 0 of this list; StartMission and PickPrize cast it
        // back to string.
        ArrayList argsData = new ArrayList();
        argsData.Add(taskEn.MissionId);

        Debug.Log("task + + " + taskEn.State);

        //任务进度
        switch (taskEn.State)
        {
            case TaskEntity.MissionState.Unfinish:
                guideLabel.text = "指引我";
                UIEventManager.RegisterClickEvent(guideBtnPath, StartMission, argsData, -1);
                break;
            case TaskEntity.MissionState.Finished:
                guideLabel.text = "领取奖励";
                guideBtnTr.GetComponent<BoxCollider>().enabled = true;
                UIEventManager.RegisterClickEvent(guideBtnPath, PickPrize, argsData, -1);
                break;
            case TaskEntity.MissionState.RewardPicked:
                UIEventManager.RegisterClickEvent(guideBtnPath, null, null, -1);
                break;
        }
    }

    /// <summary>
    /// Closes the panel before asking MissionCtrl to start the guide.
    /// </summary>
    private static void StartMission(object args)
    {
        Close();
        AudioManager.PlaySecondLevelBtnAudio();
        string misId = (string)((ArrayList)args)[0];
        MissionCtrl.Instance.StartGuide(misId);
    }

    public static void PickPrize(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        string misId = (string)((ArrayList)args)[0];
        MissionCtrl.Instance.PickReward(misId);
    }

    private static void Init()
    {
        string panelName = UIMainTask.NAME_MAIN_TASK_PANEL;
        string panelResPath = "UI/Panels/MainTaskPanel";
        string panelParentPath = "/NoticeUIRoot/Camera/Stretch/StretchPanel";
        // Uses UIMainTask's panel name under the same parent path, so the constant PATH values
        // resolve to this panel's children.
        rootTr = UIManager.InstantiateToAnyParent(panelResPath, panelParentPath, panelName);

        itemTr = UIManager.GetUITransformForAnyRoot(UIMainTask.PATH_MAIN_TASK_ITEM);
        guideBtnTr = UIManager.GetUITransformForAnyRoot(UIMainTask.PATH_MAIN_TASK_GUIDE_BTN);
    }

    private static void ShowEffect(bool show)
    {
        // Shows nothing unless the panel carries a FightChooseEffect.
        if (!rootTr)
            return;

        FightChooseEffect effect = rootTr.gameObject.GetComponent<FightChooseEffect>();

        if (effect != null)
        {
            effect.DelayShow(show);
        }
    }

    private static void HideRootTr(object args)
    {
        if (!rootTr)
            return;
    }

    #region clickEvent

    public static void OnCloseBtnClicked(UIEventSender evtsender)
    {
        AudioManager.PlayFirstLevelBtnAudio();
        Close();
    }

    #endregion clickEvent
}


/// <summary>
/// Every path is built from the panel path, so renaming the panel or its children means changing
/// these together.
/// </summary>
public class UIMainTask
{
    public const string NAME_MAIN_TASK_PANEL = "MainTaskPanel";
    public const string PATH_MAIN_TASK_PANEL = "/NoticeUIRoot/Camera/Stretch/StretchPanel/MainTaskPanel";

    public const string NAME_MAIN_TASK_CLOSE_BTN = "CloseBtn";
    public const string PATH_MAIN_TASK_CLOSE_BTN = PATH_MAIN_TASK_PANEL + "/" + NAME_MAIN_TASK_CLOSE_BTN;

    public const string NAME_MAIN_TASK_ITEM = "TaskItem";
    public const string PATH_MAIN_TASK_ITEM = PATH_MAIN_TASK_PANEL + "/" + NAME_MAIN_TASK_ITEM;

    public const string NAME_MAIN_TASK_GUIDE_BTN = "GuideBtn";
    public const string PATH_MAIN_TASK_GUIDE_BTN = PATH_MAIN_TASK_ITEM + "/" + NAME_MAIN_TASK_GUIDE_BTN;

    public const string NAME_MAIN_TASK_BLACK_BACKGROUND = "BlackBackGround";
    public const string PATH_MAIN_TASK_BLACK_BACKGROUND = PATH_MAIN_TASK_PANEL + "/" + NAME_MAIN_TASK_BLACK_BACKGROUND;

    public static Hashtable clickEventTable;

    /// <summary>
    /// Both the close button and the black background close the panel, so a tap outside the item
    /// closes it too.
    /// </summary>
    static UIMainTask()
    {
        Hashtable eventTable = new Hashtable();
        eventTable.Add(PATH_MAIN_TASK_CLOSE_BTN, new UIStaticEvent.EventHandler(MainTask.OnCloseBtnClicked));
        eventTable.Add(PATH_MAIN_TASK_BLACK_BACKGROUND, new UIStaticEvent.EventHandler(MainTask.OnCloseBtnClicked));
        clickEventTable = eventTable;
    }
}

/// <summary>
/// Cells are keyed by UtilMap.MakeGridKey. The bounds are 0 to Map.Size - 1 on each axis, that is 0
/// to 49.
/// </summary>
public class GuardArea
{
    public Dictionary<int, Int2> Area { get; private set; }
    public int MinX { get; private set; }
    public int MaxX { get; private set; }
    public int MinY { get; private set; }
    public int MaxY { get; private set; }

    public GuardArea()
    {
        MinX = 0;
        MaxX = Map.Size - 1;
        MinY = 0;
        MaxY = Map.Size - 1;
        Area = new Dictionary<int, Int2>();
    }

    /// <summary>
    /// Adds the footprint plus a one-cell ring, since i and j run from -1 to size. Coordinate
    /// (10,10) with size 2 gives x and y from 9 to 12, 16 cells; cells outside 0..49 are skipped.
    /// </summary>
    public void AddBuildingGuard(Int2 coordinate, int size)
    {
        for (int i = -1; i <= size; ++i)
        {
            for (int j = -1; j <= size; j++)
            {
                int x = coordinate.x + i;
                int y = coordinate.y + j;

                if (x < MinX || x > MaxX || y < MinY || y > MaxY)
                {
                    continue;
                }

                int gridKey = UtilMap.MakeGridKey(x, y);
                // Cells shared by footprints whose rings overlap are stored once.
                Area[gridKey] = new Int2(x, y);
            }
        }
    }

    /// <summary>
    /// Returns Int2.zero when empty, which is also the real cell (0,0). Otherwise it copies the
    /// values into a list and picks one index from 0 up to, but not including, the count.
    /// </summary>
    public Int2 GetRandomGuardPos()
    {
        if (Area.Keys.Count == 0)
        {
            return Int2.zero;
        }

        int key = UnityEngine.Random.Range(0, Area.Keys.Count);
        List<Int2> temp = new List<Int2>();
        foreach (Int2 pos in Area.Values)
        {
            temp.Add(pos);
        }

        return temp.ToArray()[key];
    }

    public bool IsInGuardArea(Int2 pos)
    {
        // Searches the stored values one by one rather than looking up a key.
        return Area.ContainsValue(pos);
    }

    public void Show()
    {
        GuardAreaRenderer.Instance.Show(Area);
    }

    public void Hide()
    {
        GuardAreaRenderer.Instance.Hide();
    }
}

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class GuardAreaRenderer : MonoBehaviour
{
    private static GuardAreaRenderer _instance;
    private Texture2D _guardTexture;
    private Color[] _fillColorArr;
    /// <summary>
    /// Awake replaces this with GetTexSize, which also gives 64 for Map.Size 50.
    /// </summary>
    private int _textureSize = 64;
    public Material GuardMaterial;
    public Color GridColor;

    public static GuardAreaRenderer Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Rebuilds the shared mesh as a single 50-by-50 quad on the XZ plane from -25 to 25, with UVs
    /// 0..1 and normals up, so the whole mask texture spans it.
    /// </summary>
    private void Awake()
    {
        _instance = this;

        Mesh mesh = this.GetComponent<MeshFilter>().sharedMesh;
        int range = 25;

        mesh.Clear();

        mesh.vertices = new[]
                            {
                                new Vector3(-range, 0, -range),
                                new Vector3(range, 0, -range),
                                new Vector3(range, 0, range),
                                new Vector3(-range, 0, range)
                            };

        mesh.uv = new[]
                      {
                          new Vector2(0, 0),
                          new Vector2(1, 0),
                          new Vector2(1, 1),
                          new Vector2(0, 1)
                      };

        mesh.triangles = new[]
                             {
                                 0, 3, 2,
                                 2, 1, 0
                             };

        mesh.normals = new[]
                           {
                               Vector3.up,
                               Vector3.up,
                               Vector3.up,
                               Vector3.up
                           };

        this.renderer.material = GuardMaterial;
        _textureSize = GetTexSize();
    }

    private void Start()
    {
        // Starts with an all-black mask.
        Show(null);
    }

    /// <summary>
    /// Resets every pixel to black, then turns each cell's pixel (x, y) white; Apply uploads once
    /// at the end. Passing null just clears the mask.
    /// </summary>
    public void Show(Dictionary<int, Int2> area)
    {
        EnsureGuardTex();
        EnsureFillColor();

        _guardTexture.SetPixels(0, 0, _textureSize, _textureSize, _fillColorArr);

        if (area == null)
        {
            _guardTexture.Apply();
            return;
        }

        foreach (Int2 pos in area.Values)
        {
            _guardTexture.SetPixel(pos.x, pos.y, Color.white);
        }

        _guardTexture.Apply();
    }

    public void Hide()
    {
        EnsureGuardTex();
        EnsureFillColor();

        _guardTexture.SetPixels(0, 0, _textureSize, _textureSize, _fillColorArr);
        _guardTexture.Apply();
    }

    /// <summary>
    /// Destroys the texture; the next Show or Hide recreates it and binds it to the material again.
    /// </summary>
    public void Clear()
    {
        if (_guardTexture)
        {
            Destroy(_guardTexture);
            _guardTexture = null;
            Resources.UnloadUnusedAssets();
        }

        _fillColorArr = null;
    }

    /// <summary>
    /// Smallest power of two not below Map.Size: 1, 2, 4, and so on up to 64 for 50.
    /// </summary>
    private int GetTexSize()
    {
        int texSize = 1;
        while (texSize < Map.Size)
        {
            texSize *= 2;
        }

        return texSize;
    }

    /// <summary>
    /// Created once and given both the texture size and the map size, because the 64-pixel texture
    /// is wider than the 50-cell map.
    /// </summary>
    private void EnsureGuardTex()
    {
        if (_guardTexture)
        {
            return;
        }

        _guardTexture = new Texture2D(_textureSize, _textureSize) { filterMode = FilterMode.Point };
        Material mat = this.renderer.sharedMaterial;

        mat.SetTexture("_MaskTex", _guardTexture);
        mat.SetFloat("_TexSize", _textureSize);
        mat.SetFloat("_MapSize", Map.Size);
        mat.SetColor("_GridColor", GridColor);
    }

    /// <summary>
    /// Cached array of 64 * 64 = 4096 black colors, reused by every reset.
    /// </summary>
    private void EnsureFillColor()
    {
        if (_fillColorArr != null && _fillColorArr.Length > 0)
        {
            return;
        }

        int size = _textureSize * _textureSize;
        _fillColorArr = new Color[size];

        for (int i = 0; i < size; ++i)
        {
            _fillColorArr[i] = Color.black;
        }
    }
}
