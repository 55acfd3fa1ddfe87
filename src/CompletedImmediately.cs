/*
 * Shows a single shared panel that offers to finish a building's upgrade at once for gold.
 * Instance() loads the panel prefab under the UI root and attaches this component. Awake then
 * finds the child widgets and registers click callbacks. RefreshValue shows a display copy of the
 * building model. Update recomputes the remaining time and gold cost every frame, and shows a VIP
 * notice when the time left is under the VIP free threshold. Close, confirm and buy all destroy
 * the panel through Clear. A static follow-up step outlives the panel until HandleFollowUp sends
 * the pending upgrade or creation request.
 */
using UnityEngine;
using System.Collections;

public class CompletedImmediately : MonoBehaviour
{
	/// <summary>
	/// The enum is backed by a byte, and SetFollowUp casts an int into it without checking.
	/// </summary>
	public enum FollowUp : byte
	{
		None = 0,
		Upgrade = 1,
		Create = 2,
	}

    /// <summary>
    /// The panel root is static and read by every static method. Awake dereferences it, so Instance
    /// must assign it before adding the component.
    /// </summary>
    private static GameObject myui;
    private GameObject currentModel;
    private GameObject ModelContainer;
    private GameObject close;
    private GameObject certainbtn;
    private GameObject buybtn;
    private GameObject tipsLabel;
    private GameObject tips;
    private GameObject junfei;
    private GameObject VipTip;
    private BuildingBase curbuilding;
    /// <summary>
    /// Recomputed in Update each frame; the confirm button reuses the last value to price the
    /// finish.
    /// </summary>
    private int remainTime;
    /// <summary>
    /// Static, so a pending step survives Clear and the destruction of the panel.
    /// </summary>
    private static FollowUp followUpStep = FollowUp.None;

    private static CompletedImmediately instance=null;
    /// <summary>
    /// Blocks construction outside subclasses; Instance creates the component through AddComponent.
    /// </summary>
    protected CompletedImmediately() { }
    private static string MAIN_UI_PATH = "UI/Panels/CompletedImmediately";

    /// <summary>
    /// The gold amount passed to SendUpgradeRequest when the Upgrade follow-up runs.
    /// </summary>
    public static int UpgradeRequireGold{
        get;
        set;
    }

    /// <summary>
    /// An int outside the enum is stored as is; HandleFollowUp then matches neither branch and only
    /// resets it.
    /// </summary>
    public static void SetFollowUp(int followUp)
    {
        CompletedImmediately.followUpStep = (FollowUp)followUp;
    }

    public static FollowUp GetFollowup()
    {
        return CompletedImmediately.followUpStep;
    }

    /// <summary>
    /// Sends at most one pending request and always resets to None, so a second call in a row sends
    /// nothing.
    /// </summary>
    public static void HandleFollowUp()
    {
        if (CompletedImmediately.followUpStep == FollowUp.None)
            return;
        if (CompletedImmediately.followUpStep == FollowUp.Upgrade)
        {
            CityBuildingCtrl.Instance.SelectedBuilding.SendUpgradeRequest(CompletedImmediately.UpgradeRequireGold);
        }
        if (CompletedImmediately.followUpStep == FollowUp.Create)
        {
            CityBuildingCtrl.ConfirmCreateBuilding(null);
        }
        CompletedImmediately.followUpStep = FollowUp.None;
    }

    /// <summary>
    /// Showing hides the building info. Hiding the building menu waits for the ShowOrHideMenu
    /// coroutine, while hiding the panel shows the menu at once.
    /// </summary>
    public void SetVisible(bool visible)
    {
        myui.SetActive(visible);
        if (visible)
        {
            BuildingInfoCtrl.Hide();
            MainInfo.JustActive();
        }
        else
        {
            MainInfo.JustActive();
        }
        //将下面的建筑菜单显示或者隐藏
        if (visible)
        {
            StartCoroutine(ShowOrHideMenu(false));
        }
        else
        {
            BuildingMenu.Show();
        }
        AudioManager.PlayFirstLevelBtnAudio();
    }

    /// <summary>
    /// Destroys the whole panel and nulls both statics, so the next Instance() builds a fresh one.
    /// Destroy takes effect at the end of the frame, so the rest of a calling callback still runs.
    /// Hide only deactivates and keeps the instance.
    /// </summary>
    public static void Clear()
    {
        if (myui)
        {
            Destroy(myui);
            instance = null;
            myui = null;
        }
    }

    public static void Hide()
    {
        if (myui)
        {
            myui.gameObject.SetActive(false);
        }
    }

    public void RefreshValue(GameObject newModel,string type ,int level)
    {
        SwitchModel(newModel, type, level);
    }

    void Awake()
    {
        // Paths follow the prefab's hierarchy; if a child is renamed, Find returns null and
        // .gameObject throws.
        ModelContainer=myui.transform.Find("ScrollView/model").gameObject;
        close = myui.transform.Find("close").gameObject;
        certainbtn = myui.transform.Find("certain").gameObject;
        buybtn = myui.transform.Find("buy").gameObject;
        tipsLabel = myui.transform.Find("certain/Label").gameObject;
        tips = myui.transform.Find("certain/tip").gameObject;
        VipTip = myui.transform.Find("certain/VipTip").gameObject;
        junfei = myui.transform.Find("certain/tip/junfei").gameObject;
        GameObject CameraGameObject = myui.transform.Find("ScrollView/ScrollViewCamera").gameObject;
        // The scroll view's viewport draws through the scene object named "Camera".
        CameraGameObject.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
        // Must come after the lookups, because it registers the buttons found above.
        Registration();
    }

    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // curbuilding stays null until YieldSwitchModel runs, so nothing updates before a model is
        // shown.
        if (curbuilding != null)
        {
            //更新界面
            remainTime = curbuilding.UpgradeStartTime + curbuilding.UpgradeDuration 
                - TimeManager.GetServerTime();
            // The upgrade has ended on its own, so the panel is destroyed and the main info and
            // menu are restored.
            if (remainTime <= 0)
            {
                Clear();
                MainInfo.JustActive();
                BuildingMenu.Show();
            }
            int gold = UtilMath.ConvertBuildTimeToGold(remainTime);

            // Example: a free threshold of 300 with remainTime 100 makes the price 0, and the VIP
            // tip replaces the gold tip.
            bool fun = remainTime <VipInfo.GetFreeBuildTime(VipCtrl.vipLevel);

            if (fun)
            {
                gold = 0;
                tipsLabel.SetActive(false);
                tips.SetActive(false);
                VipTip.SetActive(true);
            }
            else
            {
                VipTip.SetActive(false);
                tipsLabel.SetActive(true);
                tips.SetActive(true);
            }
            junfei.GetComponent<UILabel>().text = "" + gold;
        }
    }

    private void SwitchModel(GameObject newModel, string type, int level)
    {
        StartCoroutine(YieldSwitchModel(newModel, type, level));
    }

    /// <summary>
    /// WaitForSeconds(0) defers the swap to a later frame. It then replaces the previous preview
    /// with a fresh clone of newModel.
    /// </summary>
    private IEnumerator YieldSwitchModel(GameObject newModel, string type, int level)
    {
        yield return new WaitForSeconds(0);
        if (currentModel)
        {
            // Immediate destruction removes the old preview before the new one is parented into
            // the same container.
            DestroyImmediate(currentModel);
        }
        // Level 0, a building not built yet, uses the level-1 id, so its preview still finds
        // position, rotation and scale entries.
        string buildingId = UtilString.GetIdFromTypeLevel(type, (level==0?level+1:level));
        Vector3 pos = BuildingInfo.GetModelPos(buildingId);
        Quaternion qu = BuildingInfo.GetModelRot(buildingId);
        Vector3 scale = BuildingInfo.GetModelScale(buildingId);
        GameObject go = Instantiate(newModel) as GameObject;
        BuildingBase building = go.GetComponent<BuildingBase>();
        // Update reads times from the live building, not from the clone.
        curbuilding = newModel.GetComponent<BuildingBase>();
        if (building)
        {
            // The clone's BuildingBase is cleaned with CloneClear and then removed, so the display
            // copy does not act as a building.
            BuildingTweenColor.CloneClear(building);

            Destroy(building);
        }
        foreach (ParticleSystem particle in go.transform.GetComponentsInChildren<ParticleSystem>())
        {
            particle.gameObject.SetActive(false);
        }

        // Construction particle controllers become CompletedImmediatelyAnimation components; other
        // particle objects are switched off above.
        foreach (ConstructionParticleController constructParticle in
            go.transform.GetComponentsInChildren<ConstructionParticleController>())
        {
            constructParticle.gameObject.AddComponent<CompletedImmediatelyAnimation>();
            Destroy(constructParticle);
        }

        // The whole clone moves onto the UI_Scroll layer and is drawn at 1.5 times its configured
        // scale.
        UtilUnity.SetLayerRecursive(go.transform, LayerMask.NameToLayer("UI_Scroll"));
        go.transform.parent = ModelContainer.transform;
        go.transform.localPosition = pos;
        go.transform.localRotation = qu;
        go.transform.localScale = scale *1.5f;
        currentModel = go;            
    }

    /// <summary>
    /// Each callback is keyed by the full hierarchy path of its button. A button that was not found
    /// is skipped.
    /// </summary>
    private void Registration()
    {
        if (close)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(close.transform), new UIEventManager.UIEventCallback(close_callback));
        }
        if (certainbtn)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(certainbtn.transform), new UIEventManager.UIEventCallback(certainbtn_callback));
        }
        if (buybtn)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(buybtn.transform), new UIEventManager.UIEventCallback(buy_callback));
        }
    }

    /// <summary>
    /// Clearing the pending step first means a cancelled finish never sends the queued request.
    /// </summary>
    void close_callback(object args)
    {
        CompletedImmediately.followUpStep = FollowUp.None;
        Clear();
        MainInfo.JustActive();
        BuildingMenu.Show();
        AudioManager.PlaySecondLevelBtnAudio();
    }

    /// <summary>
    /// The price comes from the remainTime that Update last computed. Gold is not zeroed here, so
    /// the raw price and the free flag go separately in the ArrayList [gold, fun].
    /// </summary>
    void certainbtn_callback(object args)
    {
        Clear();
        MainInfo.JustActive();
        BuildingMenu.Show();
        int gold = UtilMath.ConvertBuildTimeToGold(remainTime);
        bool fun = remainTime < VipInfo.GetFreeBuildTime(VipCtrl.vipLevel);
        
        curbuilding.OnFinishImmediately(true, new System.Collections.ArrayList() { gold, fun });
        AudioManager.PlaySecondLevelBtnAudio();
    }

    /// <summary>
    /// Closes the panel and opens the time shop instead.
    /// </summary>
    void buy_callback(object args)
    {
        Clear();
        CashShop.OpenTimeShop();
    }

    public static CompletedImmediately Instance()
    {
        if (instance == null)
        {
            // myui is assigned before AddComponent, whose Awake reads it.
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "CompletedImmediately").gameObject;
            if (!myui.GetComponent<CompletedImmediately>())
            {
                instance = myui.AddComponent<CompletedImmediately>();
            }
        }
        return instance;
    }
    /// <summary>
    /// Returns the current panel or null, and never creates one.
    /// </summary>
    public static CompletedImmediately GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// 在渲染要显示的UI完毕后进行隐藏或者显示建筑菜单
    /// </summary>
    /// <param name="isShow"></param>
    /// <returns></returns>
    private IEnumerator ShowOrHideMenu(bool isShow)
    {
        yield return new WaitForEndOfFrame();
        if (isShow)
        {
            BuildingMenu.Show();
        }
        else
        {
            BuildingMenu.Hide();
        }
    }
}
