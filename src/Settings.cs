/*
 * Builds, shows and tears down a settings panel through static methods, so callers never need an
 * instance. Open creates the panel on first use, or after Close, by way of Init, which caches the
 * sliders, the two toggle buttons and the account label; otherwise it only reactivates the panel.
 * Open then runs UpdateUI. Hide keeps the panel and the cached references, while Close destroys
 * the panel through Clear. UISettings maps each full button path to the static handler for that
 * button. The toggle handlers flip a "check" marker and set a volume, and the account handler
 * chooses its logout steps by login type and channel.
 */
using UnityEngine;
using System.Collections;

public class UISettings
{
    public const string NAME_SETTINGS_PANEL = "SettingsPanel"; //主界面
    public const string PATH_SETTINGS_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel";

    public const string NAME_SETTINGS_CHANGE_BTN = "ChangeAccount"; //设置--切换账号
    public const string PATH_SETTINGS_CHANGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/ChangeAccount";
    public const string NAME_SETTINGS_CLOSE_BTN = "CloseBtn"; //设置--主界面关闭
    public const string PATH_SETTINGS_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/CloseBtn";
    public const string NAME_SETTINGS_USER_CENTER_BTN = "UserCenter"; //设置--用户中心
    public const string PATH_SETTINGS_USER_CENTER_BTN = "/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/UserCenter";
    public const string NAME_SETTINGS_EFFECT_AUDIO = "EffectAudio";
    public const string NAME_SETTINGS_EFFECT_VOLUME_SLIDER = "EffectVolume";
		public const string PATH_SETTINGS_EFFECT_VOLUME_SLIDER = "/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/EffectAudio/EffectVolume";
    public const string NAME_SETTINGS_BG_AUDIO = "BgAudio";
    /// <summary>
    /// This shares its name with the effect slider; the two objects differ only by their parent
    /// (BgAudio or EffectAudio), so lookups must use the full PATH_ value.
    /// </summary>
    public const string NAME_SETTINGS_BG_VOLUME_SLIDER = "EffectVolume";
		public const string PATH_SETTINGS_BG_VOLUME_SLIDER = "/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/BgAudio/EffectVolume";
		public const string NAME_SETTINGS_BG_VOLUME_SLIDER_BTN = "Btn";
		public const string PATH_SETTINGS_BG_VOLUME_SLIDER_BTN = "/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/BgAudio/Btn";
		public const string NAME_SETTINGS_EFFECT_VOLUME_SLIDER_BTN = "Btn";
		public const string PATH_SETTINGS_EFFECT_VOLUME_SLIDER_BTN = "/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/EffectAudio/Btn";
    /// <summary>
    /// Keys are full hierarchy paths, so they only match while Init keeps placing the panel under
    /// StretchPanel with the name SettingsPanel. The sliders have no entries here.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
    {
        {PATH_SETTINGS_CHANGE_BTN, new UIStaticEvent.EventHandler(Settings.OnChangeAccountBtnClicked) },
        {PATH_SETTINGS_CLOSE_BTN, new UIStaticEvent.EventHandler(Settings.OnCloseBtnClicked) },
        {PATH_SETTINGS_USER_CENTER_BTN, new UIStaticEvent.EventHandler(Settings.OnUserCenterBtnClicked) },
        {PATH_SETTINGS_EFFECT_VOLUME_SLIDER_BTN, new UIStaticEvent.EventHandler(Settings.OnEffectVolumeClicked) },
        {PATH_SETTINGS_BG_VOLUME_SLIDER_BTN, new UIStaticEvent.EventHandler(Settings.OnBgVolumeClicked) },
    };
}

public class Settings : MonoBehaviour
{

    /// <summary>
    /// These statics are filled by Init and read by every handler, so they are only valid while a
    /// panel exists.
    /// </summary>
    static UISlider bgSlider;
    static UISlider effectSlider;
		/// <summary>
		/// Holds the component Init attaches to the panel root; Clear resets it when the panel is
		/// destroyed.
		/// </summary>
		static Settings _instance;
		private static Transform rootTr = null;
		private static UILabel uidLabel;
		/// <summary>
		/// Clear does not reset these two; Init overwrites them the next time the panel is built.
		/// </summary>
		static GameObject effectvolumecheck;
		static GameObject bgvolumecheck;
    /// <summary>
    /// Init must run before UpdateUI, because UpdateUI dereferences the cached fields without null
    /// checks.
    /// </summary>
    public static void Open()
    {
        // Unity's overloaded bool test is false for both a null and a destroyed Transform, so
        // either case leads to a fresh Init.
        if (!rootTr)
        {
            Init();
        }
        else
        {
            rootTr.gameObject.SetActive(true);
        }
        UpdateUI();
    }


    /// <summary>
    /// Clear runs even when no panel exists, so calling Close twice only nulls fields again.
    /// </summary>
    public static void Close()
    {
        if (rootTr)
        {
            rootTr.gameObject.SetActive(false);
        }
        Clear();
    }
    
    /// <summary>
    /// Unlike Close, the panel and its cached references survive, so the next Open only reactivates
    /// it.
    /// </summary>
    public static void Hide()
    {
        if (rootTr == null)
        {
            return;
        }
        rootTr.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// When no panel exists, only the three fields are nulled and UIManager is not called.
    /// </summary>
    public static void Clear()
    {
        bgSlider = null;
        effectSlider = null;
		uidLabel = null;
        if (rootTr)
        {
						_instance = null;
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }

    }
		
		private static void Init()
		{
				string uiName = UISettings.NAME_SETTINGS_PANEL;
				string uiPrefabPath = "UI/Settings/SettingsPanel";
				// The third argument names the instance SettingsPanel, which makes its full path
				// match the PATH_ constants used below.
				rootTr = UIManager.InstantiateToParent(uiPrefabPath, "/UIRoot/Camera/Stretch/StretchPanel", uiName);
				// 挂载监听脚本
				_instance = rootTr.gameObject.AddComponent<Settings>();
				
				bgSlider = UIManager.GetUITransform(UISettings.PATH_SETTINGS_BG_VOLUME_SLIDER).gameObject.GetComponent<UISlider>();
				effectSlider = UIManager.GetUITransform(UISettings.PATH_SETTINGS_EFFECT_VOLUME_SLIDER).gameObject.GetComponent<UISlider>();
				
				effectvolumecheck = UIManager.GetUITransform (UISettings.PATH_SETTINGS_EFFECT_VOLUME_SLIDER_BTN).gameObject;
				
				bgvolumecheck = UIManager.GetUITransform (UISettings.PATH_SETTINGS_BG_VOLUME_SLIDER_BTN).gameObject;
				
				// This lookup is relative to the panel root, unlike the absolute paths above.
				uidLabel = rootTr.Find("Account/Name").gameObject.GetComponent<UILabel>();
				// Channels in this list hide ChangeAccount. QiHoo, JinLi and KooHoo also appear in
				// the next list, so they lose both buttons. For them, the second call then moves
				// the hidden ChangeAccount to (10, -175).
				if (Config.chanelId == ConfigDef.ChanelId.PP ||
						Config.chanelId == ConfigDef.ChanelId.QiHoo ||
						Config.chanelId == ConfigDef.ChanelId.JinLi ||
						Config.chanelId == ConfigDef.ChanelId.YingYongHui ||
						Config.chanelId == ConfigDef.ChanelId.NineOneIOS ||
						Config.chanelId == ConfigDef.ChanelId.Lenovo ||
						Config.chanelId == ConfigDef.ChanelId.KooHoo ||
						Config.chanelId == ConfigDef.ChanelId.KuaiYong
						)
				{
						ShowLogOutBtn(false);
				}
				if (Config.chanelId == ConfigDef.ChanelId.SolsaVo||
						Config.chanelId ==ConfigDef.ChanelId.WanDouJia ||
						Config.chanelId ==ConfigDef.ChanelId.QiHoo ||
						Config.chanelId == ConfigDef.ChanelId.Muzhiwan||
						Config.chanelId == ConfigDef.ChanelId.AiBei||
						Config.chanelId == ConfigDef.ChanelId.YouYi||
						Config.chanelId == ConfigDef.ChanelId.Mt17173||
						Config.chanelId == ConfigDef.ChanelId.JinLi||
						Config.chanelId == ConfigDef.ChanelId.JiYouWang||
						Config.chanelId == ConfigDef.ChanelId.YouKu||
						Config.chanelId == ConfigDef.ChanelId.MoJiChina||						
						Config.chanelId == ConfigDef.ChanelId.NDuo||
						Config.chanelId == ConfigDef.ChanelId.KooHoo||
						Config.chanelId == ConfigDef.ChanelId.Vivo||
						Config.chanelId == ConfigDef.ChanelId.Haima||
						Config.chanelId == ConfigDef.ChanelId.HuaWei||
						Config.chanelId == ConfigDef.ChanelId.GuoMei||
						Config.chanelId == ConfigDef.ChanelId.YouLeYuan||
						Config.chanelId == ConfigDef.ChanelId.CoolPad
				)
				{
						//隐藏【用户中心】按钮
						ShowUserCenterBtn(false);
				}
		}
  		
		/// <summary>
		/// Does the same as ShowLogOutBtn, and also writes nameBt into the first UILabel found
		/// under ChangeAccount.
		/// </summary>
		private static void SetShowLogOutBtnName(bool show , string nameBt)
		{
				if(!rootTr) return;
				Transform localTranform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/ChangeAccount");
				Transform userTranform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/UserCenter");
				if(localTranform && userTranform)
				{
						localTranform.gameObject.SetActive(show);
						localTranform.GetComponentInChildren<UILabel>().text = nameBt;
						// With both buttons showing, UserCenter sits at x = -90 beside
						// ChangeAccount; with ChangeAccount hidden, it moves to x = 10.
						userTranform.localPosition = show ?   new Vector3(-90f , -175f , 0f)  :  new Vector3(10f , -175f , 0f) ;
				}
		}
		private static void ShowLogOutBtn(bool show)
		{
				if(!rootTr) return;
				Transform localTranform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/ChangeAccount");
				Transform userTranform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/UserCenter");
				if(localTranform  && userTranform)
				{
						localTranform.gameObject.SetActive(show);
						userTranform.localPosition = show ?   new Vector3(-90f , -175f , 0f)  :  new Vector3(10f , -175f , 0f) ;
				}
		}
		/// <summary>
		/// This mirrors ShowLogOutBtn with the roles swapped: UserCenter is toggled and
		/// ChangeAccount is moved.
		/// </summary>
		private static void ShowUserCenterBtn(bool show)
		{
				if(!rootTr) return;
				Transform localTranform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/ChangeAccount");
				Transform userTranform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/UserCenter");
				if(localTranform  && userTranform)
				{
						userTranform.gameObject.SetActive(show);
						localTranform.localPosition = show ?   new Vector3(-90f , -175f , 0f)  :  new Vector3(10f , -175f , 0f) ;
				}
		}
		
    /// <summary>
    /// The "check" marker is a sibling of each Btn under EffectAudio or BgAudio. It is shown for
    /// any volume other than exactly 0, so an effect volume of 0.3 shows as checked.
    /// </summary>
    private static void UpdateUI()
    {
				if(AudioManager.effectVolume == 0)
				{
						effectvolumecheck.transform.parent.Find ("check").gameObject.SetActive (false);
				}else
				{
						effectvolumecheck.transform.parent.Find ("check").gameObject.SetActive (true);
				}
				
				if(AudioManager.bgVolume == 0)
				{
						bgvolumecheck.transform.parent.Find ("check").gameObject.SetActive (false);
				}else
				{
						bgvolumecheck.transform.parent.Find ("check").gameObject.SetActive (true);
				}
				
				// This refreshes on every Open, so a user switch made while the panel was hidden
				// appears on reopen.
				uidLabel.text = ClientStore.GetUserId();

    }

    #region 音量控制
    /// <summary>
    /// These instance methods read the static sliders and pass each slider's current value straight
    /// to AudioManager.
    /// </summary>
    public void OnBgVolumeChanged()
    {
        AudioManager.SetBgAudioVolume(bgSlider.value);
    }

    private void OnEffectVolumeChanged()
    {
        AudioManager.SetEffectAudioVolume(effectSlider.value);
    }

    #endregion

	#region Events
	/// <summary>
	/// Each channel has its own logout order. Where both steps run, the game goes back to the login
	/// panel first and then asks the SDK to log out. A Solsavo login returns to the panel without
	/// any SDK logout. AnZhi, DangLe and NineOneAndroid only call the SDK logout and leave the
	/// panel alone. KooHoo does nothing here, and its button is hidden in Init anyway. Any channel
	/// not listed falls through to an SDK logout only.
	/// </summary>
	public static void OnChangeAccountBtnClicked(UIEventSender evtSender)
	{
        AudioManager.PlaySecondLevelBtnAudio();
        // The sound and the Notice reset run before any branch, so they happen even for KooHoo,
        // which does nothing else.
        Notice.ClearOpenCount();
		// This login check comes before every channel test, so a Solsavo login on, say, DuoKu
		// still gets no SDK logout.
		if(Login.IsSolsavoLogin()){
			Login.BackToLoginPanel();
		}else if(Config.chanelId == ConfigDef.ChanelId.DuoKu){
			Login.BackToLoginPanel();
			ThirdPlatformLogin.UnityCallSDKLogout();	
		}else if(Config.chanelId == ConfigDef.ChanelId.HaoDong){
			Login.BackToLoginPanel();
			ThirdPlatformLogin.UnityCallSDKLogout();	
		}else if(Config.chanelId == ConfigDef.ChanelId.QiHoo){
			Login.BackToLoginPanel();
			ThirdPlatformLogin.UnityCallSDKLogout ();	
		}else if(Config.chanelId == ConfigDef.ChanelId.WanDouJia){
			Login.BackToLoginPanel();
			ThirdPlatformLogin.UnityCallSDKLogout();	
		}else if(Config.chanelId == ConfigDef.ChanelId.XiaoMi){
			Login.BackToLoginPanel();
			ThirdPlatformLogin.UnityCallSDKLogout();	
		}else if(Config.chanelId == ConfigDef.ChanelId.Muzhiwan){
			Login.BackToLoginPanel();
			ThirdPlatformLogin.UnityCallSDKLogout();	
		}else if(Config.chanelId == ConfigDef.ChanelId.AiBei||		
				Config.chanelId == ConfigDef.ChanelId.JiYouWang||
				Config.chanelId == ConfigDef.ChanelId.YouKu||
				Config.chanelId == ConfigDef.ChanelId.MoJiChina ||
				Config.chanelId == ConfigDef.ChanelId.NDuo ||
				Config.chanelId == ConfigDef.ChanelId.Mt17173 ||
				Config.chanelId == ConfigDef.ChanelId.YouYi ||
				Config.chanelId == ConfigDef.ChanelId.GuoMei ||
				Config.chanelId == ConfigDef.ChanelId.YouLeYuan ||
				Config.chanelId == ConfigDef.ChanelId.CoolPad
				){
			Login.BackToLoginPanel();
			ThirdPlatformLogin.UnityCallSDKLogout();	
		}else if(Config.chanelId == ConfigDef.ChanelId.AnZhi || Config.chanelId == ConfigDef.ChanelId.DangLe){
			ThirdPlatformLogin.UnityCallSDKLogout();	
		}
    else if(Config.chanelId == ConfigDef.ChanelId.NineOneAndroid)
    {
      ThirdPlatformLogin.UnityCallSDKLogout();
    }
		else if(Config.chanelId == ConfigDef.ChanelId.KooHoo)
		{
		}else
		{
			ThirdPlatformLogin.UnityCallSDKLogout();	
		}
		
	}
	
	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
        AudioManager.PlaySecondLevelBtnAudio();
        // In this file, only this handler calls SaveAudioVolume; closing or hiding by other routes
        // does not persist the toggles.
        Close();
		AudioManager.SaveAudioVolume();
	}

	public static void OnUserCenterBtnClicked(UIEventSender evtSender)
	{
        AudioManager.PlaySecondLevelBtnAudio();
        if(Login.IsSolsavoLogin()){
			// A Solsavo login has no SDK user centre, so only a "not yet available" tip is shown.
			TinyTip.Instance().SetTip("该功能暂时未开放，敬请期待！");
		}else{
			ThirdPlatformLogin.UnityCallSDKUserCenter();
		}

	}

	public static void OnEffectVolumeClicked(UIEventSender evtSender)
	{
        AudioManager.PlaySecondLevelBtnAudio();
        // The marker's visible state, not AudioManager's volume, decides the toggle. A checked
        // marker mutes to 0, and an unchecked one restores 1f. A slider level of 0.4 therefore
        // becomes 1 after two clicks.
        if (effectvolumecheck.transform.parent.Find("check").gameObject.activeSelf)
        {
            effectvolumecheck.transform.parent.Find("check").gameObject.SetActive(false);
            AudioManager.SetEffectAudioVolume(0);

        }
        else
        {
            effectvolumecheck.transform.parent.Find("check").gameObject.SetActive(true);
            AudioManager.SetEffectAudioVolume(1f);
        }
	}
	
    public static void OnBgVolumeClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // Works like the effect toggle, but acts on the background marker and volume.
        if (bgvolumecheck.transform.parent.Find("check").gameObject.activeSelf)
        {
            bgvolumecheck.transform.parent.Find("check").gameObject.SetActive(false);
            AudioManager.SetBgAudioVolume(0);
        }
        else
        {
            bgvolumecheck.transform.parent.Find("check").gameObject.SetActive(true);
            AudioManager.SetBgAudioVolume(1f);

        }


    }
	#endregion
}
