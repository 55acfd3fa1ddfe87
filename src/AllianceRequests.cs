/*
 * Shows pending join requests as rows with approve and reject buttons. AllianceRequests builds the
 * rows lazily, once both data and activation are present, using the same isDataReady and
 * isViewInited flags as the member list. It resizes its row pool to match the request count. Each
 * AllianceRequestItem sends its decision by TcpRpc and removes the request from AllianceDataStore.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceRequestItem : MonoBehaviour
{
	public AllianceRequest Request;

	UILabel nameLabel;

	UILabel levelLabel;

	UILabel jungongLabel;

	Transform approveBtnTr;

	Transform rejectBtnTr;

	/// <summary>
	/// Must run before ApplyData, which writes to the labels cached here.
	/// </summary>
	public void InitComponents ()
	{
		nameLabel = transform.Find ("Name").GetComponent<UILabel> ();
		levelLabel = transform.Find ("Level").GetComponent<UILabel> ();
		jungongLabel = transform.Find ("Jungong").GetComponent<UILabel> ();
		approveBtnTr = transform.Find ("ApproveBtn");
		rejectBtnTr = transform.Find ("RejectBtn");

		UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (approveBtnTr), ApproveRequest);
		UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (rejectBtnTr), RejectRequest);
	}

	/// <summary>
	/// Sends RPC 2018 with the request id, then drops the request locally without waiting for the
	/// server.
	/// </summary>
	void RejectRequest (object args)
	{
		var rpcId = 2018;
		var pars = new List<object> ();
		pars.Add (Request.Id);
		TcpRpc.Call (rpcId, pars);
		AllianceDataStore.DeleteRequest (Request.Id);
	}

	/// <summary>
	/// Works like RejectRequest but sends RPC 2017.
	/// </summary>
	void ApproveRequest (object args)
	{
		var rpcId = 2017;
		var pars = new List<object> ();
		pars.Add (Request.Id);
		TcpRpc.Call (rpcId, pars);
		AllianceDataStore.DeleteRequest (Request.Id);
	}

	public void ApplyData (AllianceRequest am)
	{
		Request = am;
		nameLabel.text = Request.Name;
		levelLabel.text = Request.Level.ToString ();
		jungongLabel.text = Request.Jungong.ToString ();
	}
}

public class AllianceRequests : MonoBehaviour
{
	private List<AllianceRequest> requestsDataSource = new List<AllianceRequest> ();

	private List<AllianceRequestItem> requestsUiItems = new List<AllianceRequestItem> ();

	private UIDraggableCamera draggableCam;

	private Transform loading;

	private bool isLoading = true;
    private bool isDataReady;
    private bool isViewInited;
   

	private void Awake ()
	{
		draggableCam = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List/DraggableCam").GetComponent<UIDraggableCamera> ();
		loading = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List/Loading");
		draggableCam.GetComponent<UIViewport> ().sourceCamera = UIManager.GetUITransform ("/UIRoot/Camera").GetComponent<Camera> ();
	}

    /// <summary>
    /// Builds the rows once; later activations keep the existing rows.
    /// </summary>
    private void OnEnable()
    {
        if (isViewInited)
            return;
        isLoading = true;
        loading.gameObject.SetActive(true);
        if (!isDataReady)
        {
            return;
        }
        SpwanAllianceRequestItems();
        isLoading = false;
		loading.gameObject.SetActive (false);
    }

	private void ApplyData ()
	{
		// Rows bind by index, so there must be at least as many rows as requests.
		for (var i = 0; i < requestsDataSource.Count; i++) {
			var member = requestsDataSource [i];
			var item = requestsUiItems [i];
			item.ApplyData (member);
		}
	}

	private void SpwanAllianceRequestItems ()
	{
		// Trims or grows the pool to the request count: 4 rows and 2 requests destroy 2; 1 row and
		// 3 requests add 2.
		while (requestsUiItems.Count > requestsDataSource.Count) {
			Destroy (requestsUiItems [requestsUiItems.Count - 1].gameObject);
			requestsUiItems.RemoveAt (requestsUiItems.Count - 1);
		}
		for (var i = requestsUiItems.Count; i < requestsDataSource.Count; i++) {
			AddRequestItem ();
		}
		ApplyData ();
		EnableDrag ();
        isViewInited = true;
	}

	public void AddRequestItem ()
	{
		var memberItem = UIManager.InstantiateToParent ("UI/Alliance/AllianceRequestItem", "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List", string.Format ("Alliance Request Item {0}", requestsUiItems.Count));
		memberItem.GetComponent<UIDragCamera> ().draggableCamera = draggableCam;
		// New row i sits at y = -65 * i, directly below the previous one.
		memberItem.localPosition = new Vector3 (0, -65 * requestsUiItems.Count);
		var aItem = memberItem.gameObject.AddComponent<AllianceRequestItem> ();
		aItem.InitComponents ();
		requestsUiItems.Add (aItem);
	}

	private void EnableDrag ()
	{
		foreach (var item in requestsUiItems) {
			// Dragging is enabled only when there are more than five requests.
			item.GetComponent<UIDragCamera> ().draggableCamera = requestsDataSource.Count > 5 ? draggableCam : null;
		}
	}

	/// <summary>
	/// Unlike the member list, this has no isViewInited guard; a second call while active resizes the
	/// existing rows to the new list.
	/// </summary>
	public void InitView (List<AllianceRequest> requests)
    {
        requestsDataSource = requests;
        isDataReady = true;
        // If the panel is inactive, OnEnable builds the rows when it is shown.
        if (!gameObject.activeInHierarchy)
            return;
		SpwanAllianceRequestItems ();
		isLoading = false;
		loading.gameObject.SetActive (false);
	}

	public void DeleteRequest (int id)
	{
        if (!isViewInited)
            return;
		// Always removes the last row, then rebinds the rest from requestsDataSource, which must
		// already lack the deleted request.
		var item = requestsUiItems [requestsUiItems.Count - 1];
		Destroy (item.gameObject);
		requestsUiItems.RemoveAt (requestsUiItems.Count - 1);
		ApplyData ();
		EnableDrag ();
	}

	public void AddRequest (AllianceRequest request)
	{
        // requestsDataSource must already include the new request, so the extra row gets data when
        // rebound.
        if (!isViewInited)
            return;
		AddRequestItem ();
		ApplyData ();
		EnableDrag ();
	}
}
