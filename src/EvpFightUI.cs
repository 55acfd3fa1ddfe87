/*
 * Builds, updates and removes five NGUI screens for a level-based battle mode: a main panel with
 * rankings, rewards and action buttons, a pre-battle panel with a countdown, an in-battle panel
 * with a progress percentage, and win and loss result panels. Each screen is created from a prefab
 * path under the StretchPanel, and its root Transform is kept in a static field. The update and
 * Destroy methods check that field before touching the screen, and the Destroy methods set it back
 * to null afterwards. The ById methods read per-level rewards and soldier lists from EvpBaseInfo
 * and pass them to the matching Init method, which fills the labels and registers the click
 * callbacks it was given. Clear destroys every open screen at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Start and Update are empty and every working member is static, so callers use the class without
/// needing a scene instance.
/// </summary>
public class EvpFightUI : MonoBehaviour
{
    /// <summary>
    /// Root of the main panel. It is null until InitEvpWnd creates it and again after
    /// DestroyEvpWnd, and the other main-panel methods do nothing while it is null.
    /// </summary>
    private static Transform EvpFight;
    private static string EvpFight_UIPATH = "UI/Panels/EvpUI";

    /// <summary>
    /// Cached by InitEvpWnd and written only by UpdateCountdown. It is not cleared when the panel
    /// is destroyed, but Unity's null check treats a destroyed label as null.
    /// </summary>
    private static UILabel Countdown;

    private static Transform EvpFightStart;		//war_chief　战争酋长按钮界面
    private static string EvpFightStart_UIPATH = "UI/Panels/EvpStart";	

    private static Transform EvpFightEndWin;	//战争酋长胜利界面
    private static string EvpFightEndWin_UIPATH = "UI/Panels/EvpEndWin";

    private static Transform EvpFightEndLost;	//战争酋长失败界面
    private static string EvpFightEndLost_UIPATH = "UI/Panels/EvpEndLost";

    private static Transform EvpFighting;		//战争酋长战斗中界面
    private static string EvpFighting_UIPATH = "UI/Panels/EvpFighting";
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    /// <summary>
    /// Works out which level's soldiers and rewards to show and hands them to InitEvpWnd. The first
    /// reward set is for the next level to play. The second set is for one past the best level
    /// reached, capped at the table size from EvpBaseInfo.GetCount.
    /// </summary>
    public static void InitEvpWndById(UIEventManager.UIEventCallback playBtnCb, UIEventManager.UIEventCallback directionsBtnCb, UIEventManager.UIEventCallback directionsBgCb, UIEventManager.UIEventCallback closeBtnCb, UIEventManager.UIEventCallback resetBtnCb, List<object> paihang, int mycurlevel, int maxlevel, int mymaxlevel)
    {
        int _count = EvpBaseInfo.GetCount();        
        // Next level is mycurlevel + 1 unless the player is already on the last level. For
        // example, cur 3 and max 10 give level 4, while cur 10 and max 10 stay at 10. The
        // best-record level is mymaxlevel + 1 capped at GetCount(), so mymaxlevel 5 with a count
        // of 5 gives 5.
        InitEvpWnd(playBtnCb, directionsBtnCb, directionsBgCb, closeBtnCb, resetBtnCb, paihang, mycurlevel, maxlevel, mymaxlevel,
                   EvpBaseInfo.GetSoldierMap(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1),
                   EvpBaseInfo.GetMineral(mycurlevel == maxlevel ? maxlevel : mycurlevel+1),
                   EvpBaseInfo.GetGas(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1),
                   EvpBaseInfo.GetDark(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1),
                   EvpBaseInfo.GetGold(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1),
                   EvpBaseInfo.GetMineral(mymaxlevel + 1 > EvpBaseInfo.GetCount() ? EvpBaseInfo.GetCount() : mymaxlevel + 1),
                   EvpBaseInfo.GetGas(mymaxlevel + 1 > EvpBaseInfo.GetCount() ? EvpBaseInfo.GetCount() : mymaxlevel + 1),
                   EvpBaseInfo.GetDark(mymaxlevel + 1 > EvpBaseInfo.GetCount() ? EvpBaseInfo.GetCount() : mymaxlevel + 1),
                   EvpBaseInfo.GetGold(mymaxlevel + 1 > EvpBaseInfo.GetCount() ? EvpBaseInfo.GetCount() : mymaxlevel + 1));

    }

    public static void InitEvpWnd(UIEventManager.UIEventCallback playBtnCb, UIEventManager.UIEventCallback directionsBtnCb, UIEventManager.UIEventCallback directionsBgCb, UIEventManager.UIEventCallback closeBtnCb, UIEventManager.UIEventCallback resetBtnCb, List<object> paihang, int mycurlevel, int maxlevel, int mymaxlevel ,Dictionary<object,object> soldierlist,int curjljing,int curjlgas,int curjldark,int curjlgold,int curmaxjljing,int curmaxjlgas,int curmaxjldark,int curmaxjlgold)
    {
        // Creation happens only on the first call. Later calls reuse the existing panel, refresh
        // its labels and register the callbacks again.
        if(!EvpFight)
        {
            // The panel is created only if the host panel for the current entry mode exists and is
            // active in the hierarchy. Otherwise the method returns with nothing drawn. If
            // onEvpActive matches neither mode, creation goes ahead without a host check.
            if(EvpCtrl.onEvpActive == EvpCtrl.EvpMainMenuActive) 
            {
                // 主基地开始战争.
                if (!GameObject.Find("UIRoot/Camera/Stretch/StretchPanel/InfoPanel")) 
                {
                    return;
                }
                else
                {
                    if (!GameObject.Find("UIRoot/Camera/Stretch/StretchPanel/InfoPanel").activeInHierarchy)
                    {
                        return;
                    }
                }
            }
            else if (EvpCtrl.onEvpActive == EvpCtrl.EvpFightChooseActive)
            {

                // 主基地攻击面板开始战争.
                if(!GameObject.Find("UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel"))
                {
                    return;
                }
                else
                {
                    if(!GameObject.Find("UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel").activeInHierarchy)
                    {
                        return;
                    }
                }
            }
            // The third argument names the new object. The returned Transform becomes the root
            // that every later Find in this class starts from.
            EvpFight = UIManager.InstantiateToParent(EvpFight_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpUI");
            // A best level of 0 opens the directions overlay. This happens only when the panel is
            // first created, not on a refresh.
            if (mymaxlevel == 0)
            {
                EvpWndShowDirection(true);
            }
        }

        // The panel is activated only when EvpCtrl.isactive is set. Otherwise it keeps whatever
        // active state it already had or was instantiated with.
        if (EvpCtrl.isactive)
        {
            EvpFight.gameObject.SetActive(true);
        }

        // Draws the ranking only if the panel exists, which is guaranteed here because creation
        // has just happened or the earlier early returns were taken.
        EvpWndSetRanking(paihang);

		// Fills at most six soldier slots, item0 to item5. The order comes from the dictionary's
		// key enumeration. Slots beyond the list length are left untouched, so on a refresh with
		// fewer soldiers they can keep earlier content.
		if(soldierlist.Count > 0)
		{
			int ch = 0;
			foreach(object key in soldierlist.Keys)
			{
				if(ch  >= 6)
					break;
				
				// Each key is used as the icon's sprite name, so it must be a string. Each value
				// must be an object array whose element 0 is the star count and element 1 is the
				// quantity. Convert.ToInt32 accepts any boxed numeric type for both.
				object[] temp = (object[]) soldierlist[key];
				EvpFight.Find(string.Format("main/main/table/item{0}/icon",ch)).gameObject.SetActive(true);
				EvpFight.Find(string.Format("main/main/table/item{0}/num",ch)).gameObject.SetActive(true);
				EvpFight.Find(string.Format("main/main/table/item{0}/star",ch)).gameObject.SetActive(true);
                EvpFight.Find(string.Format("main/main/table/item{0}/sprite", ch)).gameObject.SetActive(true);
                // The slot's "main" child is hidden as soon as the slot holds a soldier. Its icon,
                // count, star and sprite children are shown instead.
                EvpFight.Find(string.Format("main/main/table/item{0}/main", ch)).gameObject.SetActive(false);
				EvpFight.Find(string.Format("main/main/table/item{0}/icon",ch)).gameObject.GetComponent<UISprite>().spriteName = (string)key;
				EvpFight.Find(string.Format("main/main/table/item{0}/star",ch)).gameObject.GetComponent<UILabel>().text = Convert.ToInt32(temp[0]).ToString();
				EvpFight.Find(string.Format("main/main/table/item{0}/num",ch)).gameObject.GetComponent<UILabel>().text = Convert.ToInt32(temp[1]).ToString();
				ch++;
			}
		} 

        // Shows progress as cleared over total, for example "3/10". The label below shows the next
        // level using the same rule as InitEvpWndById.
        EvpFight.Find("main/main/guan").GetComponent<UILabel>().text = string.Format("{0}/{1}", mycurlevel, maxlevel);
        EvpFight.Find("main/main/level").GetComponent<UILabel>().text = (mycurlevel == maxlevel ? maxlevel : mycurlevel + 1).ToString();
        EvpFight.Find("main/main/jing").GetComponent<UILabel>().text = curjljing.ToString();
        EvpFight.Find("main/main/gas").GetComponent<UILabel>().text = curjlgas.ToString();
        EvpFight.Find("main/main/dark").GetComponent<UILabel>().text = curjldark.ToString();
        EvpFight.Find("main/main/gold").GetComponent<UILabel>().text = curjlgold.ToString();

        // The "prefect" group shows the best level reached and its reward values. The jiangli
        // level label shows the same capped mymaxlevel + 1 that InitEvpWndById used to look those
        // rewards up.
        EvpFight.Find("main/prefect/level").GetComponent<UILabel>().text = mymaxlevel.ToString();
        EvpFight.Find("main/main/jiangli/level").GetComponent<UILabel>().text = (mymaxlevel + 1 > EvpBaseInfo.GetCount() ? EvpBaseInfo.GetCount() : mymaxlevel + 1).ToString();
        EvpFight.Find("main/prefect/jing").GetComponent<UILabel>().text = curmaxjljing.ToString();
        EvpFight.Find("main/prefect/gas").GetComponent<UILabel>().text = curmaxjlgas.ToString();
        EvpFight.Find("main/prefect/dark").GetComponent<UILabel>().text = curmaxjldark.ToString();
        EvpFight.Find("main/prefect/gold").GetComponent<UILabel>().text = curmaxjlgold.ToString();

        // Each button follows the same pattern. It gets a UIEventSender component if it lacks one,
        // then its callback is registered under the button's full hierarchy path. A missing button
        // is skipped rather than failing.
        if (EvpFight.Find("main/play"))
        {
            UIEventSender _sender = EvpFight.Find("main/play").gameObject.GetComponent<UIEventSender>();
            if(!_sender)
            {
                EvpFight.Find("main/play").gameObject.AddComponent<UIEventSender>();
            }
            // Registration happens whether or not the event is running. The button is then shown
            // only when EvpLimit.Instance exists and its status is Enabled, so a missing limit
            // instance hides it.
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("main/play")), playBtnCb);
            // 活动未开启按扭无效．
            EvpFight.Find("main/play").gameObject.SetActive(EvpLimit.Instance!=null && EvpLimit.Instance.Status == EvpStatus.Enabled);
        }

        if (EvpFight.Find("main/direction"))
        {
            UIEventSender _sender = EvpFight.Find("main/direction").gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                EvpFight.Find("main/direction").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("main/direction")), directionsBtnCb);
        }

        if (EvpFight.Find("main/close"))
        {
            UIEventSender _sender = EvpFight.Find("main/close").gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                EvpFight.Find("main/close").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("main/close")), closeBtnCb);
        }

        // The reset button gets its callback but is hidden right away. The mycurlevel branch
        // further down hides it again in both cases, so it never shows from this method.
        if (EvpFight.Find("main/reset"))
        {
            UIEventSender _sender = EvpFight.Find("main/reset").gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                EvpFight.Find("main/reset").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("main/reset")), resetBtnCb);
            EvpFight.Find("main/reset").gameObject.SetActive(false);
        }

        // The background and the close button of the directions overlay share one callback. The
        // close button is registered only when the background exists, and it is looked up without
        // a null check.
        if (EvpFight.Find("directions/bg"))
        {
            UIEventSender _sender = EvpFight.Find("directions/bg").gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                EvpFight.Find("directions/bg").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("directions/bg")), directionsBgCb);
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("directions/close")), directionsBgCb);
            
        }

        
        if(mycurlevel == 0)
        {
            EvpFight.transform.Find("main/reset").gameObject.SetActive(false);

        }
        else
        {
            EvpFight.transform.Find("main/reset").gameObject.SetActive(false);
        }


        // The ranking scroll view renders through a UIViewport whose source camera is taken from
        // the scene object named "Camera". Its camera component is read through the legacy camera
        // property.
        GameObject _viewCamera = EvpFight.transform.Find("main/table/ScrollViewCamera").gameObject;
        _viewCamera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
        // Caches the countdown label, which UpdateCountdown fills in on later calls.
        Countdown = EvpFight.Find("main/Countdown").GetComponent<UILabel>();

    }

    /// <summary>
    /// Returns true when the panel exists and its active state was set. Returns false when there is
    /// no panel, so callers can tell whether it still needs creating.
    /// </summary>
    public static bool EvpWndSetActive(bool active) 
    {
        if(EvpFight)
        {
            EvpFight.gameObject.SetActive(active);

            return true;
        }

        return false;
    }


    /// <summary>
    /// Does nothing before the panel exists. The "directions" child is assumed to be present.
    /// </summary>
    public static void EvpWndShowDirection(bool active)
    {
        if(EvpFight)
        {
            EvpFight.Find("directions").gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Shows up to ten ranking rows. Each entry must be a list of objects whose element 2 is the
    /// name string and element 1 is a level number. Rows beyond the list length are not hidden.
    /// </summary>
    public static void EvpWndSetRanking(List<object> paihang)
    {
        if(EvpFight)
        {          

            if(paihang.Count > 0)
            {
                int ch = 0;
                foreach(object obj in paihang)
                {
                    if(ch >= 10)
                        break;

                    List<object> temp = (List<object>)obj;
                    EvpFight.Find(string.Format("main/table/item{0}",ch)).gameObject.SetActive(true);
                    EvpFight.Find(string.Format("main/table/item{0}/name",ch)).gameObject.GetComponent<UILabel>().text = (string)temp[2];
                    EvpFight.Find(string.Format("main/table/item{0}/level",ch)).gameObject.GetComponent<UILabel>().text = Convert.ToInt32(temp[1]).ToString();
                  
                    ch++;
                }

                // The delayed show on every FightChooseEffect under the panel runs only when at
                // least one ranking entry was given. An empty list leaves those effects unchanged.
                FightChooseEffect[] _fightChoose = EvpFight.GetComponentsInChildren<FightChooseEffect>();
                foreach(FightChooseEffect _chooseItems in _fightChoose)
                {
                    _chooseItems.DelayShow(true);
                }  
            }
        }
    }

    /// <summary>
    /// Destroys the panel's game object and clears the field, so the next InitEvpWnd builds it
    /// again and repeats the host-panel check.
    /// </summary>
    public static void DestroyEvpWnd()
    {
        if(EvpFight)
        {
            Destroy (EvpFight.gameObject);
            EvpFight = null;

        }
    }

    /// <summary>
    /// Looks up rewards and soldiers for the given level itself, then passes them on to
    /// InitEvpWaitWnd.
    /// </summary>
    public static void InitEvpWaitWndById(UIEventManager.UIEventCallback pauseBtnCb, UIEventManager.UIEventCallback startBtnCb, int level)
    {
        // 改为玩家的进度进行选择.
        int _mineral = EvpBaseInfo.GetMineral(level);
        int _gas = EvpBaseInfo.GetGas(level);
        int _dark = EvpBaseInfo.GetDark(level);
        int _gold = EvpBaseInfo.GetGold(level);
        Dictionary<object,object> _soldierMap = EvpBaseInfo.GetSoldierMap(level);             

        InitEvpWaitWnd(pauseBtnCb, startBtnCb, level, _soldierMap, _mineral, _gas, _dark, _gold);

    }
    /// <summary>
    /// Instantiates a new pre-battle panel on every call without checking for an existing one. Only
    /// the latest instance is reachable through EvpFightStart.
    /// </summary>
    public static void InitEvpWaitWnd(UIEventManager.UIEventCallback pauseBtnCb, UIEventManager.UIEventCallback startBtnCb, int level, Dictionary<object, object> soldierlist, int mineral, int gas, int dark, int gold)
	{
		EvpFightStart = UIManager.InstantiateToParent(EvpFightStart_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpFightStart");
       
		Transform _icons = EvpFightStart.Find("SoldierUsedList");
		UILabel _levelLabel = EvpFightStart.Find("level").GetComponent<UILabel>();
		UILabel _mineralLabel = EvpFightStart.Find("jing").GetComponent<UILabel>();
		UILabel _gasLabel = EvpFightStart.Find("gas").GetComponent<UILabel>();
		UILabel _darkLabel = EvpFightStart.Find("dark").GetComponent<UILabel>();
		UILabel _goldLabel = EvpFightStart.Find("gold").GetComponent<UILabel>();
		UILabel _timeLabel = EvpFightStart.Find("time").GetComponent<UILabel>();


		_levelLabel.text = level.ToString();              
		_mineralLabel.text = mineral.ToString();  
		_gasLabel.text = gas.ToString();          
		_darkLabel.text = dark.ToString();         
		_goldLabel.text = gold.ToString();         
		// The countdown text starts at "30". ModifyEvpWaitWndLeftTime replaces it afterwards.
		_timeLabel.text = "30";         


        Transform _pauseBtn = EvpFightStart.Find("returnhome");
        if (_pauseBtn)
        {
            UIEventSender _sender = _pauseBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _pauseBtn.gameObject.AddComponent<UIEventSender>();
            }
            // Unlike the main panel, both callbacks are registered with the level and 1 as extra
            // arguments. The handler therefore receives the level without reading any state here.
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_pauseBtn), pauseBtnCb, level, 1);
        }

        Transform _startBtn = EvpFightStart.Find("play");
        if (_startBtn)
        {
            UIEventSender _sender = _startBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _startBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_startBtn), startBtnCb, level, 1);
        }

        // Uses the same six-slot layout and value format as the main panel, under the "table"
        // path. The "sprite" child is not toggled here.
        if(soldierlist.Count > 0)
        {
            int ch = 0;
            foreach(object key in soldierlist.Keys)
            {
                if(ch  >= 6)
                    break;

                object[] temp = (object[]) soldierlist[key];
                EvpFightStart.Find(string.Format("table/item{0}/icon",ch)).gameObject.SetActive(true);
                EvpFightStart.Find(string.Format("table/item{0}/num",ch)).gameObject.SetActive(true);
                EvpFightStart.Find(string.Format("table/item{0}/star",ch)).gameObject.SetActive(true);
                EvpFightStart.Find(string.Format("table/item{0}/main",ch)).gameObject.SetActive(false);
                EvpFightStart.Find(string.Format("table/item{0}/icon",ch)).gameObject.GetComponent<UISprite>().spriteName = (string)key;
                EvpFightStart.Find(string.Format("table/item{0}/star",ch)).gameObject.GetComponent<UILabel>().text = Convert.ToInt32(temp[0]).ToString();
                EvpFightStart.Find(string.Format("table/item{0}/num",ch)).gameObject.GetComponent<UILabel>().text = Convert.ToInt32(temp[1]).ToString();
                ch++;
            }
        } 

    }

    /// <summary>
    /// Each lookup is checked, so a missing panel, time child or label leaves the call with no
    /// effect.
    /// </summary>
    public static void ModifyEvpWaitWndLeftTime(int time)
    {
        if(!EvpFightStart)
            return;

        Transform _t = EvpFightStart.Find("time");
        if(_t)
        {
            UILabel _timeLabel = _t.GetComponent<UILabel>();
            if(_timeLabel)
            {
                _timeLabel.text = time.ToString();
            }
        }
    }

    /// <summary>
    /// Clears the field so ModifyEvpWaitWndLeftTime becomes a no-op once the panel is gone.
    /// </summary>
    public static void DestroyEvpWaitWnd()
    {
        if(EvpFightStart)
        {
            Destroy (EvpFightStart.gameObject);
            EvpFightStart = null;
        }
    }

    /// <summary>
    /// Fills the victory reward numbers from the level's EvpBaseInfo entries.
    /// </summary>
    public static void InitEvpEndWinWndById(UIEventManager.UIEventCallback certainBtnCb, UIEventManager.UIEventCallback homeBtnCb, UIEventManager.UIEventCallback nextBtnCb, int level)
    {
        int _mineral = EvpBaseInfo.GetMineral(level);
        int _gas = EvpBaseInfo.GetGas(level);
        int _dark = EvpBaseInfo.GetDark(level);
        int _gold = EvpBaseInfo.GetGold(level);
        InitEvpEndWinWnd(certainBtnCb, homeBtnCb, nextBtnCb, level, _mineral, _gas, _dark, _gold);
    }
    public static void InitEvpEndWinWnd(UIEventManager.UIEventCallback certainBtnCb, UIEventManager.UIEventCallback homeBtnCb, UIEventManager.UIEventCallback nextBtnCb, int level, int mineral, int gas, int dark, int gold)
    {
        EvpFightEndWin = UIManager.InstantiateToParent(EvpFightEndWin_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpFightEndWin");

        UILabel _mineralLabel = EvpFightEndWin.Find("detail/jing").GetComponent<UILabel>();
        UILabel _gasLabel = EvpFightEndWin.Find("detail/gas").GetComponent<UILabel>();
        UILabel _darkLabel = EvpFightEndWin.Find("detail/dark").GetComponent<UILabel>();
        UILabel _goldLabel = EvpFightEndWin.Find("detail/gold").GetComponent<UILabel>();
        _mineralLabel.text = mineral.ToString();
        // Each label's NGUI text state is updated right after its text changes. This happens while
        // the detail group is about to be hidden.
        _mineralLabel.UpdateNGUIText();
        _gasLabel.text = gas.ToString();
        _gasLabel.UpdateNGUIText();
        _darkLabel.text = dark.ToString();
        _darkLabel.UpdateNGUIText();
        _goldLabel.text = gold.ToString();
        _goldLabel.UpdateNGUIText();


        // The background gets a UIEventSender, but no click callback is registered for it here.
        Transform _bg = EvpFightEndWin.Find("bg");
        if (_bg)
        {
            UIEventSender _sender = _bg.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _bg.gameObject.AddComponent<UIEventSender>();
            }
        }

        Transform _nextBtn = EvpFightEndWin.Find("nextbtn");
        if (_nextBtn)
        {
            UIEventSender _sender = _nextBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _nextBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_nextBtn), nextBtnCb, level, 1);
            // The next and home buttons are registered and then hidden. InitEvpEndWinWndEffect1
            // shows them again after the delay.
            _nextBtn.gameObject.SetActive(false);
        }

        Transform _homeBtn = EvpFightEndWin.Find("returnhome");
        if (_homeBtn)
        {
            UIEventSender _sender = _homeBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _homeBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_homeBtn), homeBtnCb, level, 1);
            _homeBtn.gameObject.SetActive(false);
        }
    
        Transform _detail = EvpFightEndWin.Find("detail");
        _detail.gameObject.SetActive(false);

        // Both timers run after this method returns. The detail group appears at 1.3 seconds and
        // the buttons at 1.5 seconds, even though the buttons' timer is started first.
        TimeManager.RunAfterTime(1.5f,InitEvpEndWinWndEffect1);
        TimeManager.RunAfterTime(1.3f,InitEvpEndWinWndEffect2);
    }

    /// <summary>
    /// Runs from the 1.5 second timer. The null check covers the case where the win panel was
    /// destroyed before the timer fired.
    /// </summary>
    public static void InitEvpEndWinWndEffect1(System.Object args)
    {
        if(EvpFightEndWin)
        {
            Transform _nextBtn = EvpFightEndWin.Find("nextbtn");
            _nextBtn.gameObject.SetActive(true);
            Transform _homeBtn = EvpFightEndWin.Find("returnhome");
            _homeBtn.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Runs from the 1.3 second timer. The detail panel is set to alpha 0 before it is activated,
    /// so it becomes active but invisible. Nothing in this class raises the alpha again.
    /// </summary>
    public static void InitEvpEndWinWndEffect2(System.Object args)
    {
        if(EvpFightEndWin)
        {
            Transform _detail = EvpFightEndWin.Find("detail");
            _detail.gameObject.GetComponent<UIPanel>().alpha = 0.0f;
            _detail.gameObject.SetActive(true);
        }
    }

    public static void DestroyEvpEndWinWnd()
    {
        if(EvpFightEndWin)
        {
            Destroy (EvpFightEndWin.gameObject);
            EvpFightEndWin = null;
        }
    }


    /// <summary>
    /// Registers the home and replay buttons with the level and 1 as extra arguments, then hides
    /// both until the timer shows them.
    /// </summary>
    public static void InitEvpEndFailWnd(UIEventManager.UIEventCallback homeBtnCb, UIEventManager.UIEventCallback restartBtnCb, int level)
    {
        EvpFightEndLost = UIManager.InstantiateToParent(EvpFightEndLost_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpFightEndLost");


        Transform _homeBtn = EvpFightEndLost.Find("returnhome");
        if (_homeBtn)
        {
            UIEventSender _sender = _homeBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _homeBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_homeBtn), homeBtnCb, level, 1);
            _homeBtn.gameObject.SetActive(false);
        }


        Transform _restartBtn = EvpFightEndLost.Find("replay");
        if (_restartBtn)
        {
            UIEventSender _sender = _restartBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _restartBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_restartBtn), restartBtnCb, level, 1);
            _restartBtn.gameObject.SetActive(false);
        }
    
        // The replay and home buttons appear 1.5 seconds after the loss panel opens.
        TimeManager.RunAfterTime(1.5f,InitEvpEndLostWndEffect1);
    }
    /// <summary>
    /// Checks that the loss panel still exists, since it may have been destroyed during the delay.
    /// </summary>
    public static void InitEvpEndLostWndEffect1(System.Object args)
    {
        if(EvpFightEndLost)
        {
            Transform _restartBtn = EvpFightEndLost.Find("replay");
            _restartBtn.gameObject.SetActive(true);
            Transform _homeBtn = EvpFightEndLost.Find("returnhome");
            _homeBtn.gameObject.SetActive(true);
        }
    }
    public static void DestroyEvpEndFailWnd()
    {
        if (EvpFightEndLost)
        {
            Destroy (EvpFightEndLost.gameObject);
            EvpFightEndLost = null;
        }
    }


    /// <summary>
    /// Registers its four buttons without extra arguments, so these handlers get no level from
    /// here.
    /// </summary>
    public static void InitEvpingWnd(UIEventManager.UIEventCallback homeBtnCb, UIEventManager.UIEventCallback repairBtnCb,UIEventManager.UIEventCallback  selectallBtnCb,UIEventManager.UIEventCallback  unselectBtnCb)
    {
        EvpFighting = UIManager.InstantiateToParent(EvpFighting_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpFighting");

        Transform _homeBtn = EvpFighting.Find("HomeBtn");
        if (_homeBtn)
        {
            UIEventSender _sender = _homeBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _homeBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_homeBtn), homeBtnCb);
        }

        Transform _repairBtn = EvpFighting.Find("RepairBtn");
        if (_repairBtn)
        {
            UIEventSender _sender = _repairBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _repairBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_repairBtn), repairBtnCb);
        }

        Transform _selectallBtn = EvpFighting.Find("selectall");
        if (_selectallBtn)
        {
            UIEventSender _sender = _selectallBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _selectallBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_selectallBtn), selectallBtnCb);
        }

        Transform _unselectBtn = EvpFighting.Find("UnselectSoldier");
        if (_unselectBtn)
        {
            UIEventSender _sender = _unselectBtn.gameObject.GetComponent<UIEventSender>();
            if (!_sender)
            {
                _unselectBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(_unselectBtn), unselectBtnCb);
        }
        // Progress always starts at "0%". ChangeEvpingDestroy updates it while the battle runs.
        EvpFighting.Find("completed/precent").gameObject.GetComponent<UILabel>().text = "0%";
    }

    /// <summary>
    /// Writes the value with a percent sign, so 45 becomes "45%". The value is not clamped. Calls
    /// made while the panel is absent are ignored.
    /// </summary>
    public static void ChangeEvpingDestroy(int percent)
    {
        if (EvpFighting)
        {
            EvpFighting.Find("completed/precent").gameObject.GetComponent<UILabel>().text = percent.ToString()+"%";
        }
    }

    public static void DestroyEvpingWnd()
    {
        if (EvpFighting)
        {
            Destroy (EvpFighting.gameObject);
            EvpFighting = null;
        }
    }
	/// <summary>
	/// Every Destroy method checks its own field, so Clear can run with any mix of screens open or
	/// none at all.
	/// </summary>
	public static void Clear()
	{
		DestroyEvpWnd();
		DestroyEvpWaitWnd();
		DestroyEvpEndWinWnd();
		DestroyEvpEndFailWnd();
		DestroyEvpingWnd();
	}

    /// <summary>
    /// Has no timer of its own, so the label changes only when this method is called. Each call
    /// recomputes the time left from the server clock.
    /// </summary>
    public static void UpdateCountdown()
    {
        // Returns without changing the label when there is no panel label, no limit instance, or
        // an end time of 0.
        if (Countdown == null || EvpLimit.Instance == null || EvpLimit.Instance.endTime == 0)
        {
            return;
        }
        // The remaining seconds are the end time minus the server time. For example, an end time
        // of 1000 and a server time of 940 leave 60, which UtilMath.FormatCdTime turns into
        // display text.
        int _left = EvpLimit.Instance.endTime - TimeManager.GetServerTime();
        if (_left <= 0)
        {
            // Once the end time has passed, the label is emptied rather than showing zero or a
            // negative value.
            Countdown.text = string.Empty;
            return;
        }
        // The formatted time is wrapped in NGUI color markup so that only the number is colored.
        Countdown.text = string.Format("活动结束倒计时： [FF0000]{0}[-]", UtilMath.FormatCdTime(_left));
    }
}
