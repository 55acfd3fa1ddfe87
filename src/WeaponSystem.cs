/*
 * Static controller for the weapon screen. It opens and closes the panel, keeps the player's
 * weapon data and routes server updates to that data and to the open tab. It also builds icons,
 * colored labels and stat descriptions from the weapon and buff tables. Open creates the panel
 * once and, two frames later, opens the Research tab; ShowSheet swaps the active WeaponSubSystem
 * and locks its tab button. The data handlers create the data lazily, apply the update, refresh
 * the open tab and then the main scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using WeaponDataStructure;

public class WeaponSystem
{
	/// <summary>
	/// The tab currently open, or null; it is replaced only through ShowSheet and cleared by Close.
	/// </summary>
	private static WeaponSubSystem subSystem = null;
    private static WeaponUserData weaponData = null;
	private static Transform panelTr = null;
	
	/// <summary>
	/// Set by TempLeave and reset by Clear.
	/// </summary>
	private static bool tempLeave = false;//打开其它界面，临时离开
		
	/// <summary>
	/// Opens the Research tab once the panel contains it, checking again every two seconds while
	/// the child is missing; it gives up if the panel was closed or a tab is already open.
	/// </summary>
	private static void OnShowDefaultSheet(object param)
	{
		Transform defTr = WeaponSystem.panelTr;
		if(defTr == null || WeaponSystem.subSystem != null)
		return ;
		
		string sheetName = "Research";
		Transform sheet = defTr.Find(sheetName);
		if(sheet == null)
		{
			TimeManager.RunAfterTime(2f,OnShowDefaultSheet,null);
			return ;
		}
		WeaponSystem.ShowSheet(sheet);
	}
	
    public static void Open()
	{
		// Clears the PVP selection and hides the main info and the building menu; Close shows the
		// latter two again.
		PvpFightChoose.Clear();
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
		// A panel left from an earlier Open is only reactivated, and data isn't requested again.
		if(panelTr != null)
		{
			panelTr.gameObject.SetActive(true);
            return;
		}
		
        // Weapon data is requested only when the panel is built for the first time.
        WeaponRpc.C2SRequestWeaponData();
		panelTr = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel",
			"WeaponSystem","UI/Weapon/WeaponSystem");
		
		// The Research child is looked for two frames later and retried from OnShowDefaultSheet.
		TimeManager.RunAfterFrame(2,OnShowDefaultSheet,null);
	}
	
	public static void Close()
	{
		if(panelTr != null)
		{
			// Destroy is deferred to frame end, so the rename keeps the dying object from carrying
			// its usual name in the meantime.
			panelTr.name = "__DEL";
			UnityEngine.Object.Destroy(panelTr.gameObject);
			panelTr = null;
		}
		
		if(subSystem != null)
		{
			// The open tab is cleared rather than closed, and subSystem is null after Close.
			subSystem.Clear();
			subSystem = null;
		}
		
		MainInfo.JustActive();
		BuildingMenu.Show();
	}
	
	public static void Init()
	{
	}
	
	/// <summary>
	/// Full reset: closes the UI and drops the cached data and the temporary-leave flag, so the
	/// next GetWeaponData starts empty.
	/// </summary>
	public static void Clear()
	{	
		Close();
        weaponData = null;
		
		tempLeave = false;
	}

    /// <summary>
    /// Lazily creates the data holder; every reader and update handler calls this first, so
    /// weaponData is never null after it.
    /// </summary>
    private static void EnsureWeaponData()
    {
        if (weaponData == null)
        {
            weaponData = new WeaponUserData();
        }
    }

    private static void RefreshSubSystem()
    {
        if (subSystem == null)
        {
            return;
        }
        subSystem.OnRefresh();
    }
	
    /// <summary>
    /// Applies a full server payload, then refreshes the open tab and the main scene's weapon
    /// display, in that order.
    /// </summary>
    public static void OnUpdateWeaponData(Dictionary<string, object> allData)
    {
        EnsureWeaponData();
        weaponData.UpdateData(allData);
        RefreshSubSystem();
		
		//刷新
		MainSceneAccesories.UpdateWeapon();
    }
	
	/// <summary>
	/// Same flow as OnUpdateWeaponData, but for picture data.
	/// </summary>
	public static void OnUpdatePictureData(Dictionary<string, object> pictureData)
	{
		EnsureWeaponData();
		weaponData.UpdatePicture(pictureData);
		RefreshSubSystem();
		
		//刷新
		MainSceneAccesories.UpdateWeapon();
	}

    public static void OnModifyData(Dictionary<string, object> modifyData)
    {
		EnsureWeaponData();
        // The change is always applied; its result reaches only an open tab and is dropped
        // otherwise.
        ModifyResult result = weaponData.ModifyData(modifyData);
        if (subSystem != null)
        {
            subSystem.OnOperateResult(result);
        }
		MainSceneAccesories.UpdateWeapon();
    }

    public static void ShowSheet(Transform sheetBtnTr)
    {
        // The tab is chosen by the button's GameObject name. Clicking the open tab's button
        // discards the new instance and keeps the current tab open.
        WeaponSubSystem newSys = WeaponSubSystem.CreateSubSystem(sheetBtnTr.name);
        if (subSystem != null)
        {
            if (subSystem.GetName() == newSys.GetName())
            {
                newSys = null;
                return;
            }
            subSystem.Close();
        }
        subSystem = newSys;
        // An unknown tab name leaves subSystem null and logs an error before any button changes.
        if (subSystem == null)
        {
            UtilLog.LogError("null of weapon sub system:" + sheetBtnTr.name);
            return;
        }
        subSystem.Open();
		
		// Re-enables the previous tab button and disables this one, so the open tab can't be
		// clicked again.
		if(lastSheetTr != null)
		{
			UIButton lastBtn = lastSheetTr.gameObject.GetComponent<UIButton>();
			lastBtn.isEnabled = true;		
		}
		UIButton btn = sheetBtnTr.gameObject.GetComponent<UIButton>();
		btn.isEnabled = false;
		
		// Remembered so the next ShowSheet can re-enable this button.
		lastSheetTr = sheetBtnTr;
    }
	
	private static Transform lastSheetTr = null;

    #region Weapon Desc UI Panel Event

    public static void OnClickDesc(UIEventSender evtSender)
    {
        UtilLog.LogDebug("WEAPON OnClickDesc");
		
		// Creates the description overlay under the weapon panel path; OnClickCloseDesc removes it
		// by the same path.
		UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem",
			"WeaponDesc","UI/Weapon/WeaponDesc");
    }

    public static void OnClickCloseDesc(UIEventSender evtSender)
    {
        UtilLog.LogDebug("WEAPON OnClickCloseDesc");
		
		UIManager.DestroyUITransform("/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/WeaponDesc");
    }
	
    public static void OnClickClose(UIEventSender evtSender)
    {
        UtilLog.LogDebug("WEAPON OnClickClose");
		
		Close();
    }
	
    public static void OnClickOpenSubSystem(UIEventSender evtSender)
    {
		UtilLog.LogDebug("OnClickOpenSubSystem:"+evtSender.name);

        // The clicked button's name selects the tab.
        Transform sheetBtnTr = evtSender.transform;
        ShowSheet(sheetBtnTr);
    }
	
	/// <summary>
	/// Null until Open runs, and null again after Close.
	/// </summary>
	public static Transform GetPanelTransform()
	{
		return panelTr ;
	}
	
	/// <summary>
	/// Null when no tab is open.
	/// </summary>
	public static WeaponSubSystem GetCurSubSystem()
	{
		return subSystem;
	}
	#endregion

    public static WeaponUserData GetWeaponData()
    {
        EnsureWeaponData();
        return weaponData;
    }
	
	/// <summary>
	/// Hides the panel without destroying it while another screen covers it; OnCloseShop shows it
	/// again.
	/// </summary>
	public static void TempLeave(bool leave)
	{
		tempLeave = leave;
		if(panelTr != null)
		{
			panelTr.gameObject.SetActive(!leave);
		}
	}
	
	/// <summary>
	/// Only clears the temporary leave; it doesn't touch data or tabs.
	/// </summary>
	public static void OnCloseShop()
	{
		TempLeave(false);
	}
	
    
	/// <summary>
	/// Rows keyed by weapon id, filled only while SortWeapon runs, because Comparison delegates
	/// receive just the two weapons.
	/// </summary>
	private static Dictionary<string, DataRow> sortQueryRows = null;
	/// <summary>
	/// Ascending order compares the quanlity column first, then exp, then a culture-sensitive id
	/// compare. Every weapon's id must be in sortQueryRows, or the indexer throws. Example:
	/// qualities 3 and 2 return 1, which puts w1 after w2.
	/// </summary>
	private static int CompareAesc(WeaponDataStructure.Weapon w1, WeaponDataStructure.Weapon w2)
	{
		DataRow d1 = sortQueryRows[w1.id];
		DataRow d2 = sortQueryRows[w2.id];
		
		int quality = Convert.ToInt32(d1["quanlity"]) - Convert.ToInt32(d2["quanlity"]);
		if(quality != 0)
		{
			return quality < 0 ? -1 : 1;
		}
		
		int level = w1.exp - w2.exp;
		if(level != 0)
		{
			return level < 0 ? -1 : 1;
		}
		
		return String.Compare(w1.id,w2.id);//id排序默认是升序
	}
	
	private static int CompareDesc(WeaponDataStructure.Weapon w1, WeaponDataStructure.Weapon w2)
	{
		// Swapping the arguments reverses every key, including the id tie-break.
		return CompareAesc(w2,w1);
	}

	
	/// <summary>
	/// Sorts the list in place by quality, exp and id, ascending or descending.
	/// </summary>
	public static void SortWeapon(List<WeaponDataStructure.Weapon> weaponList, bool aesc)
	{
		//先生成排序需要的列
		string[] primaryKeys = new string[weaponList.Count];
		for (int i = 0; i < weaponList.Count; i ++)
		{
			primaryKeys[i] = weaponList[i].id;
		}
		TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
        // Fetches all rows in one query; duplicate ids share one entry.
        DataTable orderQueryTable = weaponTable.GetMultiRow(primaryKeys);
		sortQueryRows = new Dictionary<string, DataRow>();
        foreach (DataRow row in orderQueryTable.Rows)
        {
            // The weaponId column must hold strings, or the cast throws.
            string key = (string)row["weaponId"];
			sortQueryRows[key] = row;
        }
		
		//开始排序
		if(aesc)
		{
			weaponList.Sort(CompareAesc);
		}
		else
		{
			weaponList.Sort(CompareDesc);
		}
		
		//释放排序用过的数据源
		sortQueryRows = null;
	}

    /// <summary>
    /// A quality of None returns an empty sprite name without a table lookup.
    /// </summary>
    public static string GetQualitySpriteName(Quality quality)
    {
        if (quality == Quality.None)
        {
            return string.Empty;
        }
        TablePicture qualityTable = DataManager.GetTable<TablePicture>();
        // The picture table key is the quality's integer value as text, so a quality whose value
        // is 3 is looked up under "3".
        string name = qualityTable.GetCell<string>("" + (int)quality, "iconName");
        return name;
    }

	/// <summary>
	/// Instantiates a fresh copy of the default icon prefab with the icon atlas, a fixed 88x88 size
	/// and the given NGUI depth. Callers use depth 5 for quality backgrounds and frames and depth 4
	/// for weapon icons.
	/// </summary>
	public static GameObject CreateIconBySprite(string spriteName,int depth)
	{
		UnityEngine.Object defIcon = AssetManager.GetAsset("UI/Weapon/Icons/DefIcon.prefab");
		GameObject go = defIcon as GameObject;
		UnityEngine.Object qualityAtlas = AssetManager.GetAsset("Atlas/_IconAtlas02.prefab");
		GameObject qualityWrapper = qualityAtlas as GameObject;
		UIAtlas weaponIconAtlas = qualityWrapper.GetComponent<UIAtlas>();
		GameObject goIns = UnityEngine.Object.Instantiate(go) as GameObject;
		UISprite s = goIns.GetComponent<UISprite>();
		s.atlas = weaponIconAtlas;
		s.spriteName = spriteName;
		s.SetDimensions(88,88);	
		s.depth = depth;
		return goIns;
	}
	
    public static GameObject CreateQualityBg(Quality quality)
    {
		string spriteName = GetQualitySpriteName(quality);	
		return CreateIconBySprite(spriteName,5);
    }

    /// <summary>
    /// The frame sprite for each quality is fixed here rather than read from the picture table that
    /// CreateQualityBg uses.
    /// </summary>
    public static GameObject CreateQualityFrame(Quality quality)
    {
        Dictionary<Quality, string> name2Sprite = new Dictionary<Quality, string>(){
            {Quality.White,"p0006"},
            {Quality.Green,"p0007"},
            {Quality.Blue,"p0008"},
            {Quality.Purple,"p0009"},
            {Quality.Orange,"p0010"}
        };

        // TryGetValue sets bgName to null when the quality isn't mapped, for example Quality.None.
        string bgName = string.Empty;
        name2Sprite.TryGetValue(quality, out bgName);
		return CreateIconBySprite(bgName,5);
    }

    /// <summary>
    /// The weapon icon is drawn at depth 4, below the quality background and frame at depth 5.
    /// </summary>
    public static GameObject CreateIconByID(string weaponID)
    {
        string name = GetWeaponIconName(weaponID);
		return CreateIconBySprite(name,4);
    }
	
	/**
	 * 获得军团等级
	 * */
	public static int GetJunxiekuLevel()
	{
		// Returns the level of the first building of this type; it logs an error and returns 0 if
		// there are none.
		List<int> lvList = CityBuildingCtrl.Instance.GetCustBuildLevels("b1010");
		if(lvList == null || lvList.Count <= 0)
		{
			UtilLog.LogError("bad junxieku level");
			return 0;
		}	
		return lvList[0];
	}
	
	public static string FormatByQuality(Quality quality, string s)
	{
		string prefix;
		// NGUI color tags, where the closing [-] restores the previous color; unmapped qualities
		// get white.
		switch (quality)
		{
			case Quality.White:
			prefix = "[FFFFFF]";
			break;
			case Quality.Green:
			prefix = "[00FF00]";
			break;
			case Quality.Blue:
			prefix = "[00FFFF]";
			break;
			case Quality.Purple:
			prefix = "[FF00FF]";
			break;
			case Quality.Orange:
			prefix = "[FF6100]";
			break;
			default:
			prefix = "[FFFFFF]";
			break;
		}
		return string.Format("{0}{1}[-]", prefix, s);
	}

    /// <summary>
    /// Builds a rich-text stat line from the weapon row and its buff; an empty id returns a fixed
    /// label instead.
    /// </summary>
    public static string GetWeaponDesc(WeaponDataStructure.Weapon weapon, bool withName)
    {
        string weaponID = weapon.id;
        if (string.IsNullOrEmpty(weaponID))
        {
            return "取消";
        }
		
        TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
        DataRow weaponRow = weaponTable.GetRow(weaponID);
		
        string desc = (string)weaponRow["desc"];
        int qualityVal = Convert.ToInt32(weaponRow["quanlity"]);
        Quality quality = (Quality)qualityVal;
        // buffId is unboxed straight to int, so the cell must already hold an int.
        int buffID = (int)weaponRow["buffId"];

        TableBuff buffTable = DataManager.GetTable<TableBuff>();
        DataRow buffRow = buffTable.GetRow(buffID);

        FuncType funcType = (FuncType)(int)buffRow["buff_effect"];
        int formula = (int)buffRow["formula"];

        object affectObj = buffRow["affect"];

        // Only the first affect entry names the boosted unit type. Its level-1 id is looked up as
        // a soldier name first, then as a building name.
        List<object> affectArray = TableBase.ParseValue<List<object>>(affectObj);

        string affectType = (string)affectArray[0];
        string id = UtilString.GetIdFromTypeLevel(affectType, 1);
		
		string name = ArmyNatureInfo.GetName(id);
		if(string.IsNullOrEmpty(name))
		{
			name = FightBuildingDataInfo.GetString(id,"Name");
		}
		
		string newDesc = string.Empty;
		// withName adds a quality-tinted name, score, level and exp before the bonus; the short
		// form is just the bonus, split over two lines.
		if(withName)
		{
	        //名称
	        string nameSection = FormatByQuality(quality, desc);
	
	        //等级
	        string levelStr = "" + weapon.level;
	
	        //经验
	        string expStr = "" + weapon.exp;
			
			//加战斗力
			int score = Convert.ToInt32(WeaponScoreData.GetValueByKey(FamouseMan.GetWeaponScoreID(weaponID), "score"));
			
			// The score is looked up through the weapon's score id, while level and exp print as
			// raw numbers.
			newDesc = string.Format("{0} [FFFFFF]      战斗力[-][00FF00]+{1}[-][FFFF00]\n[-]       等级:[00FF00]{2}[-]    经验:[00FF00]{3}[-]    ", 
	            nameSection, score, levelStr, expStr);
	        newDesc += "增加[00FF00]" + name + "[-]";
	        // Formula 1 shows percentValue as a percent with one decimal, so 0.125 becomes 12.5%.
	        // Any other formula shows fixedValue with three decimals, so 5 becomes 5.000. A
	        // FuncType outside these branches adds no stat text after the name.
	        if (formula == 1)
	        {
	            float fraction = Convert.ToSingle(weaponRow["percentValue"]);
				UtilLog.LogDebug("persent value:"+weapon.id+","+fraction);
	            fraction *= 100;
	            string persent = string.Format("{0:F1}%", fraction);
	            if (funcType == FuncType.AttackRance)
	            {
	                newDesc = newDesc + "射程[00FF00]" + persent + "[-]";
	            }
	            else if (funcType == FuncType.Attack)
	            {
	                newDesc = newDesc + "攻击力[00FF00]" +  persent + "[-]";
	            }
	            else if (funcType == FuncType.Defense)
	            {
	                newDesc = newDesc + "防御[00FF00]" + persent + "[-]";
	            }
	            else if (funcType == FuncType.Life)
	            {
	                newDesc = newDesc + "生命值[00FF00]" + persent + "[-]";
	            }
	            else if (funcType == FuncType.AttackSpeed)
	            {
	                newDesc = newDesc + "攻击速度[00FF00]" + persent + "[-]";
	            }
	            else if (funcType == FuncType.MoveSpeed)
	            {
	                newDesc = newDesc + "移动速度[00FF00]" + persent + "[-]";
	            }
				else if (funcType == FuncType.AOEAttack)
	            {
	                newDesc = newDesc + "AOE伤害[00FF00]" + persent + "[-]";
	            }
	        }
	        else
	        {
	            float value = Convert.ToSingle(weaponRow["fixedValue"]);
				UtilLog.LogDebug("FIXED VALUE:"+weapon.id+","+value);
	            string fixedValue = string.Format("{0:F3}",value);
	            if (funcType == FuncType.AttackRance)
	            {
	                newDesc = newDesc + "射程[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.Attack)
	            {
	                newDesc = newDesc + "攻击力[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.Defense)
	            {
	                newDesc = newDesc + "防御[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.Life)
	            {
	                newDesc = newDesc + "生命值[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.AttackSpeed)
	            {
	                newDesc = newDesc + "攻击速度[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.MoveSpeed)
	            {
	                newDesc = newDesc + "移动速度[00FF00]" + fixedValue + "[-]";
	            }
				else if (funcType == FuncType.AOEAttack)
	            {
	                newDesc = newDesc + "AOE伤害[00FF00]" + fixedValue + "[-]";
	            }
	        }
		}
		else
		{
			newDesc = newDesc + "- 增加[00FF00]" + name + "[-]\n   ";
			
			// Uses the same formula and stat mapping as the named form.
			if (formula == 1)
	        {
	            float fraction = Convert.ToSingle(weaponRow["percentValue"]);
				UtilLog.LogDebug("persent value:"+weapon.id+","+fraction);
	            fraction *= 100;
	            string persent = string.Format("{0:F1}%", fraction);
	            if (funcType == FuncType.AttackRance)
	            {
	                newDesc = newDesc + "射程[00FF00]" + persent + "[-]";
	            }
	            else if (funcType == FuncType.Attack)
	            {
	                newDesc = newDesc + "攻击力[00FF00]" +  persent + "[-]";
	            }
	            else if (funcType == FuncType.Defense)
	            {
	                newDesc = newDesc + "防御[00FF00]" + persent + "[-]";
	            }
	            else if (funcType == FuncType.Life)
	            {
	                newDesc = newDesc + "生命值[00FF00]" + persent + "[-]";
	            }
	            else if (funcType == FuncType.AttackSpeed)
	            {
	                newDesc = newDesc + "攻击速度[00FF00]" + persent + "[-]";
	            }
	            else if (funcType == FuncType.MoveSpeed)
	            {
	                newDesc = newDesc + "移动速度[00FF00]" + persent + "[-]";
	            }
				else if (funcType == FuncType.AOEAttack)
	            {
	                newDesc = newDesc + "AOE伤害[00FF00]" + persent + "[-]";
	            }
	        }
	        else
	        {
	            float value = Convert.ToSingle(weaponRow["fixedValue"]);
				UtilLog.LogDebug("FIXED VALUE:"+weapon.id+","+value);
	            string fixedValue = string.Format("{0:F3}",value);
	            if (funcType == FuncType.AttackRance)
	            {
	                newDesc = newDesc + "射程[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.Attack)
	            {
	                newDesc = newDesc + "攻击力[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.Defense)
	            {
	                newDesc = newDesc + "防御[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.Life)
	            {
	                newDesc = newDesc + "生命值[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.AttackSpeed)
	            {
	                newDesc = newDesc + "攻击速度[00FF00]" + fixedValue + "[-]";
	            }
	            else if (funcType == FuncType.MoveSpeed)
	            {
	                newDesc = newDesc + "移动速度[00FF00]" + fixedValue + "[-]";
	            }
				else if (funcType == FuncType.AOEAttack)
	            {
	                newDesc = newDesc + "AOE伤害[00FF00]" + fixedValue + "[-]";
	            }
	        }
		}
		
        return newDesc;
    }

    /// <summary>
    /// In this and the next two lookups, an empty id maps to the None value without reading any
    /// table.
    /// </summary>
    public static FuncType GetWeaponFuncType(string weaponID)
    {
        if (string.IsNullOrEmpty(weaponID))
        {
            return FuncType.None;
        }
        TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
        int buffID = weaponTable.GetCell<int>(weaponID,"buffId");

        TableBuff buffTable = DataManager.GetTable<TableBuff>();
        int funcType = buffTable.GetCell<int>(buffID,"buff_effect");

        return (FuncType)funcType;
    }

    public static UseType GetWeaponUseType(string weaponID)
    {
        if (string.IsNullOrEmpty(weaponID))
        {
            return UseType.None;
        }
        TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
        return (UseType)weaponTable.GetCell<int>(weaponID, "type");
    }

    public static Quality GetWeaponQuality(string weaponID)
    {
        if (string.IsNullOrEmpty(weaponID))
        {
            return Quality.None;
        }
        TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
        // The quality cell is read as text and then converted, so a non-numeric cell throws.
        string tmp = weaponTable.GetCell<string>(weaponID,"quanlity");
        return (Quality)Convert.ToInt32(tmp);
    }

    public static string GetWeaponIconName(string weaponID)
    {
        if (string.IsNullOrEmpty(weaponID))
        {
            // An empty id returns a fixed placeholder sprite name.
            return "xiexiapeijian";
        }
        TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
        return weaponTable.GetCell<string>(weaponID,"iconName");
    }

    public static string GetWeaponGoName(WeaponDataStructure.Weapon weapon)
    {
        if (WeaponDataStructure.Weapon.IsNull(weapon))
            return "_NULL_WEAPON";

        // The server id serves as the object name; null weapons get a fixed sentinel.
        return weapon.serverID;
    }

    /// <summary>
    /// Returns every affect entry of the weapon's buff; a null weapon gives an empty list.
    /// </summary>
    public static List<string> GetWeaponAffectSoldiers(WeaponDataStructure.Weapon weapon)
    {
        List<string> affecteds = new List<string>();
        if (WeaponDataStructure.Weapon.IsNull(weapon))
            return affecteds;

        string weaponID = weapon.id;

        TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
        DataRow weaponRow = weaponTable.GetRow(weaponID);

        string desc = (string)weaponRow["desc"];
        int qualityVal = Convert.ToInt32(weaponRow["quanlity"]);
        Quality quality = (Quality)qualityVal;
        int buffID = (int)weaponRow["buffId"];

        TableBuff buffTable = DataManager.GetTable<TableBuff>();
        DataRow buffRow = buffTable.GetRow(buffID);

        FuncType funcType = (FuncType)(int)buffRow["buff_effect"];
        int formula = (int)buffRow["formula"];

        object affectObj = buffRow["affect"];

        List<object> affectArray = TableBase.ParseValue<List<object>>(affectObj);

        // Each affect entry is cast to string, so a non-string entry throws InvalidCastException.
        foreach (string obj in affectArray)
        {
            affecteds.Add(obj);
        }

        return affecteds;
    }

    public static int GetLevelByID(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return -1;
        }
        // The level is the text after the last underscore, so "w_3" gives 3; with no underscore
        // LastIndexOf returns -1 and the whole id is parsed.
        int idx = id.LastIndexOf('_');
        string level = id.Substring(idx + 1);
        return Convert.ToInt32(level);
    }
	
	/// <summary>
	/// Scans every equipped weapon in every use type and keeps those whose first affect type equals
	/// type. For each match it adds the weapon's score to score, and it appends one bonus line
	/// ending in a newline. score accumulates, so the caller sets its start value; the result is
	/// empty when nothing matches.
	/// </summary>
	public static string GetWeaponInfoFromSoldierTypeOrBuildingType(string type,ref int score)
	{
		string desc = string.Empty;
        // Equipped weapons grouped by use type; entries with an empty id are skipped.
        Dictionary<WeaponDataStructure.UseType, Dictionary<string, WeaponDataStructure.Weapon>> armInstallTable = GetWeaponData().GetArmedWeaponTable();
		
        foreach (var item in armInstallTable.Values)
        {
            foreach (var entry in item.Values)
            {
                string weaponID = entry.id;

                if (string.IsNullOrEmpty(weaponID))
                {
                    continue;
                }
				int level = UtilString.GetLevelFromId(weaponID);
                TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
                DataRow weaponRow = weaponTable.GetRow(weaponID);

                string weaponDesc = (string)weaponRow["desc"];
                int qualityVal = Convert.ToInt32(weaponRow["quanlity"]);
                Quality quality = (Quality)qualityVal;
                int buffID = (int)weaponRow["buffId"];

                TableBuff buffTable = DataManager.GetTable<TableBuff>();
                DataRow buffRow = buffTable.GetRow(buffID);

                FuncType funcType = (FuncType)(int)buffRow["buff_effect"];
                int formula = (int)buffRow["formula"];

                object affectObj = buffRow["affect"];

                List<object> affectArray = TableBase.ParseValue<List<object>>(affectObj);

                string affectType = (string)affectArray[0];
				
				if(type != affectType)
				{
					continue;
				}
				
				string id = UtilString.GetIdFromTypeLevel(affectType, 1);
				
				string name = ArmyNatureInfo.GetName(id);
		
				if(string.IsNullOrEmpty(name))
				{
					name = FightBuildingDataInfo.GetString(id,"Name");
				}
								
				// The score key combines the quality's integer value with the level parsed from
				// the weapon id.
				string key = UtilString.GetIdFromTypeLevel(((int)quality).ToString(), level);
				score += Convert.ToInt32(WeaponScoreData.GetValueByKey(key, "score"));
				
				// Same value formatting as GetWeaponDesc, with different label colors.
				if(formula == 1)
		        {
		            float fraction = Convert.ToSingle(weaponRow["percentValue"]);
					UtilLog.LogDebug("persent value:"+entry.id+","+fraction);
		            fraction *= 100;
		            string persent = string.Format("{0:F1}%", fraction);
		            if (funcType == FuncType.AttackRance)
		            {
		                desc = desc + "[00f6ff]增加射程：[-][FFFFFF]" + persent + "[-]";
		            }
		            else if (funcType == FuncType.Attack)
		            {
		                desc = desc + "[00f6ff]增加攻击力：[-][FFFFFF]" +  persent + "[-]";
		            }
		            else if (funcType == FuncType.Defense)
		            {
		                desc = desc + "[00f6ff]增加防御：[-][FFFFFF]" + persent + "[-]";
		            }
		            else if (funcType == FuncType.Life)
		            {
		                desc = desc + "[00f6ff]增加生命值：[-][FFFFFF]" + persent + "[-]";
		            }
		            else if (funcType == FuncType.AttackSpeed)
		            {
		                desc = desc + "[00f6ff]增加攻击速度：[-][FFFFFF]" + persent + "[-]";
		            }
		            else if (funcType == FuncType.MoveSpeed)
		            {
		                desc = desc + "[00f6ff]增加移动速度：[-][FFFFFF]" + persent + "[-]";
		            }
					else if (funcType == FuncType.AOEAttack)
		            {
		                desc = desc + "[00f6ff]增加AOE伤害：[-][FFFFFF]" + persent + "[-]";
		            }
		        }
		        else
		        {
		            float value = Convert.ToSingle(weaponRow["fixedValue"]);
					UtilLog.LogDebug("FIXED VALUE:"+entry.id+","+value);
		            string fixedValue = string.Format("{0:F3}",value);
		            if (funcType == FuncType.AttackRance)
		            {
		                desc = desc + "[00f6ff]增加射程：[-][FFFFFF]" + fixedValue + "[-]";
		            }
		            else if (funcType == FuncType.Attack)
		            {
		                desc = desc + "[00f6ff]增加攻击力：[-][FFFFFF]" + fixedValue + "[-]";
		            }
		            else if (funcType == FuncType.Defense)
		            {
		                desc = desc + "[00f6ff]增加防御：[-][FFFFFF]" + fixedValue + "[-]";
		            }
		            else if (funcType == FuncType.Life)
		            {
		                desc = desc + "[00f6ff]增加生命值：[-][FFFFFF]" + fixedValue + "[-]";
		            }
		            else if (funcType == FuncType.AttackSpeed)
		            {
		                desc = desc + "[00f6ff]增加攻击速度：[-][FFFFFF]" + fixedValue + "[-]";
		            }
		            else if (funcType == FuncType.MoveSpeed)
		            {
		                desc = desc + "[00f6ff]增加移动速度：[-][FFFFFF]" + fixedValue + "[-]";
		            }
					else if (funcType == FuncType.AOEAttack)
		            {
		                desc = desc + "[00f6ff]增加AOE伤害：[-][FFFFFF]" + fixedValue + "[-]";
		            }
		        }
				// Each matched weapon contributes one line.
				desc+="\n";
            }
        }
		
		return desc;
	}
}
