/*
 * Builds and drives an alliance event panel whose only tab shown here is check-in. Init
 * instantiates the prefab under the stretch panel and attaches this component. Awake caches the
 * mid part, the check-in panel (which gets an AllianceCheckin component), the back and close
 * buttons and every child UIShowEffect, so it must run before Open. Open hides the main info and
 * building menu, shows the check-in panel, plays the entrance effects and highlights the check-in
 * tab. Close restores the hidden UI, and Clear closes if needed and then destroys the panel.
 */
using UnityEngine;

public class AllianceEventPanel : MonoBehaviour{
	Transform midPartTr ;//内容主体

	Transform checkinTr;

	private UIShowEffect[] effects;

	private AllianceCheckin allianceCheckin;
	private Transform leftBtn_CheckIn;
	private Transform curTabBtnTr;
	private Transform backBtn;
	private Transform closeBtn;

	public Transform CurTabBtnTr{
		get{
			return curTabBtnTr;
		}
	}

	public static AllianceEventPanel Init(){
		Transform allianceEventTr=UIManager.InstantiateToParent(
			"UI/Alliance/AllianceEventPanel",
			"/UIRoot/Camera/Stretch/StretchPanel",
			"AllianceEventPanel"
		);
		return allianceEventTr.gameObject.AddComponent<AllianceEventPanel>();
	}

	void Awake () {
		midPartTr=UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/MidPart");

		checkinTr=UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Checkin Panel");

		backBtn=UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/RightPart/BackToInfo");
		// Only the back button gets a click handler here; it returns to the alliance main panel.
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(backBtn),BackToInfoPanel,null);

		closeBtn=UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/RightPart/CloseBtn");

		allianceCheckin=checkinTr.gameObject.AddComponent<AllianceCheckin>();

		effects=transform.GetComponentsInChildren<UIShowEffect>();

		leftBtn_CheckIn = UtilUnity.FindChild(transform.Find("LeftPart"), "CheckinBtn");
	}

	/// <summary>
	/// fromMainPanel picks exactly one exit button: true shows BackToInfo, false shows CloseBtn.
	/// </summary>
	public void Open(bool fromMainPanel){
		MainInfo.JustUnActive();

		BuildingMenu.Hide();

		gameObject.SetActive(true);

		// The argument is ignored; the call only activates the check-in panel if it is not already
		// active in the hierarchy.
		ActivateCheckin(null);

		StartOpenEffect();

		ChangeTabBtnState(leftBtn_CheckIn);

		backBtn.gameObject.SetActive(fromMainPanel);

		closeBtn.gameObject.SetActive(!fromMainPanel);
	}

	public void Close(){
		gameObject.SetActive(false);

		MainInfo.JustActive();

		BuildingMenu.Show();
	}

	/// <summary>
	/// 向主界面介绍传递事件
	/// </summary>
	/// <param name="args">Arguments.</param>
	private void BackToInfoPanel(object args){
		AllianceCtrl.OpenMainPanel();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows each UIShowEffect found in Awake and fades the mid part's alpha to 1 over 0.4 seconds.
	/// The roll-in end sound is scheduled 0.6 seconds later, after the fade has finished.
	/// </summary>
	void StartOpenEffect(){
		foreach (UIShowEffect effect in effects)
		{
			effect.Show(true,null,null);
		}
		
		TweenAlpha tweenAlpha=TweenAlpha.Begin(midPartTr.gameObject,0.4f,1f);
		tweenAlpha.method=UITweener.Method.EaseInOut;

		AudioManager.PlayRollInAudio();
		TimeManager.RunAfterTime(0.6f,PlayRollInEndAudio);
	}
	
	void PlayRollInEndAudio(object param){
		AudioManager.PlayRollInEndAudio();
	}

	private void ActivateCheckin(object args){
		if(checkinTr.gameObject.activeInHierarchy)return;

		checkinTr.gameObject.SetActive(true);
	}

	/// <summary>
	/// Close runs first only when the panel is active, so the main info and building menu are shown
	/// again before the object is destroyed.
	/// </summary>
	public void Clear(){
		if(gameObject.activeInHierarchy){
			Close();
		}

		Destroy(gameObject);
	}

	public void UpdateCheckinInfo(AllianceCheckinInfo info){
		allianceCheckin.UpdateCheckinInfo(info);
	}

	/// <summary>
	/// Puts the previous tab back to its unchosen background, then gives btnTr its chosen
	/// background. On the first call curTabBtnTr is null and that step is skipped. A missing
	/// background child is skipped rather than throwing.
	/// </summary>
	private void ChangeTabBtnState(Transform btnTr){
		if(curTabBtnTr){
			Transform bg_unchoosed=UtilUnity.FindChild(curTabBtnTr,"Bg_Unchoosed");
			if(bg_unchoosed!=null){
				bg_unchoosed.gameObject.SetActive(true);
			}
			
			Transform bg_choosed=UtilUnity.FindChild(curTabBtnTr,"Bg_Choosed");
			if(bg_choosed!=null)bg_choosed.gameObject.SetActive(false);
		}
		
		Transform bg_unchoosed1=UtilUnity.FindChild(btnTr,"Bg_Unchoosed");
		if(bg_unchoosed1!=null)bg_unchoosed1.gameObject.SetActive(false);
		
		Transform bg_choosed1=UtilUnity.FindChild(btnTr,"Bg_Choosed");
		if(bg_choosed1!=null)bg_choosed1.gameObject.SetActive(true);
		
		curTabBtnTr=btnTr;
	}
}
