/*
 * Drives the alliance create/update form and the shell panel that switches between the alliance
 * list, info and creation views. AllianceCreation keeps form state in fields that mirror NGUI
 * inputs: a limitation index and a jungong limit. It checks field lengths and the player's mineral
 * balance, then sends the form as an ordered TcpRpc parameter list. AllianceCreationAndList builds
 * the shell and caches the three view transforms in static fields. It attaches AllianceCreation
 * and AllianceList to their panels and runs timed fade and audio effects when it opens and closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Serves both creating and updating; the mode depends on whether a CreateBtn or an UpdateBtn child
/// exists under this object.
/// </summary>
public class AllianceCreation : MonoBehaviour
{
	/// <summary>
	/// Reset copies these values into the inputs. UpdateDefaultValue sets them; otherwise Awake
	/// builds a placeholder.
	/// </summary>
	AllianceDetail defaultValue;

	/// <summary>
	/// Index into AllianceConsts.LimitationList, kept in range by the wrap-around arrow handlers.
	/// </summary>
	int limitation;

	string name = string.Empty;

	UIInput inputName;

	string announcement = string.Empty;

	UIInput inputAnnouncement;

	UILabel labelLimitation;

	/// <summary>
	/// Jungong limit as last read from the input and clamped at zero; OnModifyAllianceSuccess
	/// stores it.
	/// </summary>
	int jungongLimit = 1000;

	UIInput inputJungongLimit;

    UIInput inputQQ;

	Transform createBtn;

	UILabel labelPrice;

	GameObject priceBg_Ava;

	GameObject priceBg_DisAva;

    Transform allianceInfoPanel;

	void Awake ()
	{
		// Inputs may already be cached if UpdateDefaultValue ran first; the lookups only fill
		// fields that are still null.
		RefreshInputObjects ();

		var limitationTr = transform.Find ("Inputs/Limitation");
		var limiterLeftTr = limitationTr.Find ("Left");
		var limiterRightTr = limitationTr.Find ("Right");
		UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (limiterLeftTr), OnLimitationLeft);
		UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (limiterRightTr), OnLimitationRight);

		var jungongTr = transform.Find ("Inputs/JungongLimit");
		var jungongLeftTr = jungongTr.Find ("Left");
		var jungongRightTr = jungongTr.Find ("Right");
		UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (jungongLeftTr), OnJungongLimitLeft);
		UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (jungongRightTr), OnJungongLimitRight);

		createBtn = transform.Find ("CreateBtn");
		if (createBtn != null) {
			UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (createBtn), OnCreateBtnClick);
			labelPrice = createBtn.Find ("Price").GetComponent<UILabel> ();
			priceBg_Ava = createBtn.Find ("Bg_Ava").gameObject;
			priceBg_DisAva = createBtn.Find ("Bg_DisAva").gameObject;
		}

		var updateBtn = transform.Find ("UpdateBtn");
		if (updateBtn != null)
			UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (updateBtn), OnUpdateBtnClick);

		// The name box takes clicks only in create mode, so the update form can't change an
		// existing alliance's name.
		inputName.GetComponent<BoxCollider> ().enabled = (updateBtn == null);

		// A defaultValue supplied earlier through UpdateDefaultValue wins over the placeholder
		// built next. The placeholder's empty Name is what OnCreateBtnClick treats as no name.
		// Example: Level 3 gives Exp 2997 and NextExp 3996.
		var givenValue = defaultValue;
		defaultValue = new AllianceDetail {
			Id = 1,
			Rank = UnityEngine.Random.Range (1, 99),
			Name = string.Empty,
			Level = UnityEngine.Random.Range(1, 50),
			MaxMember = 50,
		};
		defaultValue.Exp = defaultValue.Level * 999;
		defaultValue.NextExp = defaultValue.Exp + 999;
		defaultValue.Announcement = string.Empty;
		defaultValue.Limitation = 0;
		defaultValue.JungongLimit = 1000;
		if (givenValue != null)
			defaultValue = givenValue;

		// Needs the cached inputs, and a Limitation that is a valid LimitationList index.
		Reset ();
	}

	void RefreshInputObjects ()
	{
		if (inputName == null)
			inputName = transform.Find ("Inputs/Name").GetComponent<UIInput> ();
		if (inputAnnouncement == null)
			inputAnnouncement = transform.Find ("Inputs/Announcement").GetComponent<UIInput> ();
        if (inputQQ == null)
            inputQQ = transform.Find("Inputs/QQ").GetComponent<UIInput>();

		var limitationTr = transform.Find ("Inputs/Limitation");
		if (labelLimitation == null)
			labelLimitation = limitationTr.Find ("Value").GetComponent<UILabel> ();

		var jungongTr = transform.Find ("Inputs/JungongLimit");
		if (inputJungongLimit == null)
			inputJungongLimit = jungongTr.GetComponent<UIInput> ();
	}

	/// <summary>
	/// The back button and the LastBG backdrop both call the given callback; either child may be
	/// absent.
	/// </summary>
	public void RegistBackExition (UIEventManager.UIEventCallback exit)
	{
		var backBtn = transform.Find ("BackBtn");
		if (backBtn != null) {
			UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (backBtn), exit);
		}
		var lastBg = transform.Find ("LastBG");
		if (lastBg != null) {
			UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (lastBg), exit);
		}
	}

	/// <summary>
	/// Switches views through AllianceMainPanel's static transforms rather than this class's own.
	/// </summary>
	void OnBackBtnClick (object args)
	{
		AllianceMainPanel.allianceCreationTr.gameObject.SetActive (false);
		AllianceMainPanel.allianceInfoTr.gameObject.SetActive (false);
		AllianceMainPanel.allianceListTr.gameObject.SetActive (true);
	}


	void OnUpdateBtnClick (object args)
	{
        // Uses the same length bounds as creation, measured by UtilString.GetTextLength:
        // announcement up to 60, group number 5 to 13.
        if(UtilString.GetTextLength(inputAnnouncement.value) > 60){
            TinyTip.Instance().SetTip("[FF0000]公告过长[-]");
            return;
        }
        if (UtilString.GetTextLength(inputQQ.value) < 5)
        {
            TinyTip.Instance().SetTip("[FF0000]联盟群号过短[-]");

            return;
        }
        if (UtilString.GetTextLength(inputQQ.value) > 13)
        {
            TinyTip.Instance().SetTip("[FF0000]联盟群号过长[-]");

            return;
        }

		// Convert.ToInt32 throws on text that isn't an integer; a negative value is sent as 0.
		jungongLimit = Convert.ToInt32 (inputJungongLimit.value) < 0 ? 0 : Convert.ToInt32 (inputJungongLimit.value);
        // The parameter order is the RPC contract. Both flags come from the limitation index: 0
        // gives (true, false), 1 gives (true, true), 2 gives (false, false).
        var pars = new List<object> { 
			limitation != 2, 
			limitation == 1,
            jungongLimit,
			inputAnnouncement.value,
            inputQQ.value
		};
		TcpRpc.Call (2022, pars);

		// The form closes right after sending without waiting for a reply; the values reach
		// AllianceDataStore only through OnModifyAllianceSuccess.
		gameObject.SetActive (false);
        AllianceMainPanel.ActivateInfo(null);
	}

    /// <summary>
    /// Works even before Awake, because RefreshInputObjects looks up the inputs itself before Reset
    /// uses them.
    /// </summary>
    public void UpdateDefaultValue(AllianceDetail detail, Transform infoPanel)
    {
        defaultValue = detail;
        allianceInfoPanel = infoPanel;
        RefreshInputObjects();
		Reset ();
    }

	void OnCreateBtnClick (object args)
	{
        // Comparing with defaultValue.Name treats the untouched default as empty. The checks stop
        // at the first failure, and each failure shows its own tip.
        if ((inputName.value == defaultValue.Name) )
        {
			TinyTip.Instance ().SetTip ("[FF0000]名字不能为空[-]");
			return;
		}
        if (UtilString.GetTextLength(inputName.value) < 3)
        {
            TinyTip.Instance().SetTip("[FF0000]名称过短[-]");
            return;
        }
        if (UtilString.GetTextLength(inputName.value) > 14)
        {
            TinyTip.Instance().SetTip("[FF0000]名称过长[-]");
            return;
        }
        if (UtilString.GetTextLength(inputQQ.value) < 5)
        {
            TinyTip.Instance().SetTip("[FF0000]联盟群号过短[-]");
            return;
        }
        if (UtilString.GetTextLength(inputQQ.value) > 13)
        {
            TinyTip.Instance().SetTip("[FF0000]联盟群号过长[-]");
            return;
        }
        if (UtilString.GetTextLength(inputAnnouncement.value) > 60)
        {
            TinyTip.Instance().SetTip("[FF0000]公告过长[-]");
            return;
        }
		// Creating requires at least 80000 minerals; below that, a dialog offers the shop instead.
		var playerResource = UserData.Instance.GetMineral ();
		if (playerResource < 80000) {
            AlertDialog.ShowDialog(OnGotoShop, null, "提示", "[FF0000]您的资源不足![-]", new string[] { "去商城", "取消" }, AlertDialog.Style.Error);
			return;
		}

		// Positional RPC parameters: limitation 0 sends 1,0; 1 sends 1,1; 2 sends 0,0. The sixth
		// slot is always an empty string.
		var pars = new List<object> {
			inputName.value,
			limitation == 2 ? 0 : 1,
			limitation == 1 ? 1 : 0,
			Convert.ToInt32 (inputJungongLimit.value) < 0 ? 0 : Convert.ToInt32 (inputJungongLimit.value),
			inputAnnouncement.value == defaultValue.Announcement ? defaultValue.Announcement : inputAnnouncement.value,
			string.Empty,
            inputQQ.value
		};
		TcpRpc.Call (2011, pars);

		// Returns to the list at once and clears the form 0.4 seconds later, after the panel
		// switch.
		OnBackBtnClick (null);
		TimeManager.RunAfterTime (0.4f, OnResetBtnClick);
	}

	/// <summary>
	/// Only the confirm button (isSure true) leaves the alliance UI for the resource shop.
	/// </summary>
	void OnGotoShop (bool isSure,object args)
	{
		if (isSure) {
			AllianceCtrl.HideMainPanel ();
			CashShop.OpenResShop ();
		}
	}

	void OnResetBtnClick (object args)
	{
		Reset ();
	}

	/// <summary>
	/// Clamps before incrementing, so a typed -5 becomes 1.
	/// </summary>
	void OnJungongLimitRight (object args)
	{
		jungongLimit = Convert.ToInt32 (inputJungongLimit.value);
		if (jungongLimit < 0)
			jungongLimit = 0;
		jungongLimit++;
		inputJungongLimit.value = jungongLimit.ToString ();
	}

	/// <summary>
	/// Decrements before clamping, so 0 stays 0 instead of going negative.
	/// </summary>
	void OnJungongLimitLeft (object args)
	{
		jungongLimit = Convert.ToInt32 (inputJungongLimit.value);
		jungongLimit--;
		if (jungongLimit < 0)
			jungongLimit = 0;
		inputJungongLimit.value = jungongLimit.ToString ();
	}

	/// <summary>
	/// Wraps around: with three entries, index 2 goes to 0.
	/// </summary>
	void OnLimitationRight (object args)
	{
		limitation++;
		if (limitation >= AllianceConsts.LimitationList.Count) {
			limitation = 0;
		}
		labelLimitation.text = AllianceConsts.LimitationList [limitation];
	}

	/// <summary>
	/// Wraps the other way: index 0 goes to the last entry.
	/// </summary>
	void OnLimitationLeft (object args)
	{
		limitation--;
		if (limitation < 0) {
			limitation = AllianceConsts.LimitationList.Count - 1;
		}
		labelLimitation.text = AllianceConsts.LimitationList [limitation];
	}

	void Reset ()
	{
		// Restores every input from defaultValue. It runs from Awake, from UpdateDefaultValue, and
		// 0.4 seconds after a create.
		name = string.Empty;
		inputName.value = defaultValue.Name;
		announcement = string.Empty;
		inputAnnouncement.value = defaultValue.Announcement;
		limitation = defaultValue.Limitation;
		labelLimitation.text = AllianceConsts.LimitationList [limitation];
		jungongLimit = defaultValue.JungongLimit;
		inputJungongLimit.text = jungongLimit.ToString ();
        inputQQ.value = defaultValue.QQ;
	}

	/// <summary>
	/// Copies the form state into the shared alliance record and pushes it to AllianceCtrl;
	/// jungongLimit holds the clamped value set in OnUpdateBtnClick.
	/// </summary>
	public void OnModifyAllianceSuccess ()
	{
		AllianceDataStore.Alliance.Limitation = limitation;
		AllianceDataStore.Alliance.JungongLimit = jungongLimit;
		AllianceDataStore.Alliance.Announcement = inputAnnouncement.value;
		AllianceCtrl.UpdateAllianceInfo (AllianceDataStore.Alliance);
	}

	/// <summary>
	/// Runs each time the form is shown, so the price colour and background follow the current
	/// mineral balance against the same 80000 threshold used on create.
	/// </summary>
	void OnEnable ()
	{
		if (createBtn != null) {
			var playerResource = UserData.Instance.GetMineral ();
			if (playerResource >= 80000) {
				labelPrice.color = Color.green;
				priceBg_Ava.SetActive (true);
				priceBg_DisAva.SetActive (false);
			} else {
				labelPrice.color = Color.red;
				priceBg_Ava.SetActive (false);
				priceBg_DisAva.SetActive (true);
			}
		}
	}
}

/// <summary>
/// Shell panel whose static transforms let other code switch between the list, info and creation
/// views.
/// </summary>
public class AllianceCreationAndList : MonoBehaviour
{
	public static Transform midPartTr;

	public static Transform allianceListTr;

	public static Transform allianceCreationTr;

    public static Transform allianceInfoTr;

	FightChooseEffect[] effects;

	AllianceList allianceList;

	AllianceCreation allianceCreation;

	GameObject createBtn;

	GameObject listBtn;

	UILabel labelPrice;

	GameObject priceBg_Ava;

	GameObject priceBg_DisAva;

	/// <summary>
	/// Requests random alliances before building the panel; OnGetRandomAllianceReturn later hands
	/// the result to the list.
	/// </summary>
	public static AllianceCreationAndList Init ()
	{
		AllianceDataStore.GetRandomNAlliance ();
		var creationAndList = UIManager.InstantiateToParent ("UI/Alliance/AllianceList", "/UIRoot/Camera/Stretch/StretchPanel", "AllianceCreationAndList");
		return creationAndList.gameObject.AddComponent<AllianceCreationAndList> ();
	}

	/// <summary>
	/// Hides the main HUD and the building menu, which CloseCallBack shows again.
	/// </summary>
	public void Open (AllianceConsts.CreationAndListPanel panel)
	{
		MainInfo.JustUnActive ();
        BuildingMenu.Hide ();
		gameObject.SetActive (true);
		switch (panel) {
		case AllianceConsts.CreationAndListPanel.Creation:
			ActivateCreation (null);
			break;
		case AllianceConsts.CreationAndListPanel.List:
			ActivateList (null);
			break;
		}
		StartOpenEffect ();
	}

	public void Close ()
	{
		StartCloseEffect ();
	}

	public void Hide ()
	{
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Each Awake overwrites the shared static transforms. AllianceCreation's back exits lead to
	/// ActivateList, and the method ends by opening the list view.
	/// </summary>
	void Awake ()
	{
		midPartTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/MidPart");
		allianceListTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List");
		allianceCreationTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Create Alliance");
        allianceInfoTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List Info");
		createBtn = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/CreationBtn").gameObject;
		UIEventManager.RegisterClickEvent ("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Alliance List/CreationBtn", ActivateCreation);

		if (createBtn != null) {
			labelPrice = createBtn.transform.Find ("Price").GetComponent<UILabel> ();
			priceBg_Ava = createBtn.transform.Find ("Bg_Ava").gameObject;
			priceBg_DisAva = createBtn.transform.Find ("Bg_DisAva").gameObject;
		}

		allianceCreation = allianceCreationTr.gameObject.AddComponent<AllianceCreation> ();
		allianceCreation.RegistBackExition (ActivateList);

		allianceList = allianceListTr.gameObject.AddComponent<AllianceList> ();

		effects = transform.GetComponentsInChildren<FightChooseEffect> ();
		Open (AllianceConsts.CreationAndListPanel.List);
	}

	/// <summary>
	/// Fades MidPart from 0 to 1 over 0.5 seconds, and plays the roll-in end sound when the fade
	/// finishes.
	/// </summary>
	void StartOpenEffect ()
	{
		foreach (var eff in effects) {
			eff.DelayShow (true);
		}

		AudioManager.PlayRollInAudio ();
		midPartTr.gameObject.GetComponent<UIPanel> ().alpha = 0;
		var ta = TweenAlpha.Begin (midPartTr.gameObject, 0.5f, 1);
		ta.method = UITweener.Method.EaseInOut;

		TimeManager.RunAfterTime (0.5f, PlayRollInEndAudio);
	}

	void DelayHideMiddle (object args)
	{
		var ta = TweenAlpha.Begin (midPartTr.gameObject, 0.25f, 0);
		ta.method = UITweener.Method.EaseInOut;
	}


	void PlayRollInEndAudio (object param)
	{
		AudioManager.PlayRollInEndAudio ();
	}

	/// <summary>
	/// Timed so the MidPart fade starts at 0.25 seconds and, lasting 0.25 seconds, ends at 0.5,
	/// when CloseCallBack deactivates the panel.
	/// </summary>
	void StartCloseEffect ()
	{
		foreach (var eff in effects) {
			eff.DelayShow (false);
		}
		TimeManager.RunAfterTime (0.5f, PlayRollInEndAudio);
		TimeManager.RunAfterTime (0.5f, CloseCallBack);
		TimeManager.RunAfterTime (0.25f, DelayHideMiddle);
		AudioManager.PlayRollOutAudio ();
	}


	void CloseCallBack (object args)
	{
		gameObject.SetActive (false);
        BuildingMenu.Show ();
		MainInfo.JustActive ();
	}

	/// <summary>
	/// After each switch exactly one of the three views is active.
	/// </summary>
	void ActivateCreation (object args)
	{
		allianceListTr.gameObject.SetActive (false);
		allianceInfoTr.gameObject.SetActive (false);
		allianceCreationTr.gameObject.SetActive (true);
	}

	void ActivateList (object args)
	{
		allianceInfoTr.gameObject.SetActive (false);
		allianceCreationTr.gameObject.SetActive (false);
		allianceListTr.gameObject.SetActive (true);
	}

	public void OnGetRandomAllianceReturn (List<AllianceBrief> alliances)
	{
		allianceList.OnGetRandomAllianceReturn (alliances);
	}

	/// <summary>
	/// If the panel is still shown, this first restores the HUD and building menu, because
	/// destroying it would stop the close path from running.
	/// </summary>
	public void Clear ()
	{
		if (gameObject.activeInHierarchy)
			CloseCallBack (null);
		Destroy (gameObject);
	}
}
