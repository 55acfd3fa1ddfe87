/*
 * Drives a chapter and stage selection panel. Instance() creates the panel under the UI root once
 * and caches both the GameObject and its component; Clear() destroys it. InitUI stores progress
 * data on that instance, works out the starting page from the fought count and starts DoInit,
 * which builds the "fb" sub-panel, fills in the chapter text, then the ten stage nodes, then runs
 * a staggered reveal. While the panel is enabled, horizontal swipes from FingerManager page
 * through chapters via FightChooseCtrl, and ShowGift builds a reward popup for the gift picked by
 * curgift. Most methods find widgets by absolute hierarchy paths, so the panel must exist at those
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FightChoose:MonoBehaviour
{
	//单例
	private static GameObject myui;

	/// <summary>
	/// Prefab paths for the main panel, the per-chapter stage sub-panel and the reward popup.
	/// </summary>
	private static string MAIN_UI_PATH = "UI/Panels/FightChoose";
	private static string MAIN_UI_FB_PATH = "UI/Panels/FightChoose_fb";
	private static string MAIN_UI_REWARD_PATH = "UI/Panels/FightChoose_reward";
	

	/// <summary>
	/// Resets both statics along with the destroy so the next Instance() call builds a fresh panel;
	/// does nothing if no panel exists.
	/// </summary>
	public static void Clear()
	{
		if (myui)
		{	
			GameObject.Destroy(myui);
			myui = null;
			instance = null;
		}
	}

	private void Awake()
	{
	}

	private void OnEnable()
	{
		// Registered under the same key 9000 that OnDisable unregisters with, so the two pairs
		// must stay in step.
		FingerManager.RegisterEvent( FingerManager.GestureType.DragBegin, 9000, OnDragBegin);
		FingerManager.RegisterEvent( FingerManager.GestureType.DragEnd, 9000, OnDragEnd);
	}

	private void OnDisable()
	{
		FingerManager.UnregisterEvent( FingerManager.GestureType.DragBegin, 9000);
		FingerManager.UnregisterEvent( FingerManager.GestureType.DragEnd, 9000);
	}
	
	/// <summary>
	/// Expects param to be a list whose element 1 is the touch position; records it with the start
	/// time for OnDragEnd.
	/// </summary>
	private bool OnDragBegin(object param)
	{
		dragbegintime = Time.timeSinceLevelLoad;
		List<object> list = (List<object>)param;
		coorbegin = (Vector2)list[1];
		return true;
	}
	
	/// <summary>
	/// A swipe counts only if it moves more than 150 units in x within 0.5 s; e.g. start x=400, end
	/// x=600 after 0.3 s gives deltax 200 and pages via OnLeftBtnClicked. Swipes are ignored while
	/// the reward popup is showing. Every path returns true.
	/// </summary>
	private bool OnDragEnd(object param)
	{
		if(myui.transform.Find("reward") != null && myui.transform.Find("reward").gameObject.activeSelf)
		{
			return true;
		}


		if(coorbegin.x < 300)
		{
			//滑动区域太靠近左边不能滑动
			return true;
		}


		float deltatime = Time.timeSinceLevelLoad - dragbegintime;
		
		List<object> list = (List<object>)param;
		
		Vector2 coorend = (Vector2)list[1];
		
		float deltax = coorend.x - coorbegin.x;
		if(deltax > 150 && deltatime <= 0.5)
		{
			//左滑
			FightChooseCtrl.OnLeftBtnClicked(null);
		}
		else
		if(deltax < -150 && deltatime <= 0.5)
		{
			//右滑
			FightChooseCtrl.OnRightBtnClicked(null);
		}
		
		return true;
	}
	
	
	
	/// <summary>
	/// curye is the page (chapter) being shown. curfuben and maxfuben hold the fought count and
	/// maximum from InitUI, and curselectedindex holds the absolute stage number that is
	/// highlighted.
	/// </summary>
	public int curye = 1;
	public int maxye = 1;
	private int curfuben = 1;
	private int maxfuben = 60;
	public int curselectedindex = 0;
	/// <summary>
	/// Index of the chosen chapter gift (0 to 2); ShowGift uses it for the star label and the
	/// reward lookup.
	/// </summary>
	public int curgift = 0;
	/// <summary>
	/// StarMap is keyed by stage number as a string, and ChapterMap by chapter number as a string.
	/// </summary>
	private Dictionary<string, object> StarMap;
	private Dictionary<string, object> ChapterMap;

	private Vector2 coorbegin = new Vector2(0,0);
	private float dragbegintime;
	private int leftfight;

	/// <summary>
	/// Base delay before the first stage node appears in the reveal animation.
	/// </summary>
	private float starttime = 0.2f; 
	
	private static FightChoose instance;

	/// <summary>
	/// Lazily instantiates the panel and caches its component; GetInstance below returns the cached
	/// value, or null, without creating anything.
	/// </summary>
	public static FightChoose Instance()
	{
		if(instance == null)
		{
			myui = UIManager.InstantiateToParent( MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "FightChoose").gameObject;
			instance = myui.GetComponent<FightChoose>();
		}

		return instance;
	}
	
	public static FightChoose GetInstance()
	{
		return instance;
	}
	
	
	
	

	/// <summary>
	/// Expects element 0 to be a list holding a resource dictionary at [0] and an affordability
	/// flag at [1]. The first positive cost in the order cash, mine, gold, dark sets the icon and
	/// amount; if all are zero, both keep their previous values.
	/// </summary>
	public static void RefleshRandomPlayer( List<object> pvprandomplayerdata)
	{
		if(!myui)
		{
			return;
		}

		List<object> list = pvprandomplayerdata;

		List<object> itemlist = (List<object>)list[0];
		int enough = System.Convert.ToInt32(itemlist[1]);
		Dictionary<string, object> itemresource = (Dictionary<string, object>)itemlist[0];
		int cash = System.Convert.ToInt32(itemresource["cash"]);
		int mine =System.Convert.ToInt32(itemresource["mine"]);
		int gold = System.Convert.ToInt32(itemresource["gold"]);
		int dark = System.Convert.ToInt32(itemresource["dark"]);
						
		if( cash > 0 )
		{
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/icon").gameObject.GetComponent<UISprite>().spriteName = "icon_shuijing";
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/randomsearchcost").gameObject.GetComponent<UILabel>().text = cash.ToString();
		}
		else
		if( mine > 0 )
		{
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/icon").gameObject.GetComponent<UISprite>().spriteName = "icon_tianranqi";
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/randomsearchcost").gameObject.GetComponent<UILabel>().text = mine.ToString();
		}
		else
		if( gold > 0 )
		{
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/icon").gameObject.GetComponent<UISprite>().spriteName = "icon_junfei";
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/randomsearchcost").gameObject.GetComponent<UILabel>().text = gold.ToString();
		}
		else
		if(dark >0 )
		{
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/icon").gameObject.GetComponent<UISprite>().spriteName = "icon_anwuzhi";
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/randomsearchcost").gameObject.GetComponent<UILabel>().text = dark.ToString();
		}
		
		// A flag of 1 shows the cost in white, and any other value shows it in red.
		if(enough == 1)
		{
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/randomsearchcost").gameObject.GetComponent<UILabel>().color = UnityEngine.Color.white;
		}
		else
		{
			UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/randomsearchcost").gameObject.GetComponent<UILabel>().color = UnityEngine.Color.red;
		}
		
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch").gameObject.SetActive(true);
	}
	
	
	/// <summary>
	/// Stage nodes are reused per page, so a stage number maps to child fuben((n-1)%10); e.g. stage
	/// 23 maps to fuben2. The old highlight is cleared only when curselectedindex is positive.
	/// </summary>
	public void SelectIcon( int index)
	{
		GameObject main_content_View = UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/content/View").gameObject;
		GameObject oldselected = null, newselected = null;
		if(curselectedindex > 0)
		{
			//去掉原来的选择
			oldselected = main_content_View.transform.Find(string.Format("fuben{0}", (curselectedindex-1)%10)).gameObject;
			oldselected.transform.Find("scale").gameObject.SetActive(false);
		}
		if(index >= 0)
		{
			//显示新的选择
			newselected = main_content_View.transform.Find(string.Format("fuben{0}", (index-1)%10)).gameObject;
			newselected.transform.Find("scale").gameObject.SetActive(true);
			curselectedindex = index;
		}
	}
	
	
	
	/// <summary>
	/// Works only after Instance() has created the panel, because it writes through the static
	/// instance.
	/// </summary>
	public static void InitUI( int jungong, string rankname, int hasfighted, int maxfighted, Dictionary<string, object> _StarMap, Dictionary<string, object> _ChapterMap, int leftfight)
	{
		if(!myui)
		{
			return;
		}

		instance.curfuben = hasfighted;
		instance.maxfuben = maxfighted;
		instance.ChapterMap = _ChapterMap;
		instance.StarMap = _StarMap;

		
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/jungong").gameObject.GetComponent<UILabel>().text = jungong.ToString();
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/rankname").gameObject.GetComponent<UILabel>().text = rankname;
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/leftfight").gameObject.GetComponent<UILabel>().text = leftfight.ToString();

		// Page from the fought count by integer division: 23 gives (22/10)+1 = 3, 10 gives 1, and
		// 0 gives 0+1 = 1 because C# truncates toward zero.
		instance.maxye = instance.curye = (hasfighted - 1)/10 + 1;
		instance.StartCoroutine("DoInit");
	}

	/// <summary>
	/// Spreads the build over several frames. The fb sub-panel stays hidden while its labels and
	/// nodes are filled, so half-built nodes are never seen. RefleshChapter must run before
	/// InitFubenIcon.
	/// </summary>
	IEnumerator DoInit()
	{
		UIManager.InstantiateToParent( MAIN_UI_FB_PATH, "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main", "fb");
		
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb").gameObject.SetActive(false);
		yield return 1;
		
		instance.RefleshChapter();
		yield return 1;
		instance.InitFubenIcon(instance.curfuben, instance.maxfuben);
		yield return 1;
		
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb").gameObject.SetActive(true);
		
		// DoAnimation calls StopAllCoroutines, which would end this coroutine too, so it has to
		// stay the last step.
		instance.DoAnimation();
	}

	/// <summary>
	/// Assumes the reward popup has already been created by ShowGift.
	/// </summary>
	public static void HideReward()
	{
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Only chapters 1 to 6 get a numeral; any other page shows "?". The left arrow is hidden on
	/// page 1 and the right arrow on page 6.
	/// </summary>
	void RefleshChapter()
	{
		if(!myui)
		{
			return;
		}
		
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/desc").gameObject.GetComponent<UILabel>().text = FubenChapterInfo.GetChapterDesc(curye);
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/title").gameObject.GetComponent<UILabel>().text = FubenChapterInfo.GetChapterName(curye);
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/chapter").gameObject.GetComponent<UILabel>().text = string.Format("第{0}章", curye == 1 ? "一" :
							    		 							curye == 2 ? "二" :
							    		 							curye == 3 ? "三" :
							    		 							curye == 4 ? "四" :
							    		 							curye == 5 ? "五" :
							    		 							curye == 6 ? "六" : "?");
		
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/left").gameObject.SetActive(!(curye == 1));
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/right").gameObject.SetActive(!(curye == 6));
	}

	/// <summary>
	/// Page 3 covers stages 21 to 30, which fill nodes fuben0 to fuben9. Stages up to hasfighted
	/// show their stars from StarMap, so StarMap needs a key for each of them; later stages show as
	/// locked with 0 stars.
	/// </summary>
	void InitFubenIcon(int hasfighted, int maxfighted)
	{
		if(!myui)
		{
			return;
		}
		
		int fbstart = (instance.curye-1)*10 + 1;
		int fbend = instance.curye*10;
		// The gift star bar stays hidden until DoEffect2 shows it, after the reveal.
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/star").gameObject.SetActive(false);
		
		GameObject main_content_View = UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/content/View").gameObject;
		for(int i = fbstart; i <=fbend; i++)
		{
			string name = string.Format("fuben{0}", i-fbstart);
			string fubenname = FubenMapInfo.GetFubenName(i);
			string icon = FubenMapInfo.GetCitySprite(i);
			float btnposx = FubenMapInfo.GetFubenBtnPosX(i);
			float btnposy = FubenMapInfo.GetFubenBtnPosY(i);
			
			Transform fuben = main_content_View.transform.Find(name);
			if(i <= hasfighted)
			{
				int star = System.Convert.ToInt32(StarMap[i.ToString()]);
				SetFuben(fuben,star, icon, false, fubenname, btnposx, btnposy);
			}
			else
			{
				SetFuben(fuben, 0, icon, true, fubenname, btnposx, btnposy);
			}
			// Each node after the first points its arrow at the previous node.
			SetFubenFocus(fuben, i == fbstart ? null : main_content_View.transform.Find(string.Format("fuben{0}", i-fbstart-1)), i <= hasfighted ? false : true);
			
			// Highlights the last fought stage, or the last node when every stage on this page has
			// been fought. This must come after SetFuben, which clears the highlight.
			if(hasfighted == i || (i == fbend && hasfighted > fbend))
			{
				fuben.transform.Find("scale").gameObject.SetActive(true);
			}
			
			
		}
		
		// With hasfighted=23, page 3 selects 23, page 4 selects -1 (nothing fought yet), and page
		// 2 selects its last stage, 20.
		if(fbstart <= hasfighted && hasfighted <= fbend)
		{
			curselectedindex = hasfighted;
		}
		else
		if(hasfighted < fbstart)
		{
			curselectedindex = -1;
		}
		else
		if(hasfighted > fbend)
		{
			curselectedindex = fbend;
		}
	}
	
	/// <summary>
	/// Stars fill from star1 up: star=2 lights star1 and star2. The icon sprite name has its last
	/// character replaced with "1" when unlocked or "2" when locked, so icon needs at least one
	/// character.
	/// </summary>
	void SetFuben(Transform fuben, int star, string icon, bool locked, string name, float posx,float posy)
	{
		fuben.Find("star/star3").gameObject.GetComponent<UISprite>().spriteName = star>2 ? "star_01" : "star_02";
		fuben.Find("star/star2").gameObject.GetComponent<UISprite>().spriteName = star>1 ? "star_01" : "star_02";
		fuben.Find("star/star1").gameObject.GetComponent<UISprite>().spriteName = star>0 ? "star_01" : "star_02";
		fuben.Find("icon").GetComponent<UISprite>().spriteName = !locked ? icon.Substring(0, icon.Length - 1) + "1" : icon.Substring(0, icon.Length - 1) + "2";
		
		fuben.Find("fubenname").GetComponent<UILabel>().text = name;
		fuben.localPosition = new Vector3(posx, posy, 0);
		fuben.Find("scale").gameObject.SetActive(false);
	}

	/// <summary>
	/// Rotates the direction child toward the previous node and stretches its sprite to the local
	/// distance between them; nodes at (0,0) and (30,40) give height 50. Locked nodes get grey
	/// tints, a lowered name, and hidden icon and stars.
	/// </summary>
	void SetFubenFocus(Transform fuben, Transform focus, bool locked)
	{
		if(focus != null)
		{
			fuben.transform.Find("direction").gameObject.SetActive(true);
			fuben.transform.Find("direction").transform.LookAt(focus.transform, base.transform.up);
			fuben.transform.Find("direction/sprite").gameObject.GetComponent<UISprite>().height = (int)Vector3.Distance(focus.transform.localPosition, fuben.transform.localPosition);
		}
		else
		{
			fuben.transform.Find("direction").gameObject.SetActive(false);
		}
		
		fuben.transform.Find("direction/sprite").gameObject.GetComponent<UISprite>().color = !locked ?  UnityEngine.Color.white : new Color(0.5f, 0.5f, 0.5f);
		fuben.transform.Find("center").gameObject.GetComponent<UISprite>().color = !locked ?  UnityEngine.Color.white : new Color(0.5f, 0.5f, 0.5f);
		fuben.transform.Find("fubenname").gameObject.GetComponent<UILabel>().color = !locked ?  UnityEngine.Color.white : new Color(0.3176f, 0.6392f, 1.0f);
		fuben.transform.Find("fubenname").localPosition = !locked ? new Vector3(0, 75.5f, 0) : new Vector3(0, 42, 0);
		
		fuben.transform.Find("icon").gameObject.SetActive(!locked);
		fuben.transform.Find("star").gameObject.SetActive(!locked);
	}

	/// <summary>
	/// Shared counter that hands each DoEffect copy its own node index.
	/// </summary>
	int iconindex = 0;
	
	/// <summary>
	/// StopAllCoroutines cancels any reveal still running from a previous page, and also a running
	/// ShowGift. Each StartCoroutine runs DoEffect up to its first yield at once, so the ten copies
	/// take indices 0 to 9 in order.
	/// </summary>
	void DoAnimation()
	{	
		iconindex = 0;
		StopAllCoroutines();
		GameObject main_content_View = UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/content/View").gameObject;
		for(int i =0; i < 10;i++)
		{
			GameObject fuben = main_content_View.transform.Find(string.Format("fuben{0}", i)).gameObject;

			fuben.SetActive(false);
			StartCoroutine("DoEffect");
		}

		StartCoroutine("DoEffect2");
	}

	IEnumerator DoEffect()
	{	
		// Copies the index before incrementing, because the shared counter keeps changing as later
		// copies start.
		int _iconindex = iconindex;
		iconindex ++;
		// The delay uses the incremented counter: node 0 waits 0.2+0.08 = 0.28 s and node 9 waits
		// 0.2+0.8 = 1.0 s.
		yield return new WaitForSeconds(starttime + iconindex*0.08f);
		
		GameObject main_content_View = UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/content/View").gameObject;
		GameObject fuben = main_content_View.transform.Find(string.Format("fuben{0}", _iconindex)).gameObject;
		fuben.SetActive(true);
		
		// Stopping first makes the clip restart from the beginning even if it is already playing.
		fuben.animation.Stop();
		fuben.animation.Play();
	}
	
	/// <summary>
	/// Waits 1.0 s, matching the last node's reveal delay. Each chapter's reward entry is a status
	/// per gift: below 2 shows the locked box, and exactly 1 also shows the glow. ShowGift treats
	/// the same value 1 as claimable and 2 or more as claimed.
	/// </summary>
	IEnumerator DoEffect2()
	{
		yield return new WaitForSeconds(1.0f);
		
		Dictionary<string, object> chapter = (Dictionary<string, object>)ChapterMap[curye.ToString()];
		int curstar = System.Convert.ToInt32(chapter["cur"]);
		int maxstar = System.Convert.ToInt32(chapter["max"]);
		List<object> reward = (List<object>)chapter["reward"];
		bool locked1 = System.Convert.ToInt32(reward[0]) < 2;
		bool locked2 = System.Convert.ToInt32(reward[1]) < 2;
		bool locked3 = System.Convert.ToInt32(reward[2]) < 2;
		
		SetGiftLocked(locked1,locked2, locked3, curstar, maxstar,
									System.Convert.ToInt32(reward[0]) == 1, 
									System.Convert.ToInt32(reward[1]) == 1,
									System.Convert.ToInt32(reward[2]) == 1);

		if(myui)
		{
			myui.transform.Find("main/fb/star").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The three boxes at 10, 20 and 30 stars each use their own pair of closed and open sprites;
	/// the label shows current over maximum stars.
	/// </summary>
	public void SetGiftLocked(bool firstgiftlock, bool secondgiftlock, bool thirdgiftlock, int curstar, int maxstar, bool guang1, bool guang2, bool guang3)
	{
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/star/gift10star").Find("icon").gameObject.GetComponent<UISprite>().spriteName = firstgiftlock ? "box03" : "box04";
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/star/gift10star").Find("guang").gameObject.SetActive(guang1);
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/star/gift20star").Find("icon").gameObject.GetComponent<UISprite>().spriteName = secondgiftlock ? "box01" : "box02";
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/star/gift20star").Find("guang").gameObject.SetActive(guang2);
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/star/gift30star").Find("icon").gameObject.GetComponent<UISprite>().spriteName = thirdgiftlock ? "box05" : "box06";
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/star/gift30star").Find("guang").gameObject.SetActive(guang3);
		UIManager.GetUITransform( "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/fb/star/curstar").gameObject.GetComponent<UILabel>().text = string.Format("{0}/{1}", curstar, maxstar);
	}

	/// <summary>
	/// Rebuilds the panel for whatever page curye holds now, in one frame; unlike DoInit, it reuses
	/// the existing fb sub-panel.
	/// </summary>
	public void IntoYe()
	{	
		RefleshChapter();
		InitFubenIcon(curfuben, maxfuben);
		
		DoAnimation();
	}
	
	/// <summary>
	/// Creates the popup on first use and fills up to five item slots, yielding between steps. The
	/// star label is (curgift+1)*10, so curgift=1 shows 20.
	/// </summary>
	IEnumerator ShowGift()
	{	
		
		if(myui.transform.Find("reward") == null)
		{
			UIManager.InstantiateToParent( MAIN_UI_REWARD_PATH, "/UIRoot/Camera/Stretch/StretchPanel/FightChoose", "reward");
		}
		yield return 1;	
		
		
		object[] rewards = FubenChapterInfo.GetChapterReward(curye);
		
		myui.transform.Find("reward/star").gameObject.GetComponent<UILabel>().text = string.Empty + (curgift + 1)*10;
		
		int rewardId = System.Convert.ToInt32(rewards[curgift]);
		
		// The reward id from the chapter's reward list is looked up in LoginRewardData to get its
		// resource and picture entries.
		Dictionary<object, object> rwlist = (Dictionary<object,object>)LoginRewardData.GetData()[rewardId];
		
		// Hides all five slots first so slots left over from a previously shown gift don't remain.
		myui.transform.Find("reward/content/item0").gameObject.SetActive(false);
		myui.transform.Find("reward/content/item1").gameObject.SetActive(false);
		myui.transform.Find("reward/content/item2").gameObject.SetActive(false);
		myui.transform.Find("reward/content/item3").gameObject.SetActive(false);
		myui.transform.Find("reward/content/item4").gameObject.SetActive(false);
		
		yield return 1;
		int index = 0;
		// A non-empty resource array must hold at least four amounts, read in the order jing, gas,
		// gold, an; they are shown in the order jing, gas, an, gold.
		if(rwlist["resource"] != null)
		{
			object[] resource = (object[])rwlist["resource"];
			if(resource.Length > 0)
			{
				int jing = System.Convert.ToInt32(resource[0]);
				int gas = System.Convert.ToInt32(resource[1]);
				int gold = System.Convert.ToInt32(resource[2]);
				int an = System.Convert.ToInt32(resource[3]);
				
				if(jing > 0)
				{
					if(index < 5)
					{ 
						myui.transform.Find(string.Format("reward/content/item{0}", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/pic", index)).gameObject.SetActive(false);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.GetComponent<UISprite>().spriteName = "shuijing1";
						myui.transform.Find(string.Format("reward/content/item{0}/num", index)).gameObject.GetComponent<UILabel>().text = "x[00FF00]" + jing.ToString();
					}
					// index advances even when slots are full, so any entry past the fifth is
					// silently left out.
					index++;
				}
				
				yield return 1;
				if(gas > 0)
				{
					if(index < 5)
					{ 
						myui.transform.Find(string.Format("reward/content/item{0}", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/pic", index)).gameObject.SetActive(false);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.GetComponent<UISprite>().spriteName = "tianranqi1";
						myui.transform.Find(string.Format("reward/content/item{0}/num", index)).gameObject.GetComponent<UILabel>().text = "x[00FF00]" + gas.ToString();
					}
					index++;
				}
				yield return 1;
				if(an > 0)
				{
					if(index < 5)
					{ 
						myui.transform.Find(string.Format("reward/content/item{0}", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/pic", index)).gameObject.SetActive(false);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.GetComponent<UISprite>().spriteName = "qnwuzhi1";
						myui.transform.Find(string.Format("reward/content/item{0}/num", index)).gameObject.GetComponent<UILabel>().text = "x[00FF00]" + an.ToString();
					}
					index++;
				}
				yield return 1;
				if(gold > 0)
				{
					if(index < 5)
					{ 
						myui.transform.Find(string.Format("reward/content/item{0}", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/pic", index)).gameObject.SetActive(false);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.GetComponent<UISprite>().spriteName = "junfei";
						myui.transform.Find(string.Format("reward/content/item{0}/num", index)).gameObject.GetComponent<UILabel>().text = "x[00FF00]" + gold.ToString();
					}
					index++;
				}
				yield return 1;
			}
		}
		
		// Each picture entry is a pair of name and count, and fills the slots left over after the
		// resources.
		if(rwlist["picture"] != null)
		{
			object[] picture = (object[])rwlist["picture"];
			if(picture.Length > 0)
			{
				for(int i = 0; i < picture.Length;i++)
				{
					object[] pitem = (object[])picture[i];
					String picturename = (string)pitem[0];
					int picturenum = System.Convert.ToInt32(pitem[1]);					
					
					
					
					if(index < 5)
					{ 
						myui.transform.Find(string.Format("reward/content/item{0}", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/res", index)).gameObject.SetActive(false);
						myui.transform.Find(string.Format("reward/content/item{0}/pic", index)).gameObject.SetActive(true);
						myui.transform.Find(string.Format("reward/content/item{0}/pic", index)).gameObject.GetComponent<UISprite>().spriteName = "p001" + picturename;
						myui.transform.Find(string.Format("reward/content/item{0}/num", index)).gameObject.GetComponent<UILabel>().text = "x[00FF00]" + picturenum.ToString();
					}
					index++;
					yield return 1;
				}
			}
		}
		
		// The gift's status sets the claim button: 0 or less is unavailable, 1 enables claiming,
		// and anything higher shows as already claimed. The collider is disabled in both
		// non-claimable cases.
		Dictionary<string, object> chapter = (Dictionary<string, object>)ChapterMap[curye.ToString()];
		List<object> reward = (List<object>)chapter["reward"];
		
		int cangetreward = System.Convert.ToInt32(reward[curgift]);
		if(cangetreward <= 0)
		{
			myui.transform.Find("reward/GetBtn/Label").gameObject.GetComponent<UILabel>().text = "不可领取";
			myui.transform.Find("reward/GetBtn/Bg_Choosed").gameObject.GetComponent<UISprite>().spriteName = "button_04";
			myui.transform.Find("reward/GetBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		else
		if(cangetreward == 1)
		{
			myui.transform.Find("reward/GetBtn/Label").gameObject.GetComponent<UILabel>().text = "领取";
			myui.transform.Find("reward/GetBtn/Bg_Choosed").gameObject.GetComponent<UISprite>().spriteName = "button_01";
			myui.transform.Find("reward/GetBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			myui.transform.Find("reward/GetBtn/Label").gameObject.GetComponent<UILabel>().text = "已领取";
			myui.transform.Find("reward/GetBtn/Bg_Choosed").gameObject.GetComponent<UISprite>().spriteName = "button_04";
			myui.transform.Find("reward/GetBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		
		
		myui.transform.Find("reward").gameObject.SetActive(true);
	}
	

}
