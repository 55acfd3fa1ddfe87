/*
 * Drives one row of an alliance member list: it shows a member's stats and offline status, and
 * offers visit, kick and title-assignment actions based on the viewer's title. The owning
 * AllianceMembers must call InitComponents first, because it caches the child labels and buttons
 * and registers the click handlers. ApplyData then fills the row and hides every button. Clicking
 * the row makes it the selected item and calls RefreshPermission to show the allowed buttons.
 * Kick, fire and assignment each open a confirm dialog, and a confirmed action sends a TcpRpc call
 * built from Member.Id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllianceMemberItem : MonoBehaviour
{
	public AllianceMember Member;

	// References
	private AllianceMembers members;

	private UILabel nameLabel;
	private UILabel levelLabel;
	private UILabel titleLabel;
	private UILabel expLabel;
	private UILabel rankLabel;
	private UILabel offlineLabel;

	private Transform assignmentBtnTr;
	private Transform fireBtnTr;
	private Transform kickBtnTr;
	private Transform visitBtnTr;

	/// <summary>
	/// Set in ApplyData from OfflineTime and used to pick the colour format for every label.
	/// </summary>
	private bool isOffline = false;

	// Consts
	private string offlineString = "[666666]{0}[-]";
	private string onlineString  = "[00FF00]{0}[-]";
	
	/// <summary>
	/// Must run before ApplyData, because every label and button field stays null until then. Each
	/// Find looks up a direct child by exact name.
	/// </summary>
	public void InitComponents(AllianceMembers mems)
	{
		members = mems;

		nameLabel     = transform.Find("Name").GetComponent<UILabel>();
		levelLabel    = transform.Find("Level").GetComponent<UILabel>();
		titleLabel    = transform.Find("Title").GetComponent<UILabel>();
		expLabel      = transform.Find("Exp").GetComponent<UILabel>();
		rankLabel     = transform.Find("Rank").GetComponent<UILabel>();
		offlineLabel  = transform.Find("Offline").GetComponent<UILabel>();

		assignmentBtnTr = transform.Find("AssignmentBtn");
		fireBtnTr       = transform.Find("FireBtn");
		kickBtnTr       = transform.Find("KickBtn");
		visitBtnTr      = transform.Find("VisitBtn");

		// The assignment button gets no click handler here. Its popup list is wired up in
		// AssignmentBtnCallback instead.
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(kickBtnTr),  OnKickMember, null, -1);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(fireBtnTr),  OnFireMember, null, -1);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(visitBtnTr), OnVisitMember, null, -1);
	}

	void OnVisitMember(object args)
	{
		VisitCtrl.ServerVisitHome(Member.Id.ToString());
	}

	void OnFireMember(object args)
	{
		AlertDialog.ShowDialog(OnFireMemberConfirm, null, "提示", "确定卸任该成员吗？", new string[] {"确定", "取消"}, AlertDialog.Style.Pay);
	}

	void OnFireMemberConfirm(bool isSure, object args)
	{
		if(!isSure) return;

		// The fire action and OnAssignmentConfirm use the same rpc id. Both send the member id
		// plus a title code, and firing always sends the plain Member title.
		int rpcId = 2016;
		List<object> param = new List<object>();
		param.Add(Member.Id);
		param.Add(Convert.ToInt32(AllianceConsts.AllianceTitle.Member));

		TcpRpc.Call(rpcId, param);
	}

	void OnKickMember(object args)
	{
		AlertDialog.ShowDialog(OnKickMemberConfirm, null, "提示", "确定踢出该成员吗？", new string[] {"确定", "取消"}, AlertDialog.Style.Pay);
	}

	void OnKickMemberConfirm(bool isSure, object args)
	{
		if(!isSure) return;

		int rpcId = 2015;
		List<object> param = new List<object>();
		param.Add(Convert.ToInt32(Member.Id));

		TcpRpc.Call(rpcId, param);
	}

	IEnumerator AssignmentBtnCallback()
	{
		// Waits until the end of the frame before wiring the popup list.
		yield return new WaitForEndOfFrame();

		UIPopupList popList = assignmentBtnTr.GetComponent<UIPopupList>();

		List<EventDelegate> list = new List<EventDelegate>();
		list.Add(new EventDelegate(OnAssignment));
		// Replaces the whole onChange list, so refreshing the same row repeatedly does not stack
		// OnAssignment handlers.
		popList.onChange = list;
	}

	public void ApplyData(AllianceMember am)
	{
		Member = am;
		// Any OfflineTime of zero or less counts as online for colouring.
		isOffline = am.OfflineTime > 0;

		string tempString = isOffline ? offlineString : onlineString;

		nameLabel.text     = string.Format(tempString, Member.Name);
		levelLabel.text    = string.Format(tempString, Member.Level);
		// Throws if Member.Title has no entry in AllianceTitleMap.
		titleLabel.text    = string.Format(tempString, AllianceConsts.AllianceTitleMap[Member.Title]);
		expLabel.text      = string.Format(tempString, Member.Exp);
		rankLabel.text     = string.Format(tempString, Member.Rank);
		offlineLabel.text = string.Format(tempString, CalculateOfflineStatue());

		// Default
		assignmentBtnTr.gameObject.SetActive(false);
		fireBtnTr.gameObject.SetActive(false);
		kickBtnTr.gameObject.SetActive(false);
		visitBtnTr.gameObject.SetActive(false);
		// Get Permission
		if(members && members.SelectedItem == this)
		{
			RefreshPermission();
		}
	}

	string CalculateOfflineStatue()
	{
		// Tests the ranges in increasing order, and the integer division drops the remainder. For
		// example, 7300 lands in the 3600 to 86400 range, so 7300 / 3600 = 2 is shown in the hours
		// text.
		if (Member.OfflineTime == 0)
			return "在线";
		else if (Member.OfflineTime < 1800)
			return "离线不足半小时";
		else if (Member.OfflineTime >= 1800 && Member.OfflineTime < 3600)
			return "离线不足一小时";
		else if (Member.OfflineTime >= 3600 && Member.OfflineTime < 86400)
			return string.Format("离线超过{0}小时", Member.OfflineTime / 3600);
		else if (Member.OfflineTime >= 86400 && Member.OfflineTime < 604800)
			return string.Format("离线超过{0}天", Member.OfflineTime / 86400);
		else if (Member.OfflineTime >= 604800 && Member.OfflineTime < 2592000)
			return string.Format("离线超过{0}周", Member.OfflineTime / 604800);
		else if (Member.OfflineTime >= 2592000 && Member.OfflineTime < 31104000)
			return string.Format("离线超过{0}月", Member.OfflineTime / 2592000);
		else if (Member.OfflineTime >= 31104000)
			return string.Format("离线超过{0}年", Member.OfflineTime / 31104000);
		else
			return string.Empty;
	}

	void OnAssignment()
	{
		AllianceConsts.AllianceTitle title;
		// Uses StartsWith because the officer entries carry a " n/2" count suffix. The president
		// check cannot match the vice-president entry, because that entry starts with different
		// characters. Any unmatched entry falls back to Member.
		if     (UIPopupList.current.value.StartsWith(  "会长")) title = AllianceConsts.AllianceTitle.President;
		else if(UIPopupList.current.value.StartsWith("副会长")) title = AllianceConsts.AllianceTitle.VicePresident;
		else if(UIPopupList.current.value.StartsWith("参谋官")) title = AllianceConsts.AllianceTitle.Advisor;
		else                                               title = AllianceConsts.AllianceTitle.Member;

		string titleString = AllianceConsts.AllianceTitleMap[title];

		// Choosing the member's current title does nothing, and no dialog opens.
		if(Member.Title == title) return;

		// The chosen title is passed as the dialog argument, and OnAssignmentConfirm converts it
		// back to an int.
		AlertDialog.ShowDialog(OnAssignmentConfirm, title, "提示", string.Format("确定任命{0}为{1}", Member.Name, titleString), new string[] {"确定", "取消"}, AlertDialog.Style.Pay);
	}

	void OnAssignmentConfirm(bool issure, object args)
	{
		if(!issure) return;

		int rpcId = 2016;
		List<object> param = new List<object>();
		param.Add(Member.Id);
		param.Add(Convert.ToInt32(args));
		TcpRpc.Call(rpcId , param);

		// 在下一帧执行Deselect, 因为在这一帧，Popuplist的settext和closeevents会导致UIPopupList的赋指针错误
		// 因为在选中状态下, assignmentBtnTr是活的, settext会更新assignment的文本
		TimeManager.RunAfterFrame(1, delegate(object data) {
			members.SetSelectedItem(null);
		}, null);
	}
	
	public void Deselect()
	{
		assignmentBtnTr.gameObject.SetActive(false);
		fireBtnTr.gameObject.SetActive(false);
		kickBtnTr.gameObject.SetActive(false);
		visitBtnTr.gameObject.SetActive(false);

		// Sets the row's panel depth back to 1.
		GetComponent<UIPanel>().depth = 1;
	}

	/// <summary>
	/// Called by NGUI when the row's collider is clicked.
	/// </summary>
	private void OnClick()
	{
		members.SetSelectedItem(this);
		RefreshPermission();
	}

	public void RefreshPermission()
	{
		int id = Member.Id;
		// The viewer's own row gets no buttons, since this returns before any button is activated.
		if(id.ToString() == ClientStore.GetUserId())
			return;
		
		visitBtnTr.gameObject.SetActive(true);
		
		if(UserData.Instance.Title == AllianceConsts.AllianceTitle.President)
		{
			
			UIPopupList popList = assignmentBtnTr.GetComponent<UIPopupList>();
			// The officer entries show the current count against 2, using
			// AllianceDataStore.OfficerAmount.
			popList.items = new List<string>() {
				"会长",
				"副会长" + " " + AllianceDataStore.OfficerAmount(AllianceConsts.AllianceTitle.VicePresident) + "/2", 
				"参谋官" + " " + AllianceDataStore.OfficerAmount(AllianceConsts.AllianceTitle.Advisor) + "/2", 
				"联盟成员"};
			
			assignmentBtnTr.gameObject.SetActive(true);
			kickBtnTr.gameObject.SetActive(true);
			visitBtnTr.gameObject.SetActive(true);

			// The popup is wired only while the button is actually active in the hierarchy.
			if(assignmentBtnTr.gameObject.activeInHierarchy) StartCoroutine(AssignmentBtnCallback());
		}
		else if(UserData.Instance.Title == AllianceConsts.AllianceTitle.VicePresident)
		{
			UIPopupList popList = assignmentBtnTr.GetComponent<UIPopupList>();
			popList.items = new List<string>() {
				"参谋官" + " " + AllianceDataStore.OfficerAmount(AllianceConsts.AllianceTitle.Advisor) + "/2", 
				"联盟成员"};
			
			// A vice president can assign and kick only members who are neither president nor vice
			// president. The visit button shown above stays on.
			assignmentBtnTr.gameObject.SetActive(Member.Title != AllianceConsts.AllianceTitle.President && Member.Title != AllianceConsts.AllianceTitle.VicePresident);
			kickBtnTr.gameObject.SetActive(Member.Title != AllianceConsts.AllianceTitle.President && Member.Title != AllianceConsts.AllianceTitle.VicePresident);

			if(assignmentBtnTr.gameObject.activeInHierarchy) StartCoroutine(AssignmentBtnCallback());
		}
		else if(UserData.Instance.Title == AllianceConsts.AllianceTitle.Advisor)
		{
			assignmentBtnTr.gameObject.SetActive(false);
			fireBtnTr.gameObject.SetActive(false);

			// An advisor may kick only plain members.
			kickBtnTr.gameObject.SetActive(Member.Title == AllianceConsts.AllianceTitle.Member);
		}
		else
		{
			// Any other title gets only the visit button.
			assignmentBtnTr.gameObject.SetActive(false);
			fireBtnTr.gameObject.SetActive(false);
			kickBtnTr.gameObject.SetActive(false);
		}
	}
}
