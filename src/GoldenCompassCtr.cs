/*
 * Drives a spinning-wheel lottery over TotalCoutn slots. While enabled, Update moves a highlight
 * flag around the slots, first every frame and then more slowly. It stops once enough time has
 * passed and the highlighted slot holds the reward id read from GoldenCompass.rewardId. The stop
 * opens a result dialog, whose callback resets the timing and may start another purchase. InitIcon
 * fills the slot icons from reward data, ShowTen reveals a batch of results one by one, and the
 * static Instance lets other code reach the live wheel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoldenCompassCtr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; a destroyed component compares equal to null in Unity, which ShowTen checks
	/// before each reveal.
	/// </summary>
	public static GoldenCompassCtr Instance;
	
	UILabel buyWayL;
	
	UILabel buyCostL;
	
	int speed;
	
	GameObject oldObj;
	
	public int lastSpeed = 10;
	
	int index;

	/// <summary>
	/// Slot highlight objects in slot order; SetPos walks this list in a cycle and reads each
	/// entry's parent GoldenCompassItem for its reward id.
	/// </summary>
	List<GameObject> items = new List<GameObject>();
	
	/// <summary>
	/// Whole seconds of nowTime before the wheel may stop; since nowTime starts at 1, stopping is
	/// allowed after about 3 seconds of spinning.
	/// </summary>
	private int totalTime = 4;
	
	/// <summary>
	/// Seconds since the spin started, offset by 1; its integer part selects the frame interval in
	/// Update.
	/// </summary>
	private float nowTime = 1f;
	
	public static int TotalCoutn = 16;
	
	private List<GoldenCompassItem> tenItems = new List<GoldenCompassItem>();
	
	void Awake()
	{
		Instance = this;
		// Children must be named "0", "1" and so on, each with a "Flag" child; otherwise FindChild
		// returns null and this line throws.
		for (int i = 0; i < TotalCoutn; i ++)
		{
			var obj = transform.FindChild(i.ToString()).FindChild("Flag").gameObject;
			items.Add(obj);
			obj.SetActive(false);
		}
		
		index = Random.Range(0, 15);
		// Update stays off until SetEnable(true) starts a spin.
		enabled = false;
		
		buyCostL = transform.parent.FindChild("BuyCost").GetComponent<UILabel>();
		
		buyWayL = transform.parent.FindChild("BuyWay").GetComponent<UILabel>();
	}
	
	//设置相关按钮的名字
	public void SetButInfo(string info)
	{
		if (buyCostL)
		{
			buyCostL.text = info;
		}
	}
	
	/// <summary>
	/// Gets the reward index.
	/// </summary>
	public void GetRewardIndex()
	{
		// The lookup runs in a coroutine that first waits for the end of the frame.
		StartCoroutine("OnGetRewardIndex");
	}
	
	public IEnumerator OnGetRewardIndex()
	{
		yield return new WaitForEndOfFrame();
		
		int len = items.Count;
		
		for (int i = 0; i < len; i ++)
		{
			GoldenCompassItem tempSp = items[i].transform.parent.GetComponent<GoldenCompassItem>();
			// There is no break, so every slot holding the winning id triggers the panel call with
			// its own index.
			if (tempSp && tempSp.rewardId == GoldenCompassCtr.GetRewardId())
			{
				//设置按钮【领取】为灰
				LoginReward.SetRewardBtEnable(false);
				LoginReward.EnableBaoCangPanel(true, i);
			}
		}
	}
	
	public void InitIcon(Dictionary<string, object> lotteryInfo)
	{
		int childIndex = 0;
		// Slots are filled in dictionary key order, so the n-th key goes to child "n"; each key is
		// a reward id as text, and its value is a list whose first entry is the title.
		foreach (string key in lotteryInfo.Keys)
		{
			GameObject item = transform.FindChild(childIndex ++ + "").gameObject;
			GoldenCompassItem gItem = item.transform.GetComponent<GoldenCompassItem>();
			
			UISprite sprite = item.GetComponent<UISprite>();
			items.Add(item);
			List<object> iconInfo = (List<object>)lotteryInfo[key];
			
			int rewardId = System.Convert.ToInt32(key);
			List<object> icons = LoginReward.GetRewardValue(rewardId);
			gItem.SetItemValue(icons, (string)iconInfo[0]);
		
			//可能要从DB取
			object[] atlasList = (object[])LoginRewardData.GetValueByKey(rewardId, "iconAtlas");
			string atlasName = atlasList[0].ToString();
			
			//暂时按照名字加载
			GameObject atlas = AssetManager.GetAsset("Atlas/" + atlasName + ".prefab") as GameObject;
			sprite.atlas = atlas.GetComponent<UIAtlas>();
			
			//可能要从DB取
			object[] sprList = (object[])LoginRewardData.GetValueByKey(rewardId, "iconName");
			string sprName = sprList[0].ToString();
			sprite.spriteName = sprName;
			
			item.SetActive(true);
		}
		
		// Rerolls the starting slot so the next spin begins at a random position.
		index = Random.Range(0, 15);
	}
	
	//十连的开箱子显示
	public void TenBoxShow(List<object> rewardIdList, Transform showTr, Dictionary<string, object> lotteryInfo)
	{
		StartCoroutine(ShowTen(rewardIdList, showTr, lotteryInfo));
	}
	
	//异步十连显示
	IEnumerator ShowTen(List<object> rewardIdList, Transform showTr, Dictionary<string, object> lotteryInfo)
	{
		showTr.gameObject.SetActive(true);
		
		Transform listTr = UtilUnity.FindChild(showTr, "ItemList");
		
		Transform item = UtilUnity.FindChild(showTr, "Item");
		tenItems.Clear();
		// Reuses an existing "Item_i" when there is one and clones the "Item" template otherwise,
		// so repeated ten-draws keep one child per result.
		for (int i = 0; i < rewardIdList.Count; i ++)
		{
			Transform tr = UtilUnity.FindChild(listTr, "Item_" + i);
			GameObject clone = null;
			if (tr == null)
			{
				clone = Instantiate(item.gameObject) as GameObject;
				clone.transform.parent = listTr;
				clone.transform.localScale = Vector3.one;
				clone.name = "Item_" + i;
			}
			else
			{
				clone = tr.gameObject;
			}
			
			GoldenCompassItem goldenItem = GoldenCompassItem.Get(clone);
			goldenItem.ResetItemValueToBox();
			tenItems.Add(goldenItem);
		}
		// The template stays hidden so that only result items show in the grid.
		item.gameObject.SetActive(false);
		
		listTr.GetComponent<UIGrid>().repositionNow = true;
		
		// Waits one frame so the grid repositions before the reveal effects start.
		yield return 0;
		
		// Reveals run from the last result to the first, each after a 2 second shake; if the wheel
		// instance has been destroyed, the remaining entries are skipped without waiting.
		for (int i = rewardIdList.Count - 1; i >= 0; i --)
		{
			int rewardId = System.Convert.ToInt32(rewardIdList[i]);
			
			//如果shop界面没有销毁
			if (GoldenCompassCtr.Instance != null)
			{
				//缩放抖动
				tenItems[i].ShowTenBuyEffect();
				
				yield return new WaitForSeconds (2f);
				
				// lotteryInfo is keyed by the reward id as text, the same keys InitIcon reads.
				List<object> titles = (List<object>)lotteryInfo[rewardId + ""];
				
				List<object> iconInfo = LoginReward.GetRewardValue(rewardId);
				
				tenItems[i].SetItemValue(iconInfo, titles[0].ToString());
				
				UISprite sprite = tenItems[i].GetComponent<UISprite>();
				
				//可能要从DB取
				object[] atlasList = (object[])LoginRewardData.GetValueByKey(rewardId, "iconAtlas");
				string atlasName = atlasList[0].ToString();
				
				//暂时按照名字加载
				GameObject atlas = AssetManager.GetAsset("Atlas/" + atlasName + ".prefab") as GameObject;
				sprite.atlas = atlas.GetComponent<UIAtlas>();
				
				//可能要从DB取
				object[] sprList = (object[])LoginRewardData.GetValueByKey(rewardId, "iconName");
				string sprName = sprList[0].ToString();
				sprite.spriteName = sprName;
				
				string tips = GoldenCompass.GetBuyWayInfo() +"\n恭喜你获得[00ff00]" + LoginRewardDataInfo.GetRewardTipsById(rewardId) + "[-]";
				TinyTip.ShowTips(tips);
			}
		}
		
		GameObject closeTen = UtilUnity.FindChild(showTr, "CloseBuyTenBtn").gameObject;
		UIEventListener.Get(closeTen).onClick = GoldenCompass.CloseBuyTenShow;
		// The close button is wired and the flag cleared only after every reveal has finished.
		GoldenCompass.canTenBuyShowOn = false;
	}	//弹出十连
	
	
	void Update()
	{
		nowTime += Time.deltaTime;
		// Truncation gives the step: nowTime from 1.0 to 1.99 gives 1, 2.x gives 2, 3.x gives 3,
		// and from 4 on the last branch with lastSpeed is used.
		speed = (int)nowTime;
		
		//开始
		if (speed == 0)
		{
			if (Time.frameCount % 1 == 0)
			{
				SetPos();
			}
		}
		else if (speed > 0 && speed < 4)
		{
			// SetPos runs on every speed-th frame; with speed 3 the highlight moves on frames 3,
			// 6, 9 and so on, so the wheel slows each second.
			if (Time.frameCount % speed == 0)
			{
				SetPos();
			}
		}
		else if(Time.frameCount % lastSpeed == 0)
		{
			SetPos();
		}
	}
	
	void SetPos()
	{
		AudioManager.PlayOnce("m189");
		if (oldObj)
		{
			oldObj.SetActive(false);
		}
		
		// The post-increment shows the current slot; the index then wraps back to 0 after the last
		// slot.
		oldObj = items[index ++];
		oldObj.SetActive(true);
		
		GoldenCompassItem script = oldObj.transform.parent.GetComponent<GoldenCompassItem>();
		if (index > TotalCoutn - 1)
		{
			index = 0;
		}
		
		// Stopping needs both the minimum spin time and a match, so once stopping is allowed the
		// wheel keeps turning until it lands on the winning slot.
		if ((int)nowTime >= totalTime && GetRewardId() == script.rewardId)
		{
			AlertDialog.ShowDialog(this.OnBuySuccess, null, "成功提示", GoldenCompass.GetBuyWayInfo() + "\n恭喜你获得[00ff00]" + LoginRewardDataInfo.GetRewardTipsById(GetRewardId()) + "[-]", new string[]{"再买一次", "确定"}, AlertDialog.Style.Pay);
			// Disabling the component stops Update, which freezes the highlight on the winning
			// slot.
			enabled = false;
			
			AudioManager.PlayOnce("m188");
		}
	}
	
	/// <summary>
	/// Dialog callback; isOk is true for the "再买一次" button, which starts a new purchase only if
	/// GoldenCompass.IsCanBuy(1) allows it.
	/// </summary>
	public void OnBuySuccess(bool isOk, object args)
	{
		// Timing is reset first so a following spin starts again from the fast phase.
		ClearData();
		
		GoldenCompass.isRunningCompass = false;
		
		if (isOk && GoldenCompass.IsCanBuy(1))
		{
			
			GoldenCompass.GetC2SStarBuy();
		}
	}
	
	/// <summary>
	/// 设置粒子可不可见&&本身可不可用
	/// </summary>
	public void SetEnable(bool isEnable)
	{
		// Hides the current highlight whether the wheel is being started or stopped.
		if (oldObj)
		{
			oldObj.SetActive(false);
		}
		enabled = isEnable;
	}
	
	/// <summary>
	/// 设置启动时间
	/// </summary>
	public void ClearData()
	{
		lastSpeed = 10;
		speed = 0;
		nowTime = 1f;
	}
	
	/// <summary>
	/// 清空实例
	/// </summary>
	public static void Clear()
	{
		// Destroys only this component, not its GameObject.
		Destroy(Instance);
	}
	
	public static int GetRewardId()
	{
		return GoldenCompass.rewardId; 
	}
}
