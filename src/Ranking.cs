/*
 * Runs a ranking panel with four server-fed lists (consume, military, alliance, charge) and a
 * famous tab whose content is handed to FamouseMan. All state is static: Open builds the panel
 * once from a prefab, and OpenRankList shows only the list that matches curPos. A first visit to a
 * server tab, or a page button, sends a TcpRpc request with a 1-based start and RANK_DATA_OFFSET
 * rows. The matching Init...Data handler stores the reply as row objects plus the player's own
 * stats, and redraws only if that tab is on screen. The shared isLoading flag, set through
 * ShowLoadingLog, blocks tab switches and paging until a redraw clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Ranking : MonoBehaviour {

    /// <summary>
    /// Names the selectable tabs; curPos holds the current one, and each list is active only while
    /// it matches.
    /// </summary>
    enum TabPos {
        MILITARY = 0,
        ALLIANCE,
        CONSUME,
        CHARGE,
        FAMOUSE,
        FIGHTGOD
    }

    #region  View
    /// <summary>
    /// Root of the instantiated panel. Null means it was never built or Clear destroyed it, and
    /// most entry points check it before touching the UI.
    /// </summary>
    static private Transform rootTr = null;
    static private Transform leftPartTr = null;
    static private Transform midPartTr = null;
    static private Transform rightParttr = null;
    /// <summary>
    /// Defaults to the military tab and is reset to it by Clear, which matches the military button
    /// that Init stores as selected.
    /// </summary>
    static TabPos curPos = TabPos.MILITARY;

    /// <summary>
    /// Number of row objects built for each list, so it is also the most rows one page can show.
    /// </summary>
    static int MAX_ITEM_NUM = 10;   // 每组最大显示数量
    /// <summary>
    /// Rows asked for in each request and also the paging step, so page starts run 1, 11, 21 and so
    /// on.
    /// </summary>
    static int RANK_DATA_OFFSET = 10;   // 每次获取数量
    /// <summary>
    /// Row colliders are enabled only when more rows than this are loaded; see
    /// UpdateOneConsumeRank.
    /// </summary>
    static int SHOW_NUM_PRE_PAGE = 5;
    #endregion

    /// <summary>
    /// Builds the panel on the first call and only reactivates it afterwards, then shows the list
    /// for the remembered tab. Open sends no rank request itself, so a tab whose data has not
    /// arrived shows its loading hint. The close button collider is switched back on here because
    /// Close switches it off.
    /// </summary>
    public static void Open() {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
   
        if (rootTr == null) {
            Init();
        } else {
            rootTr.gameObject.SetActive(true);
        }

        OpenRankList();
        
        rootTr.Find("RightPart/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// The order matters. Open may already show the famous tab, and switching to that tab opens the
    /// fight-god view by default in ActiveFamouseList, so the last FamouseMan call decides which
    /// sub-ranking stays visible. If the famous tab is already current or a request is pending, the
    /// tab switch returns early, but the sub-ranking call still runs.
    /// </summary>
    public static void OpenExploitRank() {
        Open();
        OnFamouseBtnClicked(new UIEventSender());
        FamouseMan.OpenExploitRank(null);
    }

    /// <summary>
    /// Same sequence as OpenExploitRank, ending on the fight-god sub-ranking.
    /// </summary>
    public static void OpenFightGodRank() {
        Open();
        OnFamouseBtnClicked(new UIEventSender());
        FamouseMan.OpenFightGod(null);
    }

    /// <summary>
    /// Same sequence as OpenExploitRank, ending on the arena sub-ranking.
    /// </summary>
    public static void OpenArenaRank() {
        Open();
        OnFamouseBtnClicked(new UIEventSender());
        FamouseMan.OpenArenaRank(null);
    }

    /// <summary>
    /// Same sequence as OpenExploitRank, ending on the assembly sub-ranking.
    /// </summary>
    public static void OpenAssemblyRank() {
        Open();
        OnFamouseBtnClicked(new UIEventSender());
        FamouseMan.OpenAssemblyRank(null);
    }

    /// <summary>
    /// Hides the panel and restores the building menu and main info that Open hid; the argument is
    /// ignored.
    /// </summary>
    static void CloseCallBack(object args) {
        rootTr.gameObject.SetActive(false);
        BuildingMenu.Show();
        MainInfo.JustActive();
    }


   /// <summary>
   /// If the panel was never built, only the click sound plays. After hiding, the close button
   /// collider is disabled so it takes no clicks while the panel is hidden; Open re-enables it.
   /// </summary>
   public static void Close() {
        AudioManager.PlaySecondLevelBtnAudio();
        
        if (rootTr == null) {
            return;
        }
        
        CloseCallBack(null);

        rootTr.Find("RightPart/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
    }
    
    /// <summary>
    /// Forgets every view reference, resets the tab to military and empties each list's row
    /// objects, then destroys the panel. Empty row lists make every tab count as never opened, so
    /// the next visit requests page 1 and builds rows again. The paged lists also return to start
    /// 1. The fetched data lists themselves are kept.
    /// </summary>
    public static void Clear() {
        leftPartTr = null;
        midPartTr = null;
        rightParttr = null;
        curPos = TabPos.MILITARY;
        curTabBtnTr = null;
        ClearConsumeList();
        ClearMilitaryList();
        ClearAllianceList();
        ClearChargeList();

        if (rootTr) {
            // rootTr is nulled after destruction so the next Open goes through Init again.
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }

    /// <summary>
    /// Only deactivates the panel; unlike Close, it does not restore the main info or the building
    /// menu.
    /// </summary>
    public static void Hide() {
        if (rootTr == null) {
            return;
        }

        rootTr.gameObject.SetActive(false);
    }

    /// <summary>
    /// With show true, the consume tab keeps both page buttons hidden and replaces their click
    /// handlers with null, while the three paged tabs recompute visibility and handlers from their
    /// current start. The famous tab is left unchanged. With show false, both buttons are hidden
    /// and the registered handlers stay as they were.
    /// </summary>
    public static void ShowPageBtns(bool show) {
        if (show) {
            if (curPos == TabPos.CONSUME) {
                UpdatePageBtnsState(false, false, true, null, null);
            } else if (curPos == TabPos.MILITARY) {
                UpdateMilitaryPageEvents();
            } else if (curPos == TabPos.ALLIANCE) {
                UpdateAlliancePageEvents();
            } else if (curPos == TabPos.CHARGE) {
                UpdateChargePageEvents();
            }
        } else {
            UpdatePageBtnsState(false, false, false, null, null);
        }
    }

    

    #region Comman
    /// <summary>
    /// Instantiates the panel prefab under the stretch panel and looks up its three parts by
    /// absolute path, so these lookups depend on the instance being named RankingPanel as passed.
    /// curTabBtnTr starts at the military button to match the default curPos, so the first tab
    /// switch unhighlights it.
    /// </summary>
    static void Init() {
        string panelName = "RankingPanel";
        string path = "UI/Rank/RankingPanel";

        rootTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel", panelName);

        leftPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart");
        midPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart");
        rightParttr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/RightPart");

        curTabBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/MilitaryBtn");
    }

    /// <summary>
    /// Activates the list for curPos and deactivates the others, building each list's references on
    /// first use. The alliance detail view is hidden first so it does not stay over a list. When
    /// the matching list has no rows yet, this call also creates its ten row objects, which is how
    /// the Init...Data handlers get rows on the first reply.
    /// </summary>
    static void OpenRankList() {
        if (allianceinfoTr)
        {
            allianceinfoTr.gameObject.SetActive(false);
        }

        ActiveConsumeList(curPos == TabPos.CONSUME);
        ActiveMilitaryList(curPos == TabPos.MILITARY);
        ActiveAllianceList(curPos == TabPos.ALLIANCE);
        ActiveChargeList(curPos == TabPos.CHARGE);
        ActiveFamouseList(curPos == TabPos.FAMOUSE);
    }

    #region Left
    /// <summary>
    /// Tab button currently drawn as selected; UpdateTabBtnBg swaps it.
    /// </summary>
    static Transform curTabBtnTr = null;

    /// <summary>
    /// The previous button is unhighlighted before the new one is highlighted, so one button shows
    /// the chosen background; passing the current button again leaves it highlighted.
    /// </summary>
    static void UpdateTabBtnBg(string btnPath) {
        Transform targetTr = UIManager.GetUITransform(btnPath);

        if (curTabBtnTr) {
            ActiveTabBtn(curTabBtnTr, false);
        }

        ActiveTabBtn(targetTr, true);

        curTabBtnTr = targetTr;
    }

    /// <summary>
    /// Each tab button has a chosen and an unchosen background child, and exactly one of them is
    /// active; a missing button is ignored.
    /// </summary>
    static void ActiveTabBtn(Transform btnTr, bool active) {
        if (!btnTr) {
            return;
        }

        btnTr.Find("Bg_Choosed").gameObject.SetActive(active);
        btnTr.Find("Bg_Unchoosed").gameObject.SetActive(!active);
    }
    #endregion

    #region Mid
    /// <summary>
    /// Creates num row objects under parentPath, named prefabName plus the index and stacked
    /// downward 62 units apart: row 0 at y 0, row 3 at y -186, row 9 at y -558. Each row's
    /// UIDragCamera is linked to the list's draggable camera so that dragging a row scrolls the
    /// list.
    /// </summary>
    static List<Transform> InitRankItems(string parentPath, Transform cameraTr, string prefabPath, string prefabName, int num) {
        List<Transform> tmpItems = new List<Transform>();

        Transform tmpTr = null;
        float offsetY =  62f;
        var camera = cameraTr.GetComponent<UIDraggableCamera>();

        for (int i = 0; i < num; ++i) {
            tmpTr = UIManager.InstantiateToParent(prefabPath, parentPath, string.Format("{0}{1}", prefabName, i));
            tmpTr.transform.localPosition =  new Vector3(0f, -offsetY * i, 0f);
            tmpTr.GetComponent<UIDragCamera>().draggableCamera = camera;
            tmpItems.Add(tmpTr);
        }

        return tmpItems;
    }

    /// <summary>
    /// Snaps the list's scroll camera back to a fixed local position, so each redraw or page change
    /// starts from the same view.
    /// </summary>
    static void ActiveCameraScroll(int count, Transform cameraTr) {
        if (!cameraTr) {
            return;
        }

        cameraTr.localPosition = new Vector3(3000f, -178.71f, 0f);
    }

    /// <summary>
    /// True while a rank request is pending; the tab and page handlers return early while it is
    /// set. Only ShowLoadingLog changes it.
    /// </summary>
    static bool isLoading = false;
    /// <summary>
    /// Moves the loading hint onto the active list's scroll camera and sets that camera's drag
    /// scale to zero while loading, so the list cannot be dragged. Afterwards the scale goes back
    /// to vertical-only (0, 1). When no list camera is active, as on the famous tab, the hint is
    /// parked at x 3000.
    /// </summary>
    static void ShowLoadingLog(bool show) {
        isLoading = show;

        Transform hintTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/LoadingHint");
        if (hintTr) {
            Transform curScrollCamTr = GetCurScrollCamTr();

            if (curScrollCamTr) {
                hintTr.localPosition = curScrollCamTr.localPosition;
                curScrollCamTr.GetComponent<UIDraggableCamera>().scale = show ? Vector2.zero : new Vector2(0f, 1f);
            } else {
                hintTr.localPosition = new Vector3(3000f, 0f, 0f);
            }

            hintTr.gameObject.SetActive(show);
        }
    }

    static void ShowLastWeekHint(bool active) {
        Transform hintTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/lastweek");
        if (hintTr == null) {
            return;
        }

        hintTr.gameObject.SetActive(active);
    }

    static void ShowNoDataHint(bool active) {
        Transform hintTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NoDataHint");
        if (hintTr) {
            hintTr.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Returns the scroll camera of the first active list, checked in the order consume, military,
    /// alliance, charge, or null when none is active. It reads all four camera fields, so
    /// OpenRankList must have built every list before this is called.
    /// </summary>
    static Transform GetCurScrollCamTr() {
        if (consumeCameraTr.gameObject.activeInHierarchy) {
            return consumeCameraTr;
        } else if (militaryCameraTr.gameObject.activeInHierarchy) {
            return militaryCameraTr;
        } else if (allianceCameraTr.gameObject.activeInHierarchy) {
            return allianceCameraTr;
        } else if (chargeCameraTr.gameObject.activeInHierarchy) {
            return chargeCameraTr;
        }

        return null;
    }

    /// <summary>
    /// The previous-page button is hidden only on the first page, where the start is 1.
    /// </summary>
    static bool CanFrontPageBtnShow(int curStart, int maxNum) {
        return curStart != 1;
    }

    /// <summary>
    /// Hides the next-page button when curStart equals the start of the last page. A total that is
    /// a multiple of RANK_DATA_OFFSET is reduced by one first, so a full last page does not count
    /// as a new page. Total 100 gives 99 and a bottom of 10 * 9 + 1 = 91; total 95 also gives 91.
    /// Total 0 gives -1, and -1 / 10 truncates to 0, so the bottom is 1 and the button hides on the
    /// first page.
    /// </summary>
    static bool CanNextPageBtnShow(int curStart, int maxNum) {
        int tmpMaxNum = maxNum % RANK_DATA_OFFSET == 0 ? maxNum - 1 : maxNum; ;
        int bottomNum = RANK_DATA_OFFSET * (tmpMaxNum / RANK_DATA_OFFSET) + 1;
        return curStart != bottomNum;
    }

    /// <summary>
    /// Every tab shares these two buttons. With updateEvent true, their click handlers are
    /// re-registered and replace those of the tab shown before; with false, the old handlers stay
    /// in place.
    /// </summary>
    static void UpdatePageBtnsState(bool activeFront, bool activeNext, bool updateEvent,
                                    UIEventManager.UIEventCallback frontCallback, UIEventManager.UIEventCallback nextCallback) {
        Transform frontBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/FrontPageBtn");
        if (frontBtnTr) {
            frontBtnTr.gameObject.SetActive(activeFront);
        }

        Transform nextBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NextPageBtn");
        if (nextBtnTr) {
            nextBtnTr.gameObject.SetActive(activeNext);
        }

        if (updateEvent) {
            // Null callbacks are registered as given, which is how the consume tab clears the
            // handlers of a paged tab.
            UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/FrontPageBtn", frontCallback);
            UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NextPageBtn", nextCallback);
        }
    }
    #endregion

    #region Right
    /// <summary>
    /// One row of the consume ranking, read from a positional array: uid, nickname, level, spent
    /// amount, alliance id and alliance name. The static fields hold the player's own entry from
    /// the latest reply and are overwritten by each InitConsumeData.
    /// </summary>
    class ConsumeRank {
        public static string myAllianceId = null;
        public static string myAllianceName = null;
        public static int myCostGold = 0;
        public static int myRank = 0;
        public static int consumeRankNum = 0;

        public string uid = null;
        public string nickName = null;
        public int level = 0;
        public int costGold = 0;
        public string allianceId = null;
        public string allianceName = null;

        public ConsumeRank(object data) {
            List<object> content = (List<object>)data;

            uid = UtilMath.GetJsonString(content[0]);
            nickName = UtilMath.GetJsonString(content[1]);
            level = UtilMath.GetJsonInt(content[2]);
            costGold = UtilMath.GetJsonInt(content[3]);
            allianceId = UtilMath.GetJsonString(content[4]);
            allianceName = UtilMath.GetJsonString(content[5]);
        }
    }

    /// <summary>
    /// Only sends the request; nothing here waits for the reply.
    /// </summary>
    public static void GetConsumeData(int start) {
        List<object> jsonArr = new List<object> {
            start,
            RANK_DATA_OFFSET,
        };
        TcpRpc.Call((int)ApiId.API_CONSUME_DIAMOND_RANK, jsonArr);
    }

    /// <summary>
    /// True when the last consume reply carried an empty payload. It drives the no-data hint and
    /// stops the loading hint.
    /// </summary>
    static bool isConsumeDataNull = false;
    static List<ConsumeRank> consumeData = new List<ConsumeRank>();
    /// <summary>
    /// The reply's element 0 is an array: my alliance id, my alliance name, my spent amount, my
    /// rank, then the rows. Old rows are dropped first, so the list holds only the latest reply. An
    /// empty array sets the no-data flag. A null array leaves the rows empty and the flag
    /// unchanged.
    /// </summary>
    public static void InitConsumeData(object json) {
        // Must be read before anything builds rows, because the OpenRankList call below is what
        // creates them on a first reply.
        bool isFirst = IsFirstTimeOpenConsume();

        if (consumeData.Count > 0) {
            consumeData.Clear();
        }

        List<object> retArr = (List<object>)json;
        List<object> newDataArr = (List<object>)retArr[0];
        if (newDataArr != null) {
            if (newDataArr.Count <= 0) {
                isConsumeDataNull = true;
            } else {
                isConsumeDataNull = false;
                ConsumeRank.myAllianceId = UtilMath.GetJsonString(newDataArr[0]);
                ConsumeRank.myAllianceName = UtilMath.GetJsonString(newDataArr[1]);
                ConsumeRank.myCostGold = UtilMath.GetJsonInt(newDataArr[2]);
                ConsumeRank.myRank = UtilMath.GetJsonInt(newDataArr[3]);

                List<object> rankArr = (List<object>)newDataArr[4];
                foreach (var item in rankArr) {
                    consumeData.Add(new ConsumeRank(item));
                }
            }
        }

        // A reply for a tab that is not showing is stored but not drawn; switching to that tab
        // later draws it from the cache.
        if (!IsConsumeAppearing()) {
            return;
        }

        if (isFirst) {
            OpenRankList();
        } else if (IsConsumeAppearing()) {
            UpdateConsumeList();
        }
    }

    /// <summary>
    /// True only when the panel exists and is active, and the consume tab is current.
    /// </summary>
    static bool IsConsumeAppearing() {
        if (!rootTr) {
            return false;
        }

        return rootTr.gameObject.activeSelf && curPos == TabPos.CONSUME;
    }

    #region Mid List
    /// <summary>
    /// Cached parts of the consume list. InitConsumeList fills them and ClearConsumeList nulls
    /// them, and a null consumeListTr triggers a fresh lookup.
    /// </summary>
    static Transform consumeListTr = null;
    static Transform consumeParentTr = null;
    static Transform consumeCameraTr = null;
    static Transform consumeSelfTr = null;

    /// <summary>
    /// Reusable row objects; while the list is empty, the tab counts as never opened (see
    /// IsFirstTimeOpenConsume).
    /// </summary>
    static List<Transform> consumeItems = new List<Transform>();

    /// <summary>
    /// Drops the references and the row list, so the next activation looks them up and builds rows
    /// again; the row game objects are not destroyed by this method.
    /// </summary>
    static void ClearConsumeList() {
        consumeListTr = null;
        consumeCameraTr = null;
        consumeParentTr = null;
        consumeSelfTr = null;
        consumeItems.Clear();
        isConsumeDataNull = false;
    }

    /// <summary>
    /// Besides the lookups, the scroll camera's UIViewport takes the UI root camera as its source
    /// camera.
    /// </summary>
    static void InitConsumeList() {
        consumeListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList");
        consumeParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollParent");
        consumeCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollCamera");
        consumeSelfTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/SelfInfo");

        var viewPortScroll = consumeCameraTr.GetComponent<UIViewport>();
        viewPortScroll.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }

    /// <summary>
    /// Builds the ten rows once; later calls return at once.
    /// </summary>
    static void InitConsumeItems() {
        if (consumeItems.Count > 0) {
            return;
        }

        consumeItems = InitRankItems("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollParent", consumeCameraTr, "UI/Rank/ConsumeRankItem", "ConsumeItem", MAX_ITEM_NUM);
    }

    /// <summary>
    /// On activation, shows the last-week label, makes sure rows exist and redraws from
    /// consumeData; deactivation only hides the list.
    /// </summary>
    static void ActiveConsumeList(bool active) {
        if (consumeListTr == null) {
            InitConsumeList();
        }

        consumeListTr.gameObject.SetActive(active);

        if (active) {
            ShowLastWeekHint(true);
            InitConsumeItems();
            UpdateConsumeList();
        }
    }

    /// <summary>
    /// Fills rows from consumeData and hides any rows beyond it. Rank numbers are index + 1 because
    /// the consume tab does not page. The loading hint stays up while the list is empty and the
    /// empty-reply flag is not set, that is while a reply is still expected.
    /// </summary>
    static void UpdateConsumeList() {
        for (int i = 0; i < consumeItems.Count; ++i) {
            if (i < consumeData.Count) {
                UpdateOneConsumeRank(consumeItems[i], consumeData[i], i + 1);
            } else {
                consumeItems[i].gameObject.SetActive(false);
            }
        }

        // The tip shows only when no row objects exist at all.
        if (consumeItems.Count == 0) {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip").gameObject.SetActive(true);
        } else {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip").gameObject.SetActive(false);
        }

        ShowNoDataHint(isConsumeDataNull);   

        if (isConsumeDataNull) {
            ShowLoadingLog(false);
        } else {
            ShowLoadingLog(consumeData.Count <= 0);
        }

        ActiveCameraScroll(consumeData.Count, consumeCameraTr);
        UpdateConsumePageEvents();
        UpdateConsumeSelfInfo();
    }

    /// <summary>
    /// The collider is enabled only when more than SHOW_NUM_PRE_PAGE rows are loaded, so with five
    /// or fewer rows a row takes no input and cannot drag the list. The visit button is
    /// re-registered on every redraw with this row's uid as its argument.
    /// </summary>
    static void UpdateOneConsumeRank(Transform itemTr, ConsumeRank conRank, int idx) {
        itemTr.GetComponent<BoxCollider>().enabled = consumeData.Count > SHOW_NUM_PRE_PAGE;
        itemTr.gameObject.SetActive(true);
        itemTr.Find("Label0").GetComponent<UILabel>().text = idx + string.Empty;        // 排名
        itemTr.Find("Label1").GetComponent<UILabel>().text = conRank.nickName;          // 昵称
        itemTr.Find("Label2").GetComponent<UILabel>().text = conRank.level + string.Empty;        // 等级

        itemTr.Find("Label3").GetComponent<UILabel>().text = UtilMath.FormatScience(conRank.costGold);
        itemTr.Find("Label4").GetComponent<UILabel>().text = conRank.allianceName + string.Empty;           // 联盟名字
        string btnPath = UtilUnity.GetFullPath(itemTr.Find("VisitBtn"));
        UIEventManager.RegisterClickEvent(btnPath, OnVisitCastleBtnClicked, conRank.uid);
    }

    /// <summary>
    /// Shows the player's alliance name, spent amount and rank from the statics of the last reply,
    /// with amount and rank in green.
    /// </summary>
    static void UpdateConsumeSelfInfo() {
        if (!consumeSelfTr) {
            return;
        }

        consumeSelfTr.Find("Labels/CostGold").GetComponent<UILabel>().text = FormatToGreen(UtilMath.FormatScience(ConsumeRank.myCostGold));
        consumeSelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = FormatToGreen(ConsumeRank.myRank.ToString());
        consumeSelfTr.Find("Labels/Name").GetComponent<UILabel>().text = ConsumeRank.myAllianceName + string.Empty;
    }

    /// <summary>
    /// The consume tab does not page, so both buttons are hidden directly and their click handlers
    /// are left as they were.
    /// </summary>
    static void UpdateConsumePageEvents() {
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NextPageBtn").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/FrontPageBtn").gameObject.SetActive(false);
    }

    static void OnConsumePageDown(object args) {

    }

    static void OnConsuemePageUp(object args) {

    }
    #endregion
    #endregion

    #region Military

    /// <summary>
    /// One row of the military ranking: uid, nickname, jungong value, alliance id, alliance icon,
    /// and a reward entry kept raw for ShowPrize. The statics hold the player's value and rank and
    /// the total row count from the last reply.
    /// </summary>
    class MilitaryRank {
        public static int myJungong = 0;
        public static int myRank = 0;
        public static int militaryRankNum = 0;

        public string uid = null;
        public string nickName = null;
        public int jungong = 0;
        public string allianceId = null;
        public string allianceIcon = null;
        public object rewardInfo;

        public MilitaryRank(object data) {
            List<object> content = (List<object>)data;

            uid = UtilMath.GetJsonString(content[0]);
            nickName = UtilMath.GetJsonString(content[1]);
            jungong = UtilMath.GetJsonInt(content[2]);
            allianceId = UtilMath.GetJsonString(content[3]);
            allianceIcon = UtilMath.GetJsonString(content[4]);
            rewardInfo = content[5];
        }
    }
    /// <summary>
    /// 1-based rank of the first row on the current page. Paging moves it by RANK_DATA_OFFSET and
    /// ClearMilitaryList resets it to 1.
    /// </summary>
    static int militaryCurStart = 1;
    static int MILITARY_RANK_MAX_NUM = 100;
    public static void GetMilitaryData(int start) {
        List<object> jsonArr = new List<object> {
            start,
            RANK_DATA_OFFSET,
        };
        TcpRpc.Call((int)ApiId.API_MILITARY_RANK, jsonArr); 
    }

    static bool isMilitaryDataNull = false;
    static List<MilitaryRank> militaryData = new List<MilitaryRank>();
    /// <summary>
    /// The payload array is my jungong, my rank, the rows, a start, and the total row count. The
    /// start is only logged; shown rank numbers come from militaryCurStart. The total drives the
    /// page buttons. Redraw rules are the same as in InitConsumeData.
    /// </summary>
    public static void InitMilitaryData(object json) {
        bool isFirst = IsFirstTimeOpenMilitary();

        if (militaryData.Count > 0) {
            militaryData.Clear();
        }

        List<object> retArr = (List<object>)json;
        List<object> newDataArr = (List<object>)retArr[0];
        if (newDataArr != null) {
            if (newDataArr.Count <= 0) {
                isMilitaryDataNull = true;
            } else {
                MilitaryRank.myJungong = UtilMath.GetJsonInt(newDataArr[0]);
                MilitaryRank.myRank = UtilMath.GetJsonInt(newDataArr[1]);
                MilitaryRank.militaryRankNum = UtilMath.GetJsonInt(newDataArr[4]);
                List<object> rankArr = (List<object>)newDataArr[2];
                var start = UtilMath.GetJsonInt(newDataArr[3]);
                UtilLog.LogNormal("InitMilitaryData , Start from :\t" + start);
                foreach (var item in rankArr) {
                    militaryData.Add(new MilitaryRank(item));
                }
            }
        }

        if (!IsMilitaryAppearing()) {
            return;
        }

        if (isFirst) {
            OpenRankList();
        } else if (IsMilitaryAppearing()) {
            UpdateMilitaryList();
        }
    }

    #region Mid List
    /// <summary>
    /// Cached parts of the military list, filled by InitMilitaryList and nulled by
    /// ClearMilitaryList.
    /// </summary>
    static Transform militaryListTr = null;
    static Transform militaryParentTr = null;
    static Transform militaryCameraTr = null;
    static Transform militarySelfTr = null;

    static List<Transform> militaryItems = new List<Transform>();

    /// <summary>
    /// Also returns paging to the first page and clears the empty-reply flag.
    /// </summary>
    static void ClearMilitaryList() {
        militaryListTr = null;
        militaryCameraTr = null;
        militaryParentTr = null;
        militarySelfTr = null;
        militaryItems.Clear();

        militaryCurStart = 1;
        isMilitaryDataNull = false;
    }


    static bool IsMilitaryAppearing() {
        if (!rootTr) {
            return false;
        }

        return rootTr.gameObject.activeSelf && curPos == TabPos.MILITARY;
    }

    /// <summary>
    /// A tab counts as opened once its rows are built, not once its data has arrived.
    /// </summary>
    static bool IsFirstTimeOpenConsume() {
        return consumeItems.Count <= 0;
    }

    static bool IsFirstTimeOpenMilitary() {
        return militaryItems.Count <= 0;
    }

    /// <summary>
    /// Same lookups and viewport setup as InitConsumeList, for the military list.
    /// </summary>
    static void InitMilitaryList() {
        militaryListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList");
        militaryParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollParent");
        militaryCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollCamera");
        militarySelfTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/SelfInfo");

        var viewPortScroll = militaryCameraTr.GetComponent<UIViewport>();
        viewPortScroll.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }

    static void InitMilitaryItems() {
        if (militaryItems.Count > 0) {
            return;
        }

        militaryItems = InitRankItems("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollParent", militaryCameraTr, "UI/Rank/MilitaryRankItem", "MilitaryItem", MAX_ITEM_NUM);
    }

    /// <summary>
    /// On activation, shows the last-week label, builds rows once and redraws; deactivation only
    /// hides the list.
    /// </summary>
    static void ActiveMilitaryList(bool active) {
        if (!militaryListTr) {
            InitMilitaryList();
        }

        militaryListTr.gameObject.SetActive(active);

        if (active) {
            ShowLastWeekHint(true);
            InitMilitaryItems();
            UpdateMilitaryList();
        }
    }

    /// <summary>
    /// Like UpdateConsumeList, but rank numbers continue across pages: on the page that starts at
    /// 21, row 0 shows 21 and row 9 shows 30. It then refreshes the page buttons and their handlers
    /// for this tab.
    /// </summary>
    static void UpdateMilitaryList() {
        for (int i = 0; i < militaryItems.Count; ++i) {
            if (i < militaryData.Count) {
                UpdateOneMilitaryRank(militaryItems[i], militaryData[i], i + militaryCurStart);
            } else {
                militaryItems[i].gameObject.SetActive(false);
            }
        }

        if (militaryItems.Count == 0) {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip").gameObject.SetActive(true);
        } else {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip").gameObject.SetActive(false);
        }

        ShowNoDataHint(isMilitaryDataNull);

        if (isMilitaryDataNull) {
            ShowLoadingLog(false);
        } else {
            ShowLoadingLog(militaryData.Count <= 0);
        }

        ActiveCameraScroll(militaryData.Count, militaryCameraTr);
        UpdateMilitaryPageEvents();
        UpdateMilitarySelfInfo();
    }

    /// <summary>
    /// Besides the shared row fields, label 2 shows the title that RankInfo derives from the
    /// jungong value, and ShowPrize sets the reward badge.
    /// </summary>
    static void UpdateOneMilitaryRank(Transform itemTr, MilitaryRank miliRank, int idx) {
        itemTr.GetComponent<BoxCollider>().enabled = militaryData.Count > SHOW_NUM_PRE_PAGE;
        itemTr.gameObject.SetActive(true);
        itemTr.Find("Label0").GetComponent<UILabel>().text = idx + string.Empty;        // 排名
        itemTr.Find("Label1").GetComponent<UILabel>().text = miliRank.nickName;         // 昵称
        itemTr.Find("Label2").GetComponent<UILabel>().text = RankInfo.GetNameByJungong(miliRank.jungong);
        itemTr.Find("Label3").GetComponent<UILabel>().text = UtilMath.FormatScience(miliRank.jungong);

        string btnPath = UtilUnity.GetFullPath(itemTr.Find("VisitBtn"));
        UIEventManager.RegisterClickEvent(btnPath, OnVisitCastleBtnClicked, miliRank.uid);

        ShowPrize(idx, itemTr, miliRank.rewardInfo);
    }

    /// <summary>
    /// Shows a reward badge only for ranks 1 to 3. rewardInfo is a list of [item id, count] entries
    /// and only the first is shown, with its icon name read from the TablePicture row for that id.
    /// Ranks above 3 and empty reward lists hide the badge, which matters because the same row
    /// objects are reused across pages.
    /// </summary>
    static void ShowPrize(int idx, Transform itemTr, object rewardInfo) {
        if (idx > 3) {
            itemTr.Find("Prize").gameObject.SetActive(false);
            return;
        }

        var reward = (List<object>)rewardInfo;
        if (reward.Count == 0) {
            itemTr.Find("Prize").gameObject.SetActive(false);
            return;
        }
    
        var itemInfo =(List<object>)reward[0];
        var itemId = UtilMath.GetJsonString(itemInfo[0]);
        var itemNum = UtilMath.GetJsonInt(itemInfo[1]);

        //--find icon
        DataRow dr = DataManager.GetTable<TablePicture>().GetRow(itemId);

        string icon = (string)dr["iconName"];

        itemTr.Find("Prize").gameObject.SetActive(true);
        itemTr.Find("Prize/Num").GetComponent<UILabel>().text = itemNum.ToString();
        itemTr.Find("Prize/Icon").GetComponent<UISprite>().spriteName = icon;
    }

    /// <summary>
    /// Shared visit handler for the player rows; the registered argument is the uid, which goes to
    /// VisitCtrl.
    /// </summary>
    static void OnVisitCastleBtnClicked(object args) {
        string uid = (string)args;

        UtilLog.LogNormal("OnVisitCastleBtnClicked, uid is :\t" + uid);
        VisitCtrl.ServerVisitHome(uid);
    }

    /// <summary>
    /// Wraps text in NGUI colour markup: green from [00FF00] up to the closing [-].
    /// </summary>
    static string FormatToGreen(string str) {
        return string.Format("[00FF00]{0}[-]", str);
    }

    /// <summary>
    /// A rank of 0 means the player is not on the list. Then the local UserData jungong and its
    /// title are shown in green, with a fixed not-ranked text. Otherwise the server's value, rank
    /// and title are shown in the default colour.
    /// </summary>
    static void UpdateMilitarySelfInfo() {
        if (!militarySelfTr) {
            return;
        }
        if (MilitaryRank.myRank == 0)
        {
            militarySelfTr.Find("Labels/Jungong").GetComponent<UILabel>().text = FormatToGreen(UserData.Instance.Jungong.ToString());
            militarySelfTr.Find("Labels/Military").GetComponent<UILabel>().text = FormatToGreen(RankInfo.GetNameByJungong(UserData.Instance.Jungong));
            militarySelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = FormatToGreen("未上榜");
        }
        else
        {
            militarySelfTr.Find("Labels/Jungong").GetComponent<UILabel>().text = UtilMath.FormatScience(MilitaryRank.myJungong);
            militarySelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = MilitaryRank.myRank + string.Empty;
            militarySelfTr.Find("Labels/Military").GetComponent<UILabel>().text = RankInfo.GetNameByJungong( MilitaryRank.myJungong);
        }
    }

    /// <summary>
    /// The front button is wired to OnMilitaryPageUp and the next button to OnMilitaryPageDown.
    /// Visibility comes from militaryCurStart and the reported total.
    /// </summary>
    static void UpdateMilitaryPageEvents() {
        UpdatePageBtnsState(CanFrontPageBtnShow(militaryCurStart, MilitaryRank.militaryRankNum),
                            CanNextPageBtnShow(militaryCurStart, MilitaryRank.militaryRankNum),
                            true, OnMilitaryPageUp, OnMilitaryPageDown);
    }

    /// <summary>
    /// The start grows by 10 before the request, so the buttons already reflect the requested page
    /// while it loads. Example: with a total of 95, start 81 becomes 91, which is the last page
    /// start, so the next button hides. Ignored while a request is pending.
    /// </summary>
    static void OnMilitaryPageDown(object args) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (isLoading) {
            return;
        }

        militaryCurStart += RANK_DATA_OFFSET;
        GetMilitaryData(militaryCurStart);
        ShowLoadingLog(true);
        UpdateMilitaryPageEvents();
    }

    /// <summary>
    /// Mirror of OnMilitaryPageDown. The front button is hidden at start 1, so the UI does not
    /// offer a step below the first page.
    /// </summary>
    static void OnMilitaryPageUp(object args) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (isLoading) {
            return;
        }

        militaryCurStart -= RANK_DATA_OFFSET;
        GetMilitaryData(militaryCurStart);
        ShowLoadingLog(true);
        UpdateMilitaryPageEvents();
    }
    #endregion
    #endregion

    #region Alliance
    /// <summary>
    /// One alliance row: id, name, level, member count and total value. The statics hold the
    /// player's alliance id, name, value and rank, plus the total row count.
    /// </summary>
    class AllianceRank {
        public static string myAllianceId = null;
        public static string myAllianceName = null;
        public static int myAllianceKuake = 0;
        public static int myRank = 0;
        public static int allianceRankNum = 0;

        public string allianceId = null;
        public string allianceName = null;
        public int level = 0;
        public int memCount = 0;
        public int totalKuake = 0;

        public AllianceRank(object data) {
            List<object> content = (List<object>)data;

            allianceId = UtilMath.GetJsonString(content[0]);
            allianceName = UtilMath.GetJsonString(content[1]);
            level = UtilMath.GetJsonInt(content[2]);
            memCount = UtilMath.GetJsonInt(content[3]);
            totalKuake = UtilMath.GetJsonInt(content[4]);
        }
    }

    /// <summary>
    /// 1-based start of the current alliance page; it works like militaryCurStart.
    /// </summary>
    static int allianceCurStart = 1;
    static int ALLIANCE_RANK_MAX_NUM = 100;
    static void GetAllianceData(int start) {
        List<object> jsonArr = new List<object> {
            start,
            RANK_DATA_OFFSET,
        };
        TcpRpc.Call((int)ApiId.API_ALLIANCE_KUAKE_RANK, jsonArr);
    }

    static bool isAllianceDataNull = false;
    static List<AllianceRank> allianceData = new List<AllianceRank>();
    /// <summary>
    /// The payload array is my alliance id, my alliance name, my value, my rank, the rows, a start,
    /// and the total. The start is only logged and the total drives the page buttons. Redraw rules
    /// are the same as in InitConsumeData.
    /// </summary>
    public static void InitAllianceData(object json) {
        bool isFirst = IsFirstTimeOpenAlliance();

        if (allianceData.Count > 0) {
            allianceData.Clear();
        }

        List<object> retArr = (List<object>)json;
        List<object> newDataArr = (List<object>)retArr[0];

        if (newDataArr != null) {
            if (newDataArr.Count <= 0) {
                isAllianceDataNull = true;
            } else {
                AllianceRank.myAllianceId = UtilMath.GetJsonString(newDataArr[0]);
                AllianceRank.myAllianceName = UtilMath.GetJsonString(newDataArr[1]);
                AllianceRank.myAllianceKuake = UtilMath.GetJsonInt(newDataArr[2]);
                AllianceRank.myRank = UtilMath.GetJsonInt(newDataArr[3]);
                AllianceRank.allianceRankNum = UtilMath.GetJsonInt(newDataArr[6]);
                List<object> rankArr = (List<object>)newDataArr[4];
                foreach (var item in rankArr) {
                    allianceData.Add(new AllianceRank(item));
                }

                var start = UtilMath.GetJsonInt(newDataArr[5]);
                UtilLog.LogNormal("InitAllianceData , Start from :\t" + start);
            }
        }

        if (!IsAllianceAppearing()) {
            return;
        }

        if (isFirst) {
            OpenRankList();
        } else if (IsAllianceAppearing()) {
            UpdateAllianceList();
        }
    }

    static bool IsAllianceAppearing() {
        if (!rootTr) {
            return false;
        }

        return rootTr.gameObject.activeSelf && curPos == TabPos.ALLIANCE;
    }


    #region Mid List
    static Transform allianceListTr = null;
    /// <summary>
    /// Detail view that OnViewAllianceReturn shows over the alliance list and OpenRankList hides
    /// again.
    /// </summary>
    static Transform allianceinfoTr = null;
    static Transform allianceParentTr = null;
    static Transform allianceCameraTr = null;
    static Transform allianceSelfTr = null;

    static List<Transform> allianceItems = new List<Transform>();

    /// <summary>
    /// Also returns paging to the first page and clears the empty-reply flag.
    /// </summary>
    static void ClearAllianceList() {
        allianceListTr = null;
        allianceCameraTr = null;
        allianceParentTr = null;
        allianceSelfTr = null;
        allianceItems.Clear();

        allianceCurStart = 1;
        isAllianceDataNull = false;
    }

    static bool IsFirstTimeOpenAlliance() {
        return allianceItems.Count <= 0;
    }

    /// <summary>
    /// Besides the list lookups, attaches an AllianceInfo component to the detail view and gives it
    /// the list transform. The view is active during AddComponent, so Unity calls the component's
    /// Awake at once; the view is then hidden again. This runs whenever allianceListTr is null, for
    /// example after Clear.
    /// </summary>
    static void InitAllianceList() {
        allianceListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList");
        allianceParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollParent");
        allianceCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollCamera");
        allianceSelfTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/SelfInfo");
        allianceinfoTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/Alliance Info");

        var viewPortScroll = allianceCameraTr.GetComponent<UIViewport>();
        viewPortScroll.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();


        allianceinfoTr.gameObject.SetActive(true);
        allianceInfo = allianceinfoTr.gameObject.AddComponent<AllianceInfo>();
        allianceInfo.ApplyTransforms(null, null, allianceListTr);
        allianceinfoTr.gameObject.SetActive(false);
    }

    static void InitAllianceItems() {
        if (allianceItems.Count > 0) {
            return;
        }

        allianceItems = InitRankItems("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollParent", allianceCameraTr, "UI/Rank/AllianceRankItem", "AllianceItem", MAX_ITEM_NUM);

    }

    /// <summary>
    /// On activation, shows the last-week label, builds rows once and redraws; deactivation only
    /// hides the list.
    /// </summary>
    static void ActiveAllianceList(bool active) {
        if (!allianceListTr) {
            InitAllianceList();
        }

        allianceListTr.gameObject.SetActive(active);

        if (active) {
            ShowLastWeekHint(true);
            InitAllianceItems();
            UpdateAllianceList();
        }
    }

    /// <summary>
    /// Rank numbers are allianceCurStart plus the row index. Unlike the consume and military lists,
    /// this list does not toggle the tip.
    /// </summary>
    static void UpdateAllianceList() {
        for (int i = 0; i < allianceItems.Count; ++i) {
            if (i < allianceData.Count) {
                UpdateOneAllianceItem(allianceItems[i], allianceData[i], allianceCurStart + i);
            } else {
                allianceItems[i].gameObject.SetActive(false);
            }
        }

        ShowNoDataHint(isAllianceDataNull);

        if (isAllianceDataNull) {
            ShowLoadingLog(false);
        } else {
            ShowLoadingLog(allianceData.Count <= 0);
        }

        ActiveCameraScroll(allianceData.Count, allianceCameraTr);
        UpdateAlliancePageEvents();
        UpdateAllianceSelfInfo();
    }

    /// <summary>
    /// The visit button passes the alliance id rather than a uid, so it asks for alliance details
    /// instead of visiting a castle.
    /// </summary>
    static void UpdateOneAllianceItem(Transform itemTr, AllianceRank allRank, int idx) {
        itemTr.GetComponent<BoxCollider>().enabled = allianceData.Count > SHOW_NUM_PRE_PAGE;
        itemTr.gameObject.SetActive(true);
        itemTr.Find("Label0").GetComponent<UILabel>().text = idx + string.Empty;        // 排名
        itemTr.Find("Label1").GetComponent<UILabel>().text = allRank.allianceName; // 联盟名字
        itemTr.Find("Label2").GetComponent<UILabel>().text = allRank.level + string.Empty;        // 联盟等级
        itemTr.Find("Label3").GetComponent<UILabel>().text = allRank.memCount + string.Empty;        // 成员人数
        itemTr.Find("Label4").GetComponent<UILabel>().text = UtilMath.FormatScience(allRank.totalKuake);    // 总跨国值
        string btnPath = UtilUnity.GetFullPath(itemTr.Find("VisitBtn"));
        UIEventManager.RegisterClickEvent(btnPath, OnVisitAllianceBtnClicked, allRank.allianceId);
    }

    /// <summary>
    /// Sends the detail query for the clicked alliance; OnViewAllianceReturn parses a detail reply
    /// and opens the detail view.
    /// </summary>
    static void OnVisitAllianceBtnClicked(object allianceId) {
        string allyId = (string)allianceId;
        UtilLog.LogNormal("OnVisitAllianceBtnClicked,allianceId is :\t " + allyId);
        TcpRpc.Call((int)ApiId.API_QUERY_ALLIANCE_DETAIL_INFO, new List<object> {
            allyId,
        });
    }

    /// <summary>
    /// An empty alliance id shows a fixed no-alliance text instead of the name, and rank 0 shows a
    /// fixed not-ranked text; the value is always green.
    /// </summary>
    static void UpdateAllianceSelfInfo() {
        if (!allianceSelfTr) {
            return;
        }

        allianceSelfTr.Find("Labels/Name").GetComponent<UILabel>().text = AllianceRank.myAllianceId == string.Empty ? "未加入联盟" : AllianceRank.myAllianceName;
        allianceSelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = AllianceRank.myRank == 0 ? FormatToGreen("未上榜") : FormatToGreen(AllianceRank.myRank.ToString());
        allianceSelfTr.Find("Labels/Kuake").GetComponent<UILabel>().text = FormatToGreen(UtilMath.FormatScience(AllianceRank.myAllianceKuake));
    }

    /// <summary>
    /// Same wiring as UpdateMilitaryPageEvents, using the alliance start and total.
    /// </summary>
    static void UpdateAlliancePageEvents() {
        UpdatePageBtnsState(CanFrontPageBtnShow(allianceCurStart, AllianceRank.allianceRankNum),
                            CanNextPageBtnShow(allianceCurStart, AllianceRank.allianceRankNum),
                            true, OnAlliancePageUp, OnAlliancePageDown);
    }

    /// <summary>
    /// Steps one page forward with the same order and guard as OnMilitaryPageDown.
    /// </summary>
    static void OnAlliancePageDown(object args) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (isLoading) {
            return;
        }

        allianceCurStart += RANK_DATA_OFFSET;
        GetAllianceData(allianceCurStart);
        ShowLoadingLog(true);
        UpdateAlliancePageEvents();
    }

    /// <summary>
    /// Steps one page back with the same order and guard as OnMilitaryPageUp.
    /// </summary>
    static void OnAlliancePageUp(object args) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (isLoading) {
            return;
        }

        allianceCurStart -= RANK_DATA_OFFSET;
        GetAllianceData(allianceCurStart);
        ShowLoadingLog(true);
        UpdateAlliancePageEvents();
    }
    #endregion
    #endregion

    #region Charge
    /// <summary>
    /// One charge row with the same layout as ConsumeRank: uid, nickname, level, amount, alliance
    /// id and name. The statics hold the player's entry and the total row count.
    /// </summary>
    class ChargeRank {
        public static string myAllianceId = null;
        public static string myAllianceName = null;
        public static int myChargeNum = 0;
        public static int myRank = 0;
        public static int chargeRankNum = 0;
        public string uid = null;
        public string nickName = null;
        public int level = 0;
        public int charge = 0;
        public string allianceId = null;
        public string allianceName = null;

        public ChargeRank(object data) {
            List<object> content = (List<object>)data;

            uid = UtilMath.GetJsonString(content[0]);
            nickName = UtilMath.GetJsonString(content[1]);
            level = UtilMath.GetJsonInt(content[2]);
            charge = UtilMath.GetJsonInt(content[3]);
            allianceId = UtilMath.GetJsonString(content[4]);
            allianceName = UtilMath.GetJsonString(content[5]);
        }
    }

    /// <summary>
    /// 1-based start of the current charge page; it works like militaryCurStart.
    /// </summary>
    static int chargeCurStart = 1;
    static int CHARGE_RANK_MAX_NUM = 100;
    public static void GetChargeData(int start) {
        List<object> jsonArr = new List<object> {
            start,
            RANK_DATA_OFFSET,
        };
        TcpRpc.Call((int)ApiId.API_ARMY_FEE_RANK, jsonArr);
    }

    static bool isChargeDataNull = false;
    static List<ChargeRank> chargeData = new List<ChargeRank>();
    /// <summary>
    /// Uses the same payload layout as InitAllianceData: my alliance id, my alliance name, my
    /// amount, my rank, the rows, a start, and the total. Redraw rules are the same as in
    /// InitConsumeData.
    /// </summary>
    public static void InitChargeData(object json) {
        bool isFirst = IsFirstTimeOpenCharge();

        if (chargeData.Count > 0) {
            chargeData.Clear();
        }

        List<object> retArr = (List<object>)json;
        List<object> newDataArr = (List<object>)retArr[0];

        if (newDataArr != null) {
            if (newDataArr.Count <= 0) {
                isChargeDataNull = true;
            } else {
                ChargeRank.myAllianceId = UtilMath.GetJsonString(newDataArr[0]);
                ChargeRank.myAllianceName = UtilMath.GetJsonString(newDataArr[1]);
                ChargeRank.myChargeNum = UtilMath.GetJsonInt(newDataArr[2]);
                ChargeRank.myRank = UtilMath.GetJsonInt(newDataArr[3]);
                ChargeRank.chargeRankNum = UtilMath.GetJsonInt(newDataArr[6]);
                List<object> rankArr = (List<object>)newDataArr[4];
                var start = UtilMath.GetJsonInt(newDataArr[5]);
                UtilLog.LogNormal("InitChargeData , Start from :\t" + start);
                foreach (var item in rankArr) {
                    chargeData.Add(new ChargeRank(item));
                }
            }
        }

        if (!IsChargeAppearing()) {
            return;
        }

        if (isFirst) {
            OpenRankList();
        } else if (IsChargeAppearing()) {
            UpdateChargeList();
        }
    }

    #region Mid List
    static Transform chargeListTr = null;
    static Transform chargeInfoTr = null;
    static Transform chargeParentTr = null;
    static Transform chargeCameraTr = null;
    static Transform chargeSelfTr = null;

    static List<Transform> chargeItems = new List<Transform>();

    /// <summary>
    /// Also returns paging to the first page and clears the empty-reply flag.
    /// </summary>
    static void ClearChargeList() {
        chargeListTr = null;
        chargeCameraTr = null;
        chargeParentTr = null;
        chargeSelfTr = null;
        chargeItems.Clear();

        chargeCurStart = 1;
        isChargeDataNull = false;
    }

    static bool IsChargeAppearing() {
        if (!rootTr) {
            return false;
        }

        return rootTr.gameObject.activeSelf && curPos == TabPos.CHARGE;
    }

    static bool IsFirstTimeOpenCharge() {
        return chargeItems.Count <= 0;
    }

    static void InitChargeList() {
        chargeListTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList");
        chargeParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollParent");
        chargeCameraTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollCamera");
        chargeSelfTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/SelfInfo");

        var viewPortScroll = chargeCameraTr.GetComponent<UIViewport>();
        viewPortScroll.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }

    static void InitChargeItems() {
        if (chargeItems.Count > 0) {
            return;
        }

        chargeItems = InitRankItems("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollParent", chargeCameraTr, "UI/Rank/ChargeRankItem", "ChargeItem", MAX_ITEM_NUM);

    }

    /// <summary>
    /// On activation, shows the last-week label, builds rows once and redraws; deactivation only
    /// hides the list.
    /// </summary>
    static void ActiveChargeList(bool active) {
        if (!chargeListTr) {
            InitChargeList();
        }

        chargeListTr.gameObject.SetActive(active);

        if (active) {
            ShowLastWeekHint(true);
            InitChargeItems();
            UpdateChargeList();
        }
    }

    /// <summary>
    /// Paged like the military list, with rank numbers from chargeCurStart plus the index.
    /// </summary>
    static void UpdateChargeList() {
        for (int i = 0; i < chargeItems.Count; ++i) {
            if (i < chargeData.Count) {
                UpdateOneChargeRank(chargeItems[i], chargeData[i], i + chargeCurStart);
            } else {
                chargeItems[i].gameObject.SetActive(false);
            }
        }

        ShowNoDataHint(isChargeDataNull);   

        if (isChargeDataNull) {
            ShowLoadingLog(false);
        } else {
            ShowLoadingLog(chargeData.Count <= 0);
        }

        ActiveCameraScroll(chargeData.Count, chargeCameraTr);
        UpdateChargePageEvents();
        UpdateChargeSelfInfo();
    }

    static void UpdateOneChargeRank(Transform itemTr, ChargeRank charRank, int idx) {
        itemTr.GetComponent<BoxCollider>().enabled = chargeData.Count > SHOW_NUM_PRE_PAGE;
        itemTr.gameObject.SetActive(true);
        itemTr.Find("Label0").GetComponent<UILabel>().text = idx + string.Empty;        // 排名
        itemTr.Find("Label1").GetComponent<UILabel>().text = charRank.nickName;          // 昵称
        itemTr.Find("Label2").GetComponent<UILabel>().text = charRank.level.ToString();        // 等级
        itemTr.Find("Label3").GetComponent<UILabel>().text = UtilMath.FormatScience(charRank.charge);
        itemTr.Find("Label4").GetComponent<UILabel>().text = charRank.allianceName;           // 联盟名字
        string btnPath = UtilUnity.GetFullPath(itemTr.Find("VisitBtn"));
        UIEventManager.RegisterClickEvent(btnPath, OnVisitCastleBtnClicked, charRank.uid);
    }

    /// <summary>
    /// Both branches show the amount in green; they differ only in the rank text, which is the
    /// fixed not-ranked text when the rank is 0.
    /// </summary>
    static void UpdateChargeSelfInfo() {
        if (!chargeSelfTr) {
            return;
        }

        if (ChargeRank.myRank == 0)
        {
            chargeSelfTr.Find("Labels/ArmyFee").GetComponent<UILabel>().text = FormatToGreen(ChargeRank.myChargeNum.ToString());
            chargeSelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = FormatToGreen("未上榜");
        }
        else
        {
            chargeSelfTr.Find("Labels/ArmyFee").GetComponent<UILabel>().text = FormatToGreen(ChargeRank.myChargeNum.ToString());
            chargeSelfTr.Find("Labels/Rank").GetComponent<UILabel>().text = FormatToGreen(ChargeRank.myRank.ToString());
        }
    }

    /// <summary>
    /// Same wiring as UpdateMilitaryPageEvents, using the charge start and total.
    /// </summary>
    static void UpdateChargePageEvents() {
        UpdatePageBtnsState(CanFrontPageBtnShow(chargeCurStart, ChargeRank.chargeRankNum),
                            CanNextPageBtnShow(chargeCurStart, ChargeRank.chargeRankNum),
                            true, OnChargePageUp, OnChargePageDown);
    }

    /// <summary>
    /// Steps one page forward with the same order and guard as OnMilitaryPageDown.
    /// </summary>
    static void OnChargePageDown(object args) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (isLoading) {
            return;
        }

        chargeCurStart += RANK_DATA_OFFSET;
        GetChargeData(chargeCurStart);
        ShowLoadingLog(true);
        UpdateChargePageEvents();
    }

    /// <summary>
    /// Steps one page back with the same order and guard as OnMilitaryPageUp.
    /// </summary>
    static void OnChargePageUp(object args) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (isLoading) {
            return;
        }

        chargeCurStart -= RANK_DATA_OFFSET;
        GetChargeData(chargeCurStart);
        ShowLoadingLog(true);
        UpdateChargePageEvents();
    }
    #endregion
    #endregion

    #region Famouse
    /// <summary>
    /// FamouseMan supplies this tab's content. On activation, the fight-god view opens by default,
    /// the no-data and last-week hints are hidden, and the page buttons are hidden without
    /// re-registering handlers. ActiveSelf runs in both directions, so leaving the tab hides the
    /// famous content too.
    /// </summary>
    static void ActiveFamouseList(bool active) {
        if (active) {
            FamouseMan.OpenFightGod(null);
            ShowNoDataHint(false);
            ShowLastWeekHint(false);
            UpdatePageBtnsState(false, false, false, null, null);
        }
        FamouseMan.ActiveSelf(active);
    }

    #endregion

    #endregion

    #region EventHandler

    /// <summary>
    /// Ignored if the tab is already current or a request is pending. On a first visit, page 1 is
    /// requested and the loading hint shown, while the previous list stays active until
    /// InitConsumeData switches lists; the hint is placed over that previous list's camera. Later
    /// visits redraw from cached data without a new request.
    /// </summary>
    public static void OnConsumeBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (curPos == TabPos.CONSUME || isLoading) {
            return;
        }

        curPos = TabPos.CONSUME;

        UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/ConsumeBtn");

        if (IsFirstTimeOpenConsume()) {
            GetConsumeData(1);
            ShowLoadingLog(true);
        } else {
            OpenRankList();
        }
    }

    /// <summary>
    /// Same flow as OnConsumeBtnClicked, for the military tab.
    /// </summary>
    public static void OnMilitaryBtnClicked(UIEventSender evtSender) {
        UtilLog.LogNormal("OnMilitaryBtnClicked");
        AudioManager.PlaySecondLevelBtnAudio();

        if (curPos == TabPos.MILITARY || isLoading) {
            return;
        }

        curPos = TabPos.MILITARY;

        UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/MilitaryBtn");

        if (IsFirstTimeOpenMilitary()) {
            GetMilitaryData(1);
            ShowLoadingLog(true);
        } else {
            OpenRankList();
        }
    }

    /// <summary>
    /// Same flow as OnConsumeBtnClicked, for the alliance tab.
    /// </summary>
    public static void OnAllianceBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (curPos == TabPos.ALLIANCE || isLoading) {
            return;
        }

        curPos = TabPos.ALLIANCE;

        UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/AllianceBtn");

        if (IsFirstTimeOpenAlliance()) {
            GetAllianceData(1);
            ShowLoadingLog(true);
        } else {
            OpenRankList();
        }
    }

    /// <summary>
    /// Same flow as OnConsumeBtnClicked, for the charge tab.
    /// </summary>
    public static void OnChargeBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();

        if (curPos == TabPos.CHARGE || isLoading) {
            return;
        }

        curPos = TabPos.CHARGE;

        UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/ChargeBtn");

        if (IsFirstTimeOpenCharge()) {
            GetChargeData(1);
            ShowLoadingLog(true);
        } else {
            OpenRankList();
        }
    }

    public static void OnCloseBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }

	
    /// <summary>
    /// Unlike the server tabs, this switches lists at once, because FamouseMan supplies the content
    /// and no reply is awaited here.
    /// </summary>
    public static void OnFamouseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		if (curPos == TabPos.FAMOUSE || isLoading)
		{
            return;
		}
		curPos = TabPos.FAMOUSE;
		UpdateTabBtnBg("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/FamouseBtn");
		OpenRankList();
	}
    #endregion



    #region Alliance Info
    /// <summary>
    /// Builds an AllianceDetail from a detail reply and shows it over the alliance list. If element
    /// 1 is a long, the reply is ignored. Otherwise element 1 is a dictionary with the alliance
    /// fields and a members array. This needs allianceInfo, so the alliance list must have been
    /// built first.
    /// </summary>
    public static void OnViewAllianceReturn(object json) {
        AllianceDetail alliance = new AllianceDetail();
        List<object> data = (List<object>)json;
        if (data[1] is long) {
            return;
        }
        Dictionary<string, object> dict = (Dictionary<string, object>)data[1];
        alliance.Id = Convert.ToInt32(dict["id"]);
        alliance.MaxMember = Convert.ToInt32(dict["max_amount"]);
        alliance.JungongLimit = Convert.ToInt32(dict["need_jungong"]);
        alliance.Announcement = dict["title"].ToString();
        Dictionary<string, object> quarks = (Dictionary<string, object>)dict["quarks"];
        alliance.BattleExp = Convert.ToInt32(quarks["battle"]);
        alliance.DonateExp = Convert.ToInt32(quarks["donate"]);
        // The total is the sum of its two parts; for example, battle 300 plus donate 200 gives
        // 500.
        alliance.Exp = alliance.BattleExp + alliance.DonateExp;
        alliance.NextExp = Convert.ToInt32(dict["next_level_quarks"]);
        // Limitation is 1 when approval is needed, else 0, and becomes 2 when accept_join is
        // false. So accept true with approve true gives 1, accept true with approve false gives 0,
        // and accept false gives 2 either way.
        alliance.Limitation = Convert.ToBoolean(dict["need_approve"]) ? 1 : 0;
        alliance.Limitation = Convert.ToBoolean(dict["accept_join"]) ? alliance.Limitation : 2;
        alliance.Level = Convert.ToInt32(dict["level"]);
        alliance.Name = dict["name"].ToString();

        List<object> members = (List<object>)dict["members"];
        foreach (var member in members) {
            // Each member is a positional array: id, name, title byte cast to AllianceTitle,
            // level, rank and value.
            List<object> memberArray = (List<object>)member;
            AllianceMember am = new AllianceMember {
                Id = Convert.ToInt32(memberArray[0]),
                Name = memberArray[1].ToString(),
                Title = (AllianceConsts.AllianceTitle)Convert.ToByte(memberArray[2]),
                Level = Convert.ToInt32(memberArray[3]),
                Rank = Convert.ToInt32(memberArray[4]),
                Exp = Convert.ToInt32(memberArray[5])
            };
            alliance.Members.Add(am);
        }
        allianceInfo.UpdateView(alliance);
        allianceinfoTr.gameObject.SetActive(true);
        // The list's scroll camera is hidden while the details show and is handed to the view
        // through rankScrollCamTr. The frame click is bound to the view's OnRankingBtnClick.
        allianceCameraTr.gameObject.SetActive(false);
        allianceInfo.rankScrollCamTr = allianceCameraTr;
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/Alliance Info/Bg/Frame",allianceInfo.OnRankingBtnClick);
        
        // The shared page buttons are hidden while the details show; the handlers stay registered.
        ShowPageBtns(false);
    }


    /// <summary>
    /// Component attached to the detail view by InitAllianceList; OnViewAllianceReturn needs it to
    /// exist.
    /// </summary>
    static AllianceInfo allianceInfo = null;
    #endregion
}
