/*
 * Builds and lays out the alliance member rows, one AllianceMemberItem per member, under a
 * draggable camera. Member data (InitView) and panel activation (OnEnable) can arrive in either
 * order. The isDataReady and isViewInited flags make the rows spawn once, on whichever of the two
 * comes second. Rows are matched to members by index after sorting, and the selected row pushes
 * the rows below it down one slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceMembers : MonoBehaviour
{
	private List<AllianceMember> memberDataSource = new List<AllianceMember> ();

	private List<AllianceMemberItem> memberUiItems = new List<AllianceMemberItem> ();

	private UIDraggableCamera draggableCam;

	private Transform loading;

	private bool isLoading = true;
    private bool isDataReady;
    private bool isViewInited;

	public AllianceMemberItem SelectedItem;

	private void Awake ()
	{
		draggableCam = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List/DraggableCam").GetComponent<UIDraggableCamera> ();
		loading = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List/Loading");
		draggableCam.GetComponent<UIViewport> ().sourceCamera = UIManager.GetUITransform ("/UIRoot/Camera").GetComponent<Camera> ();
	}

    /// <summary>
    /// Resets the scroll position and clears any selection every time the panel is shown.
    /// </summary>
    private void OnEnable()
    {
        if(draggableCam != null)
            draggableCam.transform.localPosition = new Vector3(4.793213f, -160f, 0);
        if (SelectedItem != null)
        {
            SetSelectedItem(null);
        }
        if (isViewInited)
            return;
        isLoading = true;
        loading.gameObject.SetActive(true);
        if (!isDataReady)
        {
            return;
        }
        SpwanAllianceMemberItems();
        isLoading = false;
		loading.gameObject.SetActive (false);
    }
    

    private void SpwanAllianceMemberItems()
    {
        for (var i = 0; i < memberDataSource.Count; i++)
        {
            AddMemberItem();
        }
        ApplyData();
		EnableDrag ();
        isViewInited = true;
    }

	private void EnableDrag ()
	{
		foreach (var item in memberUiItems) {
			// Dragging is enabled only when there are more than five members.
			item.GetComponent<UIDragCamera> ().draggableCamera = memberDataSource.Count > 5 ? draggableCam : null;
		}
	}

	private void ApplyData ()
	{
        // Members with the same online state (OfflineTime zero versus positive) sort by Title
        // descending, then Rank ascending; otherwise the smaller OfflineTime comes first, so
        // online members lead. Example: an online Title 2 member precedes an online Title 1
        // member, and both precede any offline member.
        memberDataSource.Sort(new System.Comparison<AllianceMember>((AllianceMember m1, AllianceMember m2) =>
        {
            return m1.OfflineTime > 0 && m2.OfflineTime > 0 || m1.OfflineTime == 0 && m2.OfflineTime == 0 ? (m1.Title == m2.Title ? m1.Rank.CompareTo(m2.Rank) : m2.Title.CompareTo(m1.Title)) : m1.OfflineTime.CompareTo(m2.OfflineTime);
        }));

		for (var i = 0; i < memberDataSource.Count; i++) {
			var member = memberDataSource [i];
			// Assumes there are at least as many rows as members.
			var item = memberUiItems [i];
			item.ApplyData (member);
		}

		RefreshItemsPosition ();
	}

	public void RefreshItemsPosition ()
	{
		// Rows after the selected one move down an extra 65 units. Example: a selection at index 1
		// puts rows at 0, -65, -195. No selection, or selecting the player's own row, leaves no
		// gap.
		var selectedItemIndex = memberUiItems.IndexOf (SelectedItem);
        if (SelectedItem == null || SelectedItem.Member.Id.ToString() == ClientStore.GetUserId())
            selectedItemIndex = memberUiItems.Count;
		for (var i = 0; i < memberUiItems.Count; i ++) {
			var posY = i > selectedItemIndex ? -65 * i - 65 : -65 * i;
			memberUiItems [i].transform.localPosition = new Vector3 (0, posY);
		}
	}

	public void AddMemberItem ()
	{
		var memberItem = UIManager.InstantiateToParent ("UI/Alliance/AllianceMemberItem", "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List", string.Format ("Alliance Member Item {0}", memberUiItems.Count));
		memberItem.GetComponent<UIDragCamera> ().draggableCamera = draggableCam;
		memberItem.localPosition = new Vector3 (0, -65 * memberUiItems.Count);
		var aItem = memberItem.gameObject.AddComponent<AllianceMemberItem> ();
		aItem.InitComponents (this);
		memberUiItems.Add (aItem);
	}

	public void InitView (List<AllianceMember> members)
	{
        // Only the first call takes effect until Clear. If the panel is inactive, OnEnable builds
        // the rows later.
        if (isViewInited)
            return;
		memberDataSource = members;
        isDataReady = true;
        if (!gameObject.activeInHierarchy)
            return;
		SpwanAllianceMemberItems ();
		isLoading = false;
		loading.gameObject.SetActive (false);
	}

	public void AddMember (AllianceMember member)
	{
        // Adds one row and rebinds every row from memberDataSource, which must already hold the
        // new member.
        if (!isViewInited)
            return;
		AddMemberItem ();
		ApplyData ();
		EnableDrag ();
	}

	public void DeleteMember (int id)
	{
        if (!isViewInited)
            return;
		// Always removes the last row, then rebinds the rest from memberDataSource, which must
		// already lack the deleted member.
		var item = memberUiItems [memberUiItems.Count - 1];
		Destroy (item.gameObject);
		memberUiItems.RemoveAt (memberUiItems.Count - 1);
		ApplyData ();
		EnableDrag ();
	}

	public void RefreshMembers ()
	{
		ApplyData ();
		EnableDrag ();
	}

	public void SetSelectedItem (AllianceMemberItem item)
	{
		if (SelectedItem != null) {
			SelectedItem.Deselect ();
		}
		SelectedItem = item;
		if (SelectedItem != null) {
			// Raises the selected row's panel depth to 2.
			SelectedItem.GetComponent<UIPanel> ().depth = 2;
		}
		RefreshItemsPosition ();
	}

	public void Clear ()
	{
		// The Unity null check skips rows that are already destroyed.
		foreach (var item in memberUiItems) {
			if (item)
				Destroy (item.gameObject);
		}
		// Resetting the flags makes the next InitView rebuild from scratch.
		isLoading = true;
        isDataReady = false;
        isViewInited = false;
        memberDataSource = new List<AllianceMember>();
        memberUiItems = new List<AllianceMemberItem>();
	}
}
