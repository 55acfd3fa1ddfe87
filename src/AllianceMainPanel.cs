/*
 * Drives the alliance screen. Init sends alliance data requests, instantiates the panel prefab and
 * attaches this component. Its Awake caches the sub-panel and tab transforms into static fields,
 * wires the click handlers, and adds the sub-panel components that later receive data through the
 * forwarding methods. Tab switching is done by Activate methods that hide the other sub-panels and
 * swap the tab backgrounds; all but ActivateEvent are static, so other code can switch tabs
 * without an instance. ApplyPermission chooses the visible tabs from the player's league id and
 * title and opens a starting tab, while Open and CloseCallBack hide and restore the main HUD and
 * building menu.
 */
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;

public class AllianceMainPanel : MonoBehaviour
{
    Transform midPartTr;
    UISprite tabBg;
    /// <summary>
    /// These are static so the static Activate methods and outside callers can reach them; they are
    /// assigned only in Awake and stay null until a panel has been created.
    /// </summary>
    static public Transform memberListTr;
    static public Transform requestListTr;
    static public Transform updateAllianceTr;
    static public Transform checkinPanelTr;
    static public Transform allianceListTr;
    static public Transform allianceCreationTr;
    static public Transform allianceListInfoTr;
    static public Transform allianceInfoTr = null;
    static public Transform applayPresidentTr;
    static Transform infoBtnTr;
    static Transform listBtnTr;
    static Transform requestBtnTr;
    static Transform checkinBtnTr;
    Transform dismissBtnTr;
    /// <summary>
    /// Collected from all children in Awake; each one is told to DelayShow when StartOpenEffect
    /// runs.
    /// </summary>
    FightChooseEffect[] effects;
    AllianceInfo allianceInfo;
    AllianceMembers allianceMembers;
    AllianceRequests allianceRequests;
    /// <summary>
    /// This is the same AllianceCreation type as allianceCreation, but attached to the Update
    /// Alliance sub-panel; it is the one that receives OnModifyAllianceSuccess.
    /// </summary>
    AllianceCreation allianceModification;
    AllianceCheckin allianceCheckin;
    AllianceList allianceList;
    AllianceCreation allianceCreation;
    /// <summary>
    /// Tab currently drawn as chosen; being static, it outlives a destroyed panel, and
    /// ChangeTabBtnState relies on Unity's null test to skip a destroyed one.
    /// </summary>
    static Transform curTabBtnTr;

    public static AllianceMainPanel Init()
    {
        // Both requests go out before the prefab exists; this method does not wait for their
        // results.
        AllianceDataStore.GetAllianceInfo();
        AllianceDataStore.GetRandomNAlliance();
        // The object name passed here must stay AllianceMainPanel, because every absolute path
        // used in Awake runs through StretchPanel/AllianceMainPanel.
        Transform tr = UIManager.InstantiateToParent("UI/Alliance/AllianceMainPanel",
                                                    "/UIRoot/Camera/Stretch/StretchPanel",
                                                    "AllianceMainPanel");
        // When the instantiated object is active, Unity runs Awake inside AddComponent, so the
        // returned panel is already wired.
        return tr.gameObject.AddComponent<AllianceMainPanel>();
    }

    void Awake()
    {
        tabBg = transform.Find("Background/ding").GetComponent<UISprite>();
        midPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart");
        allianceInfoTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance Info");
        memberListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List");
        requestListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List");
        updateAllianceTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Update Alliance");
        dismissBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/DismissBtn");
        checkinPanelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Checkin Panel");
        allianceListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List");
        allianceCreationTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Create Alliance");
        allianceListInfoTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List Info");
        applayPresidentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Apply President");

        infoBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/InfoBtn");
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/InfoBtn", ActivateInfo, null, -1);
        listBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/ListBtn");
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/ListBtn", ActivateList, null, -1);
        requestBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/RequestBtn");
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/RequestBtn", ActivateRequest, null, -1);
        checkinBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/EventBtn");
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/EventBtn", ActivateEvent, null, -1);
        dismissBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/DismissBtn");
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/LeftPart/DismissBtn", Dismiss, null, -1);

        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Apply President/ApplyBtn", ApplyPresident, null, -1);
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Apply President/BackBtn", CloseApplyPresident, null, -1);

        // Marks the info tab chosen first, so the next ChangeTabBtnState call from ApplyPermission
        // has a previous tab to reset.
        ChangeTabBtnState(infoBtnTr);
        allianceRequests = requestListTr.gameObject.AddComponent<AllianceRequests>();
        allianceMembers = memberListTr.gameObject.AddComponent<AllianceMembers>();
        allianceInfo = allianceInfoTr.gameObject.AddComponent<AllianceInfo>();
        // Gives the info component the Update Alliance transform; the other two slots are passed
        // as null.
        allianceInfo.ApplyTransforms(null, updateAllianceTr, null);
        allianceModification = updateAllianceTr.gameObject.AddComponent<AllianceCreation>();
        allianceCheckin = checkinPanelTr.gameObject.AddComponent<AllianceCheckin>();
        allianceCreation = allianceCreationTr.gameObject.AddComponent<AllianceCreation>();
        // The creation sub-panel's back exit returns to the alliance list tab through the static
        // ActivateList.
        allianceCreation.RegistBackExition(ActivateList);
        allianceList = allianceListTr.gameObject.AddComponent<AllianceList>();
        // Every tab sub-panel starts hidden; each Activate method returns early when its own panel
        // is already active, so this ensures the tab ApplyPermission picks runs its full hide/show
        // sequence.
        updateAllianceTr.gameObject.SetActive(false);
        allianceInfoTr.gameObject.SetActive(false);
        memberListTr.gameObject.SetActive(false);
        requestListTr.gameObject.SetActive(false);
        allianceListTr.gameObject.SetActive(false);
        allianceCreationTr.gameObject.SetActive(false);
        allianceListInfoTr.gameObject.SetActive(false);
        checkinPanelTr.gameObject.SetActive(false);

        effects = transform.GetComponentsInChildren<FightChooseEffect>();

        Open();
        ApplyPermission();
    }

    /// <summary>
    /// Hides the Apply President sub-panel and, only when the info tab is current, shows the member
    /// list again, matching what ActivateInfo displays for that tab.
    /// </summary>
    void CloseApplyPresident(object args)
    {
        applayPresidentTr.gameObject.SetActive(false);
        if (curTabBtnTr == infoBtnTr)
        {
            memberListTr.gameObject.SetActive(true);
        }
    }

    void ApplyPresident(object args)
    {
        // Sends RPC 2028 with an empty argument list; the result is not handled in this method.
        TcpRpc.Call(2028, new List<object>());
    }

    /// <summary>
    /// Rebuilds the tab row from UserData. With LeagueId -1, only the list tab remains: it moves
    /// into the info tab's slot and takes its sprites and label position, members are cleared, the
    /// background becomes 210 wide, and the list tab opens. Otherwise info, check-in and list show,
    /// and request shows only for non-Member titles; list moves to x -190 with the check-in
    /// sprites. The background is 485 for a Member and 625 for other titles, and the info tab
    /// opens.
    /// </summary>
    public void ApplyPermission()
    {
        // 在做联盟之前 去掉普通按钮 剩下联盟按钮
        if ( UserData.Instance.LeagueId == -1)
        {
            infoBtnTr.gameObject.SetActive(false);
            requestBtnTr.gameObject.SetActive(false);
            checkinBtnTr.gameObject.SetActive(false);
            listBtnTr.gameObject.SetActive(true);
            listBtnTr.transform.localPosition = infoBtnTr.transform.localPosition;
            listBtnTr.Find("Bg_Choosed").GetComponent<UISprite>().spriteName = infoBtnTr.Find("Bg_Choosed").GetComponent<UISprite>().spriteName;
            listBtnTr.Find("Bg_Unchoosed").GetComponent<UISprite>().spriteName = infoBtnTr.Find("Bg_Unchoosed").GetComponent<UISprite>().spriteName;
            listBtnTr.Find("Label").localPosition = infoBtnTr.Find("Label").localPosition;
            allianceMembers.Clear();
            if (tabBg)
            {
                tabBg.width = 210;
            }
            ActivateList(null);
        }
        else
        {
            infoBtnTr.gameObject.SetActive(true);
            requestBtnTr.gameObject.SetActive(UserData.Instance.Title != AllianceConsts.AllianceTitle.Member);
            checkinBtnTr.gameObject.SetActive(true);
            listBtnTr.gameObject.SetActive(true);
            listBtnTr.transform.localPosition = new Vector3(-190,listBtnTr.transform.localPosition.y,listBtnTr.transform.localPosition.z);
            listBtnTr.Find("Bg_Choosed").GetComponent<UISprite>().spriteName = checkinBtnTr.Find("Bg_Choosed").GetComponent<UISprite>().spriteName;
            listBtnTr.Find("Bg_Unchoosed").GetComponent<UISprite>().spriteName = checkinBtnTr.Find("Bg_Unchoosed").GetComponent<UISprite>().spriteName;
            listBtnTr.Find("Label").localPosition = checkinBtnTr.Find("Label").localPosition;
            if (tabBg)
            {
                tabBg.width = UserData.Instance.Title == AllianceConsts.AllianceTitle.Member ? 485 : 625;
            }
            if (allianceInfo != null)
            {
                allianceInfo.ApplyPermission();
            }
            ActivateInfo(null);
        }
        // Runs in both branches, after the starting tab has been opened.
        allianceList.ApplyPermission();
    }

    /// <summary>
    /// Asks for confirmation first; the president sees a different message from every other title,
    /// and the answer arrives in OnDismissConfirm.
    /// </summary>
    public void Dismiss(object args)
    {
        AlertDialog.ShowDialog(OnDismissConfirm, null,
            "提示",
            UserData.Instance.Title == AllianceConsts.AllianceTitle.President? 
            "确定要解散联盟吗？": "离开联盟后,你在该联盟所贡献的夸克能、联盟战胜负场纪录、联盟BUFF加成都会清除",
            new[] { "确定", "取消" }, 
            AlertDialog.Style.Pay);
    }

    /// <summary>
    /// Returns without any call when issure is false; otherwise sends 2013 for the president and
    /// 2014 for any other title, with null arguments.
    /// </summary>
    void OnDismissConfirm(bool issure, object args)
    {
        if (!issure)
        {
            return;
        }
        TcpRpc.Call(UserData.Instance.Title == AllianceConsts.AllianceTitle.President
            ? 2013
            : 2014, null);
    }

    /// <summary>
    /// Unlike the other Activate methods this one is an instance method. The early return on an
    /// already visible panel avoids repeating the tab swap and the hide sequence on repeated
    /// clicks.
    /// </summary>
    public void ActivateEvent(object args)
    {
        if (checkinPanelTr.gameObject.activeInHierarchy)
        {
            return;
        }
        ChangeTabBtnState(checkinBtnTr);
        allianceListTr.gameObject.SetActive(false);
        allianceCreationTr.gameObject.SetActive(false);
        allianceListInfoTr.gameObject.SetActive(false);
        memberListTr.gameObject.SetActive(false);
        requestListTr.gameObject.SetActive(false);
        updateAllianceTr.gameObject.SetActive(false);
        allianceInfoTr.gameObject.SetActive(false);
        checkinPanelTr.gameObject.SetActive(true);
    }

    /// <summary>
    /// Static, and it needs Awake to have filled the static transforms before it is called.
    /// </summary>
    public static void ActivateRequest(object args)
    {
        if (requestListTr.gameObject.activeInHierarchy)
        {
            return;
        }
        ChangeTabBtnState(requestBtnTr);
        allianceListTr.gameObject.SetActive(false);
        allianceCreationTr.gameObject.SetActive(false);
        allianceListInfoTr.gameObject.SetActive(false);
        checkinPanelTr.gameObject.SetActive(false);
        updateAllianceTr.gameObject.SetActive(false);
        allianceInfoTr.gameObject.SetActive(false);
        memberListTr.gameObject.SetActive(false);
        requestListTr.gameObject.SetActive(true);
    }

    public static void ActivateList(object args)
    {
        if (allianceListTr.gameObject.activeInHierarchy)
        {
            return;
        }
        ChangeTabBtnState(listBtnTr);
        checkinPanelTr.gameObject.SetActive(false);
        updateAllianceTr.gameObject.SetActive(false);
        allianceInfoTr.gameObject.SetActive(false);
        requestListTr.gameObject.SetActive(false);
        memberListTr.gameObject.SetActive(false);
        allianceCreationTr.gameObject.SetActive(false);
        allianceListInfoTr.gameObject.SetActive(false);
        allianceListTr.gameObject.SetActive(true);
    }

    /// <summary>
    /// The info tab is the only one that shows two sub-panels at once: the alliance info and the
    /// member list.
    /// </summary>
    public static void ActivateInfo(object args)
    {
        if (allianceInfoTr.gameObject.activeInHierarchy)
        {
            return;
        }
        ChangeTabBtnState(infoBtnTr);
        allianceListTr.gameObject.SetActive(false);
        allianceCreationTr.gameObject.SetActive(false);
        allianceListInfoTr.gameObject.SetActive(false);
        checkinPanelTr.gameObject.SetActive(false);
        memberListTr.gameObject.SetActive(true);
        requestListTr.gameObject.SetActive(false);
        updateAllianceTr.gameObject.SetActive(false);
        allianceInfoTr.gameObject.SetActive(true);
    }

    /// <summary>
    /// Gives the previous tab its unchosen background and btnTr its chosen one, skipping any
    /// missing child. Example: going from info to list turns info's Bg_Choosed off and Bg_Unchoosed
    /// on, does the reverse on list, and stores list as current. Passing the current tab again
    /// leaves it chosen.
    /// </summary>
    static void ChangeTabBtnState(Transform btnTr)
    {
        // This is false when no tab has been chosen yet, or when the stored tab was destroyed with
        // an earlier panel, because of Unity's overloaded bool on destroyed objects.
        if (curTabBtnTr)
        {
            Transform childTr1 = UtilUnity.FindChild(curTabBtnTr, "Bg_Unchoosed");
            if (childTr1 != null)
            {
                childTr1.gameObject.SetActive(true);
            }
            Transform childTr2 = UtilUnity.FindChild(curTabBtnTr, "Bg_Choosed");
            if (childTr2 != null)
            {
                childTr2.gameObject.SetActive(false);
            }
        }
        Transform childTr3 = UtilUnity.FindChild(btnTr, "Bg_Unchoosed");
        if (childTr3 != null)
        {
            childTr3.gameObject.SetActive(false);
        }
        Transform childTr4 = UtilUnity.FindChild(btnTr, "Bg_Choosed");
        if (childTr4 != null)
        {
            childTr4.gameObject.SetActive(true);
        }
        curTabBtnTr = btnTr;
    }

    /// <summary>
    /// Hides the main HUD and building menu while the panel is shown and refreshes apply-president
    /// status on every open; CloseCallBack undoes the first two.
    /// </summary>
    public void Open()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        gameObject.SetActive(true);
        AllianceDataStore.GetApplyPresidentStatus();
    }

    public void Close()
    {
        CloseCallBack(null);
    }

    /// <summary>
    /// Fades MidPart to full alpha over 0.5 s with ease-in-out and plays the roll-in sound; the end
    /// sound is scheduled at 0.6 s, which is 0.1 s after the fade finishes.
    /// </summary>
    void StartOpenEffect()
    {
        foreach (FightChooseEffect effect in effects)
        {
            effect.DelayShow(true);
        }
        TweenAlpha ta = TweenAlpha.Begin(midPartTr.gameObject, 0.5f, 1f);
        ta.method = UITweener.Method.EaseInOut;
        AudioManager.PlayRollInAudio();
        TimeManager.RunAfterTime(0.6f, PlayRollInEndAudio, null);
    }

    void PlayRollInEndAudio(object param)
    {
        AudioManager.PlayRollInEndAudio();
    }

    /// <summary>
    /// Fades MidPart to zero alpha over 0.25 s, half the length of the opening fade; param is
    /// ignored.
    /// </summary>
    void DelayHideMiddle(object param)
    {
        TweenAlpha ta = TweenAlpha.Begin(midPartTr.gameObject, 0.25f, 0f);
        ta.method = UITweener.Method.EaseInOut;
    }

    public void CloseCallBack(object args)
    {
        gameObject.SetActive(false);
        BuildingMenu.Show();
        MainInfo.JustActive();
    }

    /// <summary>
    /// This and the forwarders below only hand data to the sub-panel components created in Awake,
    /// so they need Awake to have run.
    /// </summary>
    public void UpdateAllianceInfo(AllianceDetail detail)
    {
        allianceInfo.UpdateView(detail);
    }

    public void InitAllianceMember(List<AllianceMember> members)
    {
        allianceMembers.InitView(members);
    }

    public void InitAllianceRequest(List<AllianceRequest> requests)
    {
        allianceRequests.InitView(requests);
    }

    public void OnModifyAllianceSuccess()
    {
        allianceModification.OnModifyAllianceSuccess();
    }

    /// <summary>
    /// The building menu and HUD are restored only while the panel is active, so this step is
    /// skipped when the panel was already closed or hidden; the panel object is destroyed in either
    /// case.
    /// </summary>
    public void Clear()
    {
        if (gameObject.activeInHierarchy)
        {
            CloseCallBack(null);
        }
        Destroy(gameObject);
    }

    public void DeleteRequest(int id)
    {
        allianceRequests.DeleteRequest(id);
    }

    public void AddRequest(AllianceRequest request)
    {
        allianceRequests.AddRequest(request);
    }

    public void AddMember(AllianceMember member)
    {
        allianceMembers.AddMember(member);
    }

    public void DeleteMember(int id)
    {
        allianceMembers.DeleteMember(id);
    }

    public void RefreshMembers()
    {
        allianceMembers.RefreshMembers();
    }

    /// <summary>
    /// Unlike Close, this leaves the building menu and main HUD as they are.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void UpdateCheckinInfo(AllianceCheckinInfo info)
    {
        allianceCheckin.UpdateCheckinInfo(info);
    }

    public void OnGetRandomAllianceReturn(List<AllianceBrief> alliances)
    {
        allianceList.OnGetRandomAllianceReturn(alliances);
    }

    /// <summary>
    /// When applying is no longer possible, the Apply President sub-panel is closed, which restores
    /// the member list on the info tab; allianceInfo is updated in every case.
    /// </summary>
    public void UpdateApplyPresidentStatus()
    {
        if (!AllianceDataStore.Alliance.CanApplyPresident)
        {
            CloseApplyPresident(null);
        }
        allianceInfo.UpdateApplyPresidentStatus();
    }
}
