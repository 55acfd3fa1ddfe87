/*
 * Drives the alliance list screen. It caches the panel's widgets by absolute path, builds a fixed
 * pool of 20 row objects once, and refills them from the latest server list. The data reply and
 * the panel becoming active can come in either order, so isDataReady and isViewInited let
 * whichever comes second spawn the rows. isLoading makes refresh and search clicks return early
 * while a request is pending. Clicking a row hides the list and shows the info panel for that
 * row's alliance.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

public class AllianceList : MonoBehaviour {
  private UIDraggableCamera draggableCam;
  /// <summary>
  /// EnableDrag puts the scroll camera back at this starting position on every refill.
  /// </summary>
  private Vector3 draggableCamOriginTr;

  private List<Transform> items = new List<Transform>();

  private Transform loading;
  /// <summary>
  /// Starts true, so refresh and search clicks are ignored until the first list has been shown.
  /// </summary>
  private bool isLoading = true;

  private UIInput searchInput;
  private AllianceInfo allianceInfo;

  private Transform createBtn;
  private Transform refreshBtn;

  private List<AllianceBrief> allianceSources = new List<AllianceBrief>();

  private Transform listContainer;

  void Awake() {
    draggableCam = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/List/DraggableCam").GetComponent<UIDraggableCamera>();
    draggableCamOriginTr = draggableCam.transform.localPosition;
    loading = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/List/Loading");
    createBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/CreationBtn");
    refreshBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/RefreshBtn");
    listContainer = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/List");
    UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/CreationBtn", ActivateCreation);
    searchInput = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/Search/Search Name").GetComponent<UIInput>();
    UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/Search/Search Name/SearchBtn", OnSearchBtnClick);
    UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/RefreshBtn", OnRefreshBtnClick);

    draggableCam.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();

    // The info component goes onto the shared info panel object from AllianceMainPanel, not onto
    // this object.
    allianceInfo = AllianceMainPanel.allianceListInfoTr.gameObject.AddComponent<AllianceInfo>();
  }

  void ActivateCreation(object args) {
    AllianceMainPanel.allianceListTr.gameObject.SetActive(false);
    AllianceMainPanel.allianceListInfoTr.gameObject.SetActive(false);
    AllianceMainPanel.allianceCreationTr.gameObject.SetActive(true);
  }

  void OnRefreshBtnClick(object args) {
    if (isLoading) {
      return;
    }

    AllianceDataStore.GetRandomNAlliance();

    isLoading = true;
    loading.gameObject.SetActive(true);
  }

  /// <summary>
  /// Set when the first list arrives before the row pool exists. isViewInited is set once the pool
  /// has been spawned, and after that new data only triggers RefreshView.
  /// </summary>
  private bool isDataReady = false;
  private bool isViewInited = false;

  /// <summary>
  /// On the first activation this shows the loading indicator and spawns rows only if data has
  /// already arrived. Otherwise OnGetRandomAllianceReturn spawns them later. Once the pool exists,
  /// this returns at once.
  /// </summary>
  void OnEnable() {
    if (isViewInited) {
      return;
    }

    isLoading = true;
    loading.gameObject.SetActive(true);

    if (!isDataReady) {
      return;
    }

    SpwanAllianceItems();

    isLoading = false;
    loading.gameObject.SetActive(false);

    ApplyPermission();
  }

  private void SpwanAllianceItems() {
    // Rows are stacked 65 units apart going down, so row 0 sits at y 0 and row 3 at y -195. The
    // pool has 20 rows, so at most 20 alliances are shown.
    for (int i = 0; i < 20; i++) {
      Transform item = UIManager.InstantiateToParent("UI/Alliance/AllianceItem", "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/List", string.Format("Alliance Item {0}", i + 1));
      item.GetComponent<UIDragCamera>().draggableCamera = draggableCam;
      item.localPosition = new Vector3(0, -65 * i, 0);
      item.gameObject.AddComponent<AllianceItem>();

      // Each row is registered with its own Transform as the click argument, which is how
      // OnItemClick finds the row's AllianceItem.
      UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(item), OnItemClick, item);
      item.gameObject.SetActive(false);
      items.Add(item);
    }

    // RefreshView fills the rows, clears the loading state and applies permissions. isViewInited
    // is set only after it returns.
    RefreshView();

    isViewInited = true;
  }

  void OnItemClick(object args) {
    AllianceMainPanel.allianceListTr.gameObject.SetActive(false);
    AllianceMainPanel.allianceCreationTr.gameObject.SetActive(false);
    AllianceMainPanel.allianceListInfoTr.gameObject.SetActive(true);
    allianceInfo.ApplyTransforms(transform, null, null);

    Transform target = (Transform)args;
    // args is the row Transform registered in SpwanAllianceItems.
    allianceInfo.UpdateView(target.GetComponent<AllianceItem>().Alliance);
  }

  void OnSearchBtnClick(object args) {
    if (isLoading) {
      return;
    }

    // Command 2020 carries the raw search text. The loading flag stays set until RefreshView or
    // the spawn path clears it.
    int cmd = 2020;
    List<object> _params = new List<object>();
    _params.Add(searchInput.value);

    TcpRpc.Call(cmd, _params);

    isLoading = true;
    loading.gameObject.SetActive(true);
  }

  /// <summary>
  /// Replaces the source list with the reply. Once rows exist, it only refreshes them. Otherwise it
  /// records that data is ready and spawns rows now only if the panel is active, leaving an
  /// inactive panel to OnEnable.
  /// </summary>
  public void OnGetRandomAllianceReturn(List<AllianceBrief> alliances) {
    allianceSources = alliances;

    if (isViewInited) {
      RefreshView();
      return;
    }

    isDataReady = true;

    if (!gameObject.activeInHierarchy) {
      return;
    }

    SpwanAllianceItems();

    isLoading = false;
    loading.gameObject.SetActive(false);
  }

  private void RefreshView() {
    // Sorts in place by ascending Rank. For example, ranks 3, 1, 2 fill the rows in the order 1,
    // 2, 3.
    allianceSources.Sort((a1, a2) => a1.Rank.CompareTo(a2.Rank));

    foreach (Transform item in items) {
      item.gameObject.SetActive(false);
    }

    // Fills the smaller of the source count and the pool size. 25 alliances fill all 20 rows,
    // while 7 fill rows 0 to 6 and leave the others hidden.
    int length = allianceSources.Count < items.Count ? allianceSources.Count : items.Count;
    for (int i = 0; i < length; i++) {
      Transform item = items[i];
      item.gameObject.SetActive(true);
      item.GetComponent<AllianceItem>().ApplyData(allianceSources[i]);
    }

    EnableDrag();

    isLoading = false;
    loading.gameObject.SetActive(false);

    ApplyPermission();
  }

  private void EnableDrag() {
    // Removing any SpringPosition stops a running spring from pulling the camera away from the
    // reset position set next.
    SpringPosition spring = draggableCam.GetComponent<SpringPosition>();
    if (spring != null) {
      Destroy(spring);
    }

    draggableCam.transform.localPosition = draggableCamOriginTr;

    foreach (Transform item in items) {
      // Rows drive the scroll camera only when more than 4 alliances exist. With 4 or fewer, the
      // rows are not connected to any camera and the list does not scroll.
      item.GetComponent<UIDragCamera>().draggableCamera = allianceSources.Count > 4 ? draggableCam : null;
    }
  }

  /// <summary>
  /// A user who is in a league (LeagueId other than -1) loses the refresh button, the create button
  /// and each row's apply button. The checks skip buttons that were not found.
  /// </summary>
  public void ApplyPermission() {
    if (refreshBtn) {
      refreshBtn.gameObject.SetActive(UserData.Instance.LeagueId == -1);
    }

    if (createBtn) {
      createBtn.gameObject.SetActive(UserData.Instance.LeagueId == -1);
    }

    foreach (Transform item in items) {
      item.GetComponent<AllianceItem>().ApplyPermission();
    }
  }
}
