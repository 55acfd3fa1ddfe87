/*
 * Fills an alliance info page with either a full AllianceDetail, for the player's own alliance, or
 * an AllianceBrief, for one picked from a list. Awake looks up the labels and registers click
 * handlers for whichever buttons exist. ApplyTransforms must then supply the list, update and rank
 * panels, because the update and ranking handlers use them. The handlers switch panels through
 * static transforms on AllianceMainPanel, or send an apply request. The four plain model classes
 * at the end build random placeholder values in their constructors.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

public class AllianceInfo : MonoBehaviour 
{
	UILabel nameLabel;
	UILabel levelLabel;
	UILabel memberLabel;
	UILabel limitationLabel;
	UILabel jungongLimit;
	UISprite jungongIcon;
	UILabel expLabel;
	UILabel announcementLabel;
	UILabel qqLabel;
	Transform applyBtn;
	Transform listBtn;
	Transform updateBtn;
	Transform rankingBtn;
	Transform eventButtonTr;
	Transform dismissButtonTr;
	Transform applyPresidentBtn;

	Transform allianceListTr;
	Transform updateAllianceTr;
	Transform rankTr;

	AllianceDetail alliance;
	AllianceBrief allianceBrief;

	public Transform rankScrollCamTr;//show the various leagues rank

	void Awake () {

		// Every label and the sprite under Infos must exist, because Find returning null would
		// make GetComponent throw here.
		nameLabel = base.transform.Find ("Infos/Name/Value").GetComponent<UILabel> ();
		announcementLabel = base.transform.Find ("Infos/Announcement/Value").GetComponent<UILabel> ();
		expLabel = base.transform.Find ("Infos/Exp/Value").GetComponent<UILabel> ();

		levelLabel = base.transform.Find ("Infos/Level/Value").GetComponent<UILabel> ();

		jungongLimit = base.transform.Find ("Infos/JungongLimit/Value").GetComponent<UILabel> ();
		jungongIcon = base.transform.Find ("Infos/JungongLimit/Sprite").GetComponent<UISprite> ();

		limitationLabel = base.transform.Find ("Infos/Limitation/Value").GetComponent<UILabel> ();
		memberLabel = base.transform.Find ("Infos/Members/Value").GetComponent<UILabel> ();
		qqLabel = base.transform.Find ("Infos/QQ/Value").GetComponent<UILabel> ();


		// Each button below is optional and gets a handler only if the child is present, so one
		// prefab can serve both detail and brief views.
		applyPresidentBtn = base.transform.Find ("ApplyPresidentBtn");
		if (applyPresidentBtn != null)
		{
			UIEventManager.RegisterClickEvent(
				UtilUnity.GetFullPath(applyPresidentBtn),
				OnApplyPresidentBtnClick,
				null
				);
		}

		applyBtn = base.transform.Find ("ApplyBtn");
		if (applyBtn != null)
		{
			UIEventManager.RegisterClickEvent(
				UtilUnity.GetFullPath(applyBtn),
				OnApplyBtnClick,
				null
				);
		}

		listBtn = base.transform.Find("ListBtn");
		if(listBtn!=null)
		{
			UIEventManager.RegisterClickEvent(
				UtilUnity.GetFullPath(listBtn),
				OnListBtnClick,
				null
				);
		}

		updateBtn = base.transform.Find("UpdateBtn");
		if(updateBtn!=null)
		{
			UIEventManager.RegisterClickEvent(
				UtilUnity.GetFullPath(updateBtn),
				OnUpdateBtnClick,
				null
				);
		}

		rankingBtn=base.transform.Find("RankingBtn");
		if(rankingBtn!=null)
		{
			UIEventManager.RegisterClickEvent(
				UtilUnity.GetFullPath(rankingBtn),
				OnRankingBtnClick,
				null
				);
		}

		eventButtonTr=base.transform.Find("EventBtn");
		if(eventButtonTr!=null){
			UIEventManager.RegisterClickEvent(
				UtilUnity.GetFullPath(eventButtonTr),
				OnEventButtonClick,
				null
			);
		}

		dismissButtonTr=base.transform.Find("DismissBtn");
		if(dismissButtonTr!=null){
			UIEventManager.RegisterClickEvent(
				UtilUnity.GetFullPath(dismissButtonTr),
				OnDismissButtonClick,
				null
			);
		}

		// BackBtn and a click on the LastBG background both go to the same list view as ListBtn.
		Transform backBtn=base.transform.Find("BackBtn");
		if(backBtn!=null)
		{
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(backBtn),OnListBtnClick,null);
		}
		//click the blank to back the before panel
		Transform lastBg=base.transform.Find("LastBG");
		if(lastBg!=null)
		{
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(lastBg),OnListBtnClick,null);
		}
	}

	void OnApplyPresidentBtnClick(object args)
	{
		AllianceMainPanel.applayPresidentTr.gameObject.SetActive(true);
		AllianceMainPanel.memberListTr.gameObject.SetActive(false);
	}

	/// <summary>
	/// Title decides the controls: a president sees the dismiss text, and the update button is
	/// shown only to a president. The apply-president button is shown to everyone else.
	/// </summary>
	public void ApplyPermission()
	{
		if (dismissButtonTr != null)
		{
			dismissButtonTr.Find("Label").GetComponent<UILabel>().text = UserData.Instance.Title == AllianceConsts.AllianceTitle.President ? "解散联盟" : "退出联盟";
		}

		if (updateBtn != null)
		{
			updateBtn.gameObject.SetActive(UserData.Instance.Title == AllianceConsts.AllianceTitle.President);
		}

		if (applyPresidentBtn != null)
		{
			applyPresidentBtn.gameObject.SetActive(UserData.Instance.Title != AllianceConsts.AllianceTitle.President);
		}
	}

	private void OnDismissButtonClick(object args){
		AllianceCtrl.DismissAlliance();
	}

	private void OnEventButtonClick(object args){
		AllianceCtrl.ActivateEventPanel();
	}

	/// <summary>
	/// rankScrollCamTr must be assigned and ApplyTransforms called first, since both
	/// rankScrollCamTr and rankTr are used without null checks.
	/// </summary>
	public void OnRankingBtnClick(object args){
		rankScrollCamTr.gameObject.SetActive(true);//open ranking panel
		
		base.transform.gameObject.SetActive(false);
		
		rankTr.gameObject.SetActive(true);
		
		Ranking.ShowPageBtns(true);
	}

	/// <summary>
	/// Uses the alliance from the last UpdateView(AllianceDetail) call. The form is activated
	/// before UpdateDefaultValue, and this page's transform is passed so the form can refer back to
	/// it.
	/// </summary>
	void OnUpdateBtnClick(object args)
	{
		AllianceCreation allianceCreation = updateAllianceTr.GetComponent<AllianceCreation>();
		
		base.transform.gameObject.SetActive(false);
		AllianceMainPanel.memberListTr.gameObject.SetActive(false);
		updateAllianceTr.gameObject.SetActive(true);
		allianceCreation.UpdateDefaultValue(alliance, base.transform);
		allianceCreation.RegistBackExition(AllianceMainPanel.ActivateInfo);
	}

	/// <summary>
	/// Hides the creation and list-info panels, then shows the alliance list.
	/// </summary>
	void OnListBtnClick(object args)
	{
		AllianceMainPanel.allianceCreationTr.gameObject.SetActive(false);
		AllianceMainPanel.allianceListInfoTr.gameObject.SetActive(false);
		AllianceMainPanel.allianceListTr.gameObject.SetActive(true);
	}

	/// <summary>
	/// Sends the Id of the brief from the last UpdateView(AllianceBrief) call as the only argument
	/// of RPC 2012.
	/// </summary>
	void OnApplyBtnClick(object args)
	{
		int rpcId = 2012;
		List<object> argObjs = new List<object>();
		
		argObjs.Add (allianceBrief.Id);
		
		TcpRpc.Call (rpcId, argObjs);
	}
	
	public void ApplyTransforms(Transform allianceList,Transform updateAlliance,Transform rank)
	{
		allianceListTr = allianceList;
		
		updateAllianceTr = updateAlliance;
		
		rankTr = rank;
	}

	/// <summary>
	/// Limitation indexes AllianceConsts.LimitationList directly. The icon is placed just right of
	/// the printed number. For example, a label at x 100 with printed width 40 and an icon width of
	/// 20 puts the icon at x 160. An empty QQ shows a placeholder text instead.
	/// </summary>
	public void UpdateView(AllianceDetail detail)
	{
		alliance = detail;
		nameLabel.text = alliance.Name;
		levelLabel.text = alliance.Level.ToString ();
		memberLabel.text = string.Format ("{0}/{1}", alliance.CurrentMember, alliance.MaxMember);
		limitationLabel.text = AllianceConsts.LimitationList [alliance.Limitation];
		
		jungongLimit.text = alliance.JungongLimit.ToString ();
		jungongIcon.transform.localPosition = new Vector3 (jungongLimit.transform.localPosition.x + jungongLimit.printedSize.x + jungongIcon.width,jungongIcon.transform.localPosition.y,jungongIcon.transform.localPosition.z);
		
		expLabel.text = string.Format ("{0}/{1}", alliance.Exp, alliance.NextExp);
		
		announcementLabel.text = alliance.Announcement;
		
		qqLabel.text = alliance.QQ == string.Empty ? "暂无" : alliance.QQ;
	}
	
	/// <summary>
	/// Same layout as the detail overload, but it also stores the brief for the apply request. The
	/// apply button shows only when Limitation is not 2 and UserData.LeagueId is -1.
	/// </summary>
	public void UpdateView(AllianceBrief brief)
	{
		allianceBrief = brief;
		
		nameLabel.text = brief.Name;
		levelLabel.text = brief.Level.ToString ();
		memberLabel.text = string.Format ("{0}/{1}", brief.CurrentMember, brief.MaxMember);
		limitationLabel.text = AllianceConsts.LimitationList [brief.Limitation];
		
		jungongLimit.text = brief.JungongLimit.ToString ();
		jungongIcon.transform.localPosition = new Vector3 (jungongLimit.transform.localPosition.x + jungongLimit.printedSize.x + jungongIcon.width,jungongIcon.transform.localPosition.y,jungongIcon.transform.localPosition.z);
		
		expLabel.text = string.Format ("{0}/{1}", brief.Exp, brief.NextExp);
		
		announcementLabel.text = brief.Announcement;
		
		qqLabel.text = brief.QQ == string.Empty ? "暂无" : brief.QQ;
		
		applyBtn.gameObject.SetActive (brief.Limitation != 2 && UserData.Instance.LeagueId == -1);
	}

	public void UpdateApplyPresidentStatus() {
		if (applyPresidentBtn)
		{
			applyPresidentBtn.gameObject.SetActive(AllianceDataStore.Alliance.CanApplyPresident);
		}
	}
}

/// <summary>
/// The constructor fills placeholder data. UnityEngine.Random.Range with ints excludes the upper
/// bound, so Limitation is 0 or 1. With Level 3, BattleExp and DonateExp are 2997 each, Exp is 5994
/// and NextExp is 6993.
/// </summary>
public class AllianceBrief {
  public AllianceBrief() {
    Id = 1;
    Rank = UnityEngine.Random.Range(1, 99);
    Name = "人参长恨水泥";
    Level = UnityEngine.Random.Range(1, 50);
    CurrentMember = UnityEngine.Random.Range(1, 50);
    MaxMember = 50;
    BattleExp = Level * 999;
    DonateExp = Level * 999;
    Exp = BattleExp + DonateExp;
    NextExp = Exp + 999;
    Announcement = string.Empty;
    Limitation = UnityEngine.Random.Range(0, 2);
    JungongLimit = UnityEngine.Random.Range(1, 9999);
    QQ = string.Empty;
  }

  public int Id {
    get;

    set;
  }

  public int Rank {
    get;

    set;
  }

  public string Name {
    get;

    set;
  }

  public int Level {
    get;

    set;
  }

  public int CurrentMember {
    get;

    set;
  }

  public int MaxMember {
    get;

    set;
  }

  public int Exp {
    get;

    set;
  }

  public string Announcement {
    get;

    set;
  }

  public int NextExp {
    get;

    set;
  }

  public int Limitation {
    get;

    set;
  }

  public int JungongLimit {
    get;

    set;
  }

  public int BattleExp {
    get;

    set;
  }

  public int DonateExp {
    get;

    set;
  }

  public string QQ {
    get;

    set;
  }
}

/// <summary>
/// CurrentMember has no setter and is always Members.Count, so a new instance with its empty list
/// reports 0 members.
/// </summary>
public class AllianceDetail {
  public AllianceDetail() {
    Id = 1;
    Rank = UnityEngine.Random.Range(1, 99);
    Name = "人参长恨水泥";
    Level = UnityEngine.Random.Range(1, 50);
    MaxMember = 50;
    BattleExp = Level * 999;
    DonateExp = Level * 999;
    Exp = BattleExp + DonateExp;
    NextExp = Exp + 999;
    Announcement = string.Empty;
    Limitation = UnityEngine.Random.Range(0, 2);
    JungongLimit = UnityEngine.Random.Range(1, 9999);
    Members = new List<AllianceMember>();
    Requests = new List<AllianceRequest>();
    QQ = string.Empty;
    CanApplyPresident = false;
  }

  public int Id {
    get;

    set;
  }

  public int Rank {
    get;

    set;
  }

  public string Name {
    get;

    set;
  }

  public int Level {
    get;

    set;
  }

  public int CurrentMember {
    get {
      return Members.Count;
    }
  }

  public int MaxMember {
    get;

    set;
  }

  public int Exp {
    get;

    set;
  }

  public string Announcement {
    get;

    set;
  }

  public int NextExp {
    get;

    set;
  }

  public int Limitation {
    get;

    set;
  }

  public int JungongLimit {
    get;

    set;
  }

  public List<AllianceMember> Members {
    get;

    set;
  }

  public List<AllianceRequest> Requests {
    get;

    set;
  }

  public int BattleExp {
    get;

    set;
  }

  public int DonateExp {
    get;

    set;
  }

  public string QQ {
    get;

    set;
  }

  public bool CanApplyPresident {
    get;

    set;
  }
}

/// <summary>
/// A static counter shared by all instances gives each new member the next Id, starting at 1. The
/// OfflineTime property is not set and stays 0.
/// </summary>
public class AllianceMember {
  private static int id = 1;

  public AllianceMember() {
    Id = id++;
    Name = "人参长恨水泥";
    Level = UnityEngine.Random.Range(1, 99);
    // A random 0 to 3 becomes 0, 1, 2 or 4, then is multiplied by 16 to give a title byte of 0,
    // 16, 32 or 64.
    int title = UnityEngine.Random.Range(0, 4);
    Title = (AllianceConsts.AllianceTitle)(byte)((title == 3 ? 4 : title) * 16);
    Exp = Level * 999;
    Rank = UnityEngine.Random.Range(1, 99);
  }

  public int Id {
    get;

    set;
  }

  public string Name {
    get;

    set;
  }

  public int Level {
    get;

    set;
  }

  public AllianceConsts.AllianceTitle Title {
    get;

    set;
  }

  public int Exp {
    get;

    set;
  }

  public int Rank {
    get;

    set;
  }

  public int OfflineTime {
    get;

    set;
  }
}

/// <summary>
/// Uses its own static counter, separate from AllianceMember's, so request Ids and member Ids can
/// repeat each other. Jungong is Level times 999.
/// </summary>
public class AllianceRequest {
  private static int id = 1;

  public AllianceRequest() {
    Id = id++;
    Name = "人参长恨水泥";
    Level = UnityEngine.Random.Range(1, 99);
    Jungong = Level * 999;
  }

  public int Id {
    get;

    set;
  }

  public string Name {
    get;

    set;
  }

  public int Level {
    get;

    set;
  }

  public int Jungong {
    get;

    set;
  }
}
