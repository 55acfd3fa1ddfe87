/*
 * Drives a Unity panel for a time-limited activity in which the player gathers fragments to
 * research and train special soldiers. Open shows the panel and passes the activity bean to
 * AnalyzeUniversData. AnalyzeData regroups the raw data into spSoldierInfo, and AnalyzeUniversData
 * then builds one list button per soldier and calls ShowSoldier. ShowSoldier fills the model,
 * fragment cards and stats, then calls RefreshCost. All state is static (panel, parsed data, cost,
 * selected index, shown model), so every click handler reads what the last AnalyzeData and
 * ShowSoldier calls left behind.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class UniversSuperSoldier : MonoBehaviour{
	public const string ID = "7";
	/// <summary>
	/// Set only in Awake and cleared in Close; AnalyzeUniversData builds UI only while it is
	/// non-null.
	/// </summary>
	public static UniversSuperSoldier Instance = null;
	public static Transform myui = null;	
	/// <summary>
	/// Keyed by soldier index; each value is a two-element list: the soldier's raw data list, then
	/// its list of nine fragment entries.
	/// </summary>
	static Dictionary<int, object> spSoldierInfo = new Dictionary<int, object>();
	static Dictionary<string, object> cost = new Dictionary<string, object>();
	/// <summary>
	/// Index of the soldier shown last; the train button reads it, and Open resets it so the first
	/// soldier shows on reopen.
	/// </summary>
	static int selectedPage = 0;
	/// <summary>
	/// The one model instance kept under the pivot; its name holds the soldier id so ShowSoldier
	/// can tell whether it must be replaced.
	/// </summary>
	static GameObject model = null;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Adding the component and activating the object run Awake, which sets Instance before
	/// AnalyzeUniversData checks it.
	/// </summary>
	public static Transform Open(){
		selectedPage = 0;
		// A panel destroyed by Close compares equal to null under Unity's object equality, so a
		// fresh panel is created after closing.
		if(myui == null){
			myui = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel", "UniversSuperSoldier", "UI/Panels/UniversSuperSoldier");
		}
		if(myui.GetComponent<UniversSuperSoldier>()==null){
			myui.gameObject.AddComponent<UniversSuperSoldier>();
		}
		myui.gameObject.SetActive(true);
		Transform closeBt = UtilUnity.FindChild(myui, "CloseBt");
		// Registered on every open because Close destroys the panel together with its button.
		UIEventManager.RegisterClickEvent(closeBt.GetFullPath(), OnClickClose, null);
		AnalyzeUniversData(LoginActivity.GetBeanByKey(ID));
		MainInfo.JustUnActive();
		return myui;
	}

	public static void AnalyzeUniversData(LoginActivityBean bean){
		AnalyzeData(bean.data);
		if(Instance != null){
			Transform duration = UtilUnity.FindChild(myui, "Duration");
			// The epoch has Unspecified kind, which ToLocalTime treats as UTC, so the result is
			// local time; e.g. start_time 86400 gives one day after the local epoch.
			System.DateTime startTime = new System.DateTime(1970,1,1,0,0,0,0).ToLocalTime().AddSeconds(bean.start_time);
			System.DateTime endTime = new System.DateTime(1970,1,1,0,0,0,0).ToLocalTime().AddSeconds(bean.end_time);
			duration.GetComponent<UILabel>().text = string.Format("活动时间：{0}月{1}日~{2}月{3}日",startTime.Month,startTime.Day,endTime.Month,endTime.Day);
			Transform spSoldierList = UtilUnity.FindChild(myui, "SuperSoldierList");
			Transform spSoldierTrans = UtilUnity.FindChild(spSoldierList, "SpSoldier");
			for(int i = 0; i < spSoldierInfo.Count;i++){
				string name = "spSoldierItem_"+i;
				// List items are reused by name across refreshes, and only missing ones are cloned
				// from the SpSoldier template.
				Transform item = UtilUnity.FindChild(spSoldierList, name);
				GameObject go;
				if(item!=null){
					go = item.gameObject;
				}else{
					go = GameObject.Instantiate(spSoldierTrans.gameObject) as GameObject;
					go.name = name;
					go.transform.parent = spSoldierList;
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
				}				
				go.SetActive(true);
				List<object> item2 = (List<object>)spSoldierInfo[i];
				List<object> spSoldierData = (List<object>)item2[0];
				// The "_01" suffix picks the first-level entry in the army table, which supplies
				// the display name.
				string key = spSoldierData[0].ToString() + "_01";
				UILabel spSoldierName = UtilUnity.FindChild(go.transform, "name").GetComponent<UILabel>();
				spSoldierName.text = ArmyNatureData.GetValueByKey(key,"name").ToString();
				// The index is passed as the click argument; ShowSoldier converts it back with
				// Convert.ToInt32.
				UIEventManager.RegisterClickEvent(go.transform.GetFullPath(), ShowSoldier, i);
			}
			UIGrid spSoldierGrid = spSoldierList.GetComponent<UIGrid>();
			spSoldierGrid.sorted = true;
			spSoldierGrid.repositionNow = true;
			// Redraws whichever soldier was selected last, which is 0 right after Open.
			ShowSoldier(selectedPage);
		}
	}

	/// <summary>
	/// Fragments arrive as one flat list split into blocks of nine per soldier: soldier i takes
	/// entries 9i through 9i+8, so soldier 1 gets entries 9 to 17.
	/// </summary>
	public static void AnalyzeData(Dictionary<string,object> data){
		// Replaces the shared cost table that RefreshCost and ResSpSoldier read.
		cost = (Dictionary<string,object>)data["cost"];
		List<object> fragments = (List<object>)data["fragment"];
		List<object> soldierList = (List<object>)data["soldier"];
		for(int i = 0; i < soldierList.Count; i++){
			List<object> item = new List<object>();
			List<object> spSoldierFragList = new List<object>();
			for(int j = i * 9; j < (i+1) * 9; j++){						
				spSoldierFragList.Add(fragments[j]);
			}
			item.Add(soldierList[i]);
			item.Add(spSoldierFragList);
			spSoldierInfo[i] = item;
		}
	}

	public static void ShowSoldier(object args){
		int index = Convert.ToInt32(args);
		List<object> item = (List<object>)spSoldierInfo[index];
		List<object> spSoldierData = (List<object>)item[0];
		List<object> fragments = (List<object>)item[1];
		Transform modelPivot = UtilUnity.FindChild(myui, "ModelPovit");
		// Builds the model on first use, or replaces it when another soldier is chosen; picking
		// the same soldier again keeps the existing instance.
		if(model == null){
			model = GameObject.Instantiate(AssetManager.GetAsset("Role/" + spSoldierData[0].ToString())) as GameObject;
			model.transform.parent = modelPivot;
			model.transform.localPosition = Vector3.zero;
			model.transform.localScale = new Vector3(30f,30f,30f);
			model.name = spSoldierData[0].ToString();
		}else if(model.name != spSoldierData[0].ToString()){
			GameObject.Destroy(model);
			model = GameObject.Instantiate(AssetManager.GetAsset("Role/" + spSoldierData[0].ToString())) as GameObject;
			model.transform.parent = modelPivot;
			model.transform.localPosition = Vector3.zero;
			model.transform.localScale = new Vector3(30f,30f,30f);
			model.name = spSoldierData[0].ToString();
		}

		// Only the "small" variant is shown in this panel; either child may be absent, hence the
		// null checks.
		Transform big = UtilUnity.FindChild(model.transform, "big");
		Transform small = UtilUnity.FindChild(model.transform, "small");

		if(big != null){
			big.gameObject.SetActive(false);
		}
		if(small != null){
			small.gameObject.SetActive(true);			
		}

		model.transform.eulerAngles = new Vector3(-15, 0, 0);
		model.transform.SetLayerRecursive(9);

		Transform cards =  UtilUnity.FindChild(myui,"Cards");

		// Card_i matches fragment i, so the panel needs one card per fragment entry; each entry is
		// [fragment id, owned count].
		for(int i = 0; i < fragments.Count; i++){
			Transform card = UtilUnity.FindChild(cards, "Card_" + i);
			List<object> list = (List<object>)fragments[i];
			string fragId = list[0].ToString();
			int fragCount = Convert.ToInt32(list[1]);
			string fragName = UniversSuperSoldierData.GetValueByKey(fragId, "name").ToString();
			UILabel fragNameLabel = UtilUnity.FindChild(card,"name").GetComponent<UILabel>();
			fragNameLabel.text = fragName;
			UILabel fragNumLabel = UtilUnity.FindChild(card,"num").GetComponent<UILabel>();
			fragNumLabel.text = fragCount.ToString();
			UISprite sprite = card.GetComponent<UISprite>();
			sprite.spriteName = UniversSuperSoldierData.GetValueByKey(fragId, "icon").ToString();
		}		

		Transform contents =  UtilUnity.FindChild(myui,"Contents");
		// "_01" is the level used for the shown stats, and "_02" is the level whose hp and damage
		// are read as the maximum.
		string soldierId = spSoldierData[0].ToString() + "_01";
		string maxLvSoldierId = spSoldierData[0].ToString() + "_02";
		int soldierCount = Convert.ToInt32(spSoldierData[1]);		
		Transform basic = UtilUnity.FindChild(contents,"Basic");
		UILabel spSoldierNum = UtilUnity.FindChild(basic, "Num").GetComponent<UILabel>();
		spSoldierNum.text = soldierCount.ToString();
		UILabel attackSpeed = UtilUnity.FindChild(basic,"AttackSpeed").GetComponent<UILabel>();
		attackSpeed.text = ArmyNatureData.GetValueByKey(soldierId,"attackInterval").ToString();
		UILabel defend = UtilUnity.FindChild(basic,"Defend").GetComponent<UILabel>();
		defend.text = ArmyNatureData.GetValueByKey(soldierId,"defense").ToString();
		UILabel mvSpeed = UtilUnity.FindChild(basic,"MvSpeed").GetComponent<UILabel>();
		mvSpeed.text = ArmyNatureData.GetValueByKey(soldierId,"speed").ToString();
		UILabel population = UtilUnity.FindChild(basic,"Population").GetComponent<UILabel>();
		population.text = ArmyNatureData.GetValueByKey(soldierId,"population").ToString();
		UILabel range = UtilUnity.FindChild(basic,"Range").GetComponent<UILabel>();
		range.text = ArmyNatureData.GetValueByKey(soldierId,"range").ToString();
		UILabel soldierInfo = UtilUnity.FindChild(contents, "SoldierInfo").GetComponent<UILabel>();
		soldierInfo.text = ArmyNatureData.GetValueByKey(soldierId,"Des").ToString();
		UISlider lifePb = UtilUnity.FindChild(contents,"LifePb").GetComponent<UISlider>();
		// The bar shows current hp as a fraction of the max-level hp; see GetLifeProgressVal.
		lifePb.value = GetLifeProgressVal(soldierId);
		int hp = Convert.ToInt32(ArmyNatureData.GetValueByKey(soldierId, "hp"));
		int maxHp = Convert.ToInt32(ArmyNatureData.GetValueByKey(maxLvSoldierId,"hp"));
		UILabel hpLabel = UtilUnity.FindChild(contents, "Hp").GetComponent<UILabel>();
		hpLabel.text = hp.ToString();
		UILabel hpPlusLabel = UtilUnity.FindChild(contents, "HpPlus").GetComponent<UILabel>();
		// The "plus" labels are cleared, so no bonus text is shown.
		hpPlusLabel.text = string.Empty;
		UISlider groundAttackPb = UtilUnity.FindChild(contents,"AttackPb").GetComponent<UISlider>();
		groundAttackPb.value = GetGroundAttackProgressVal(soldierId);
		int attack = Convert.ToInt32(ArmyNatureData.GetValueByKey(soldierId, "ground_damage"));
		int maxAttack = Convert.ToInt32(ArmyNatureData.GetValueByKey(maxLvSoldierId,"ground_damage"));
		UILabel attackLabel = UtilUnity.FindChild(contents, "Attack").GetComponent<UILabel>();
		attackLabel.text = attack.ToString();
		UILabel attackPlusLabel = UtilUnity.FindChild(contents, "AttackPlus").GetComponent<UILabel>();
		attackPlusLabel.text = string.Empty;
		UISlider airAttack = UtilUnity.FindChild(contents,"AttackPb1").GetComponent<UISlider>();
		airAttack.value = GetAirAttackProgressVal(soldierId);
		int attack1 = Convert.ToInt32(ArmyNatureData.GetValueByKey(soldierId, "air_damage"));
		int maxAttack1 = Convert.ToInt32(ArmyNatureData.GetValueByKey(maxLvSoldierId, "air_damage"));
		UILabel attackLabel1 = UtilUnity.FindChild(contents, "Attack1").GetComponent<UILabel>();
		attackLabel1.text = attack1.ToString();
		UILabel attackPlus1Label = UtilUnity.FindChild(contents, "Attack1Plus").GetComponent<UILabel>();
		attackPlus1Label.text = string.Empty;

		RefreshCost(index);
		// Stored last so the train click handler acts on the soldier now displayed.
		selectedPage = index;
	}	

	/// <summary>
	/// Handlers are registered again on each call, and the train button sprite is refreshed for the
	/// current soldier.
	/// </summary>
	public static void RefreshCost(int index){
		Transform one = UtilUnity.FindChild(myui, "ResearchOne");
		Transform ten = UtilUnity.FindChild(myui, "ResearchTen");
		Transform trainBtn = UtilUnity.FindChild(myui,"TrainBtn");
		int costGold = Convert.ToInt32(cost["gold"]);
		UILabel oneCostLabel = UtilUnity.FindChild(one, "cost").GetComponent<UILabel>();
		UILabel tenCostLabel = UtilUnity.FindChild(ten, "cost").GetComponent<UILabel>();
		oneCostLabel.text = (costGold).ToString();
		// The ten-times button shows ten times the single cost; e.g. gold 50 shows 50 and 500.
		tenCostLabel.text = (costGold*10).ToString();
		UIEventManager.RegisterClickEvent(one.GetFullPath(), OnClickResOne, null);
		UIEventManager.RegisterClickEvent(ten.GetFullPath(), OnClickResTen, null);
		UIEventManager.RegisterClickEvent(trainBtn.GetFullPath(), OnClickTrainSpSoldier, null);
		UISprite trainBtnSprite = trainBtn.GetComponent<UISprite>();
		trainBtnSprite.spriteName = CanTrain(index)?"button_01":"button_04";
	}

	/// <summary>
	/// True only when every fragment count is above zero; an empty fragment list gives true.
	/// </summary>
	public static bool CanTrain(int index){
		List<object> item = (List<object>)spSoldierInfo[index];
		List<object> spSoldierFragments = (List<object>)item[1];
		bool isEnough = true;
		for(int i = 0; i < spSoldierFragments.Count; i++){
			List<object> fragment = (List<object>)spSoldierFragments[i];
			int fragCount = Convert.ToInt32(fragment[1]);
			if( fragCount <= 0){
				isEnough =  false;
			}
		}
		
		return isEnough;
	}

	public static void Close(){
		// Clearing Instance stops later AnalyzeUniversData calls from touching UI that is being
		// destroyed.
		Instance = null;
		GameObject.Destroy(myui.gameObject);
		MainInfo.JustActive();
	}

	static float GetAirAttackProgressVal(string soldierId){		
		// The max-level id keeps the soldier id minus its last two characters and appends the
		// table's maxlevel value; e.g. "X_01" with maxlevel "05" gives "X_05".
		string maxLvSoldierId = soldierId.Substring(0,soldierId.Length - 2) + ArmyNatureData.GetValueByKey(soldierId,"maxlevel");
		float prgress = Convert.ToSingle(ArmyNatureData.GetValueByKey(soldierId, "air_damage"))
			/ Convert.ToSingle(ArmyNatureData.GetValueByKey(maxLvSoldierId,"air_damage"));
		// A zero, negative or NaN ratio (NaN > 0 is false) falls back to 0 for the slider.
		if(prgress > 0){
			return prgress;
		}
		return 0;
	}

	static float GetGroundAttackProgressVal(string soldierId){		
		// Same derivation as the air version, using ground damage.
		string maxLvSoldierId = soldierId.Substring(0,soldierId.Length - 2) + ArmyNatureData.GetValueByKey(soldierId,"maxlevel");
		float prgress = Convert.ToSingle(ArmyNatureData.GetValueByKey(soldierId, "ground_damage"))
			/ Convert.ToSingle(ArmyNatureData.GetValueByKey(maxLvSoldierId,"ground_damage"));
		if(prgress > 0){
			return prgress;
		}
		return 0;
	}

	static float GetLifeProgressVal(string soldierId){
		// Same derivation as the attack versions, using hp.
		string maxLvSoldierId = soldierId.Substring(0,soldierId.Length - 2) + ArmyNatureData.GetValueByKey(soldierId,"maxlevel");
		float prgress = Convert.ToSingle(ArmyNatureData.GetValueByKey(soldierId, "hp"))
			/ Convert.ToSingle(ArmyNatureData.GetValueByKey(maxLvSoldierId,"hp"));
		if(prgress > 0){
			return prgress;
		}
		return 0;
	}

	static void OnClickResOne(object args){
		ResSpSoldier(1);
	}

	static void OnClickResTen(object args){
		ResSpSoldier(10);
	}

	/// <summary>
	/// Callback from the confirm dialog; args is the research count passed to ShowDialog, so
	/// nothing is sent on cancel.
	/// </summary>
	static void ShowSureRes(bool isSure,object args){
		if(isSure){			
			int buyNum = Convert.ToInt32(args);
			SendResearchCmd(buyNum);
		}
	}
	
	static void ResSpSoldier(int num){
		// The gold check runs only when the cost table has a gold entry; otherwise the confirm
		// dialog opens directly.
		if(cost.ContainsKey("gold")){
			int oneGold = Convert.ToInt32(cost["gold"]);			
			int needGold = oneGold * num;
			// e.g. gold 50 with num 10 needs 500; with less gold the player is offered the
			// recharge dialog instead of the confirm.
			if(UserData.Instance.Gold < needGold){
				AlertDialog.ShowDialog(GoToCashShop,null,"军费不足!",string.Empty,new string[]{"去充值","取消"},AlertDialog.Style.Welcome);
				return;
			}
		}
		AlertDialog.ShowDialog(ShowSureRes, num, string.Format("研发{0}次吗?",num),string.Empty,new string[]{"确定","取消"},AlertDialog.Style.Welcome);
	}

	static void OnClickTrainSpSoldier(object args){
		List<object> item = (List<object>)spSoldierInfo[selectedPage];
		List<object> spSoldierData = (List<object>)item[0];
		List<object> spSoldierFragments = (List<object>)item[1];
		
		//确定人口是否足够
		string key = spSoldierData[0].ToString() + "_01";
		int population = Convert.ToInt32(ArmyNatureData.GetValueByKey(key,"population"));
		// Free population is the user's maximum minus current population, compared with the
		// first-level soldier's population cost.
		int curPop = UserData.Instance.GetMaxPopulation() - UserData.Instance.GetCurPopulation();
		
		//确定碎片是否足够
		bool isEnough = true;
		for(int i = 0; i < spSoldierFragments.Count; i++){
			List<object> fragment = (List<object>)spSoldierFragments[i];
			int fragCount = Convert.ToInt32(fragment[1]);
			if( fragCount <= 0){
				isEnough =  false;
			}
		}
		
		
		// The population check runs before the fragment check, so only one tip shows even when
		// both fail.
		if(curPop < population){
			TinyTip.ShowTips("您的人口不足");
			return;
		}
		
		if(!isEnough){
			TinyTip.ShowTips("您的碎片不足");
			return;
		}
		
		SendTrainSpSoldier();
	}

	static void OnClickClose(object args){
		Close();
	}

	/// <summary>
	/// Dialog callback; closing the panel first restores the main info UI before the VIP panel
	/// opens.
	/// </summary>
	static void GoToCashShop(bool isSure, object args){
		if(!isSure) return;
		Close();		
		AudioManager.PlaySecondLevelBtnAudio();
		VipCtrl.Open();
	}
		

	static void SendResearchCmd(int count)
	{
		UtilLog.LogDebug("Univers Super Soldier Research + " + count);
		
		// The research count is sent as the only element of the argument list.
		List<object> InfoList = new List<object>();
		InfoList.Add(count);		
		TcpRpc.Call(1083,InfoList);
	}

	static void SendTrainSpSoldier(){
		UtilLog.LogDebug("Univers Super Soldier Train");
		// Training sends no arguments, so the soldier to train is not part of this request.
		TcpRpc.Call(1084,null);
	}
}
