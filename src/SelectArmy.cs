/*
 * Keeps one shared static list of selected soldiers and changes it in response to touch gestures.
 * A tap selects one soldier. A quick two-finger release selects every selectable soldier inside
 * the screen rectangle spanned by the fingers. A double tap selects all soldiers sharing the
 * tapped one's type and side. Each successful gesture clears the old selection, opens the army
 * menu, bumps SelectVersion and deselects any selected city building. Static helpers then act on
 * the list: moving soldiers to a clamped ground point and reporting their positions through
 * MassPointCtrl, spawning attack-range circles, or clearing the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectArmy : MonoBehaviour
{

    /// <summary>
    /// Compared against the interval in objs[4] of a two-finger release; anything above 0.2 is
    /// rejected as a box-select.
    /// </summary>
    public const float MAX_ALLOW_SELECT_INTERVAL = 0.2f;
    public const float SELECT_ONE_SOLDIER_RANGE = 1.2345f;
	private const string RANGE_CIRCLE_PATH = "Colliders/FightRadar.prefab";
	
	/// <summary>
	/// May hold destroyed soldiers, which compare equal to null, so readers skip them.
	/// GetSelectedSoldiers hands out this very object, and OnDoubleTap assigns a new list, so a
	/// reference taken earlier stops tracking the selection after a double tap.
	/// </summary>
	private static List<Soldier> selectedSoldiers = new List<Soldier>();
    private static SelectArmy mInstance = null;
	
	private static Object _attackRangeCircle = null;
	/// <summary>
	/// The prefab is loaded from AssetManager on first read and cached for later reads.
	/// </summary>
	public static Object AttackRangeCircle
	{
		get{
			if( _attackRangeCircle == null ) {
				_attackRangeCircle = AssetManager.GetAsset(RANGE_CIRCLE_PATH);
			}
			return _attackRangeCircle;
		}
	}
	
	/// <summary>
	/// Incremented by each of the three gesture handlers whenever they change the selection,
	/// including when a box-select finds nothing. SelectAllAttackSoldier and UnselectAllSoldiers do
	/// not touch it.
	/// </summary>
	public static int SelectVersion = 0;
	
	
	/////////////////////////////////////////////five fingers gesture///////////////////////////////////////////////////
	void OnEnable()
	{
		// All three handlers use key 1000, and OnDisable passes the same key to remove them.
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1000, OnTap);
		FingerManager.RegisterEvent(FingerManager.GestureType.TwoFingersUp, 1000, OnTwoFingersUp);
		FingerManager.RegisterEvent(FingerManager.GestureType.DoubleTap, 1000, OnDoubleTap);
	}

	void OnDisable()
	{
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1000);
		FingerManager.UnregisterEvent(FingerManager.GestureType.TwoFingersUp, 1000);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DoubleTap, 1000);
	}
	
	/// <summary>
	/// The checks run in order, so guide, UI-touch and mass-point checks block selection before
	/// anything else. A selected city building returns true early and skips the fight logic's veto.
	/// </summary>
	public static bool CanSelectArmy()
	{
        if (!BaseMissionGuide.ShouldClickResponse(null))
        {
            return false;
        }
        if (UIManager.IsUITouched()) {
            return false;
        }
		if( MassPointCtrl.IsSettingMassPoint() ) {
			return false;
		}
        if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null)
        {
            return true;
        }
        if (FightCtrl.instance != null && !FightCtrl.instance.fightLogic.CanSelectArmy())
        {
            return false;
        }
		return true;
	}

    bool OnTap(object param)
    {
        if (FightGuide.DisableSigngleSelectSoldier)
        {
            return false;
        }

		if( !CanSelectArmy() ) {
			return false;
		}

        // The tap payload is a list whose element 1 is the finger's screen position.
        List<object> objs = param as List<object>;
        Vector2 fingerPos = (Vector2)objs[1];
		// get the clicked soldier
        Soldier soldier = GetClickedSoldier(fingerPos);

        if (soldier == null)
        {
            return false;
        }

        //select only the clicked soldier
        UnselectAllSoldiers();
        

        soldier.ShowSelection(true);
		selectedSoldiers.Add(soldier);
		ArmyMenu.Open();
		SelectVersion++;
        NewbieGuide.NewbieGuideCtrl.OnSelectSoldier();

        FightGuide.OnSelectSoldier();

        // Dropping the building selection keeps a soldier selection and a building selection from
        // both staying active.
        if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null)
        {
            CityBuildingCtrl.Instance.SelectedBuilding.Deselect();
            CityBuildingCtrl.Instance.SelectedBuilding = null;
        }
		return true;
    }

    bool OnTwoFingersUp(object param)
    {
        if (FightGuide.DisableSigngleSelectSoldier)
        {
            return false;
        }

        if (!CanSelectArmy())
        {
            return false;
        }
		
        List<object> objs = param as List<object>;



        // Payload layout: 0 and 2 are finger indices, 1 and 3 their screen positions, and 4 the
        // time between the two fingers lifting.
        float interval = (float)objs[4];
        if (interval > MAX_ALLOW_SELECT_INTERVAL)
        {
            return false;
        }

        int fingerIndex1 = (int)objs[0];
        Vector2 fingerPos1 = (Vector2)objs[1];
        int fingerIndex2 = (int)objs[2];
        Vector2 fingerPos2 = (Vector2)objs[3];
        // get the selected soldiers and select them
        ShowSelectFrame(fingerPos1, fingerPos2);
        UnselectAllSoldiers();
        SelectSoldierInRect(fingerPos1, fingerPos2);
        // An empty box-select closes the menu, leaving nothing selected.
        if (selectedSoldiers.Count > 0)
        {
            ArmyMenu.Open();
            NewbieGuide.NewbieGuideCtrl.OnSelectSoldier();
        }
        else
        {
            ArmyMenu.Close();
        }

		SelectVersion++;
        if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null)
        {
            CityBuildingCtrl.Instance.SelectedBuilding.Deselect();
            CityBuildingCtrl.Instance.SelectedBuilding = null;
        }
        return true;
    }
	
	bool OnDoubleTap(object param)
    {
        if (FightGuide.DisableDoubleSelectSoldier)
        {
            return false;
        }

			if( !CanSelectArmy() ) {
				return false;
			}
			
			List<object> objs = param as List<object>;
			Vector2 fingerPos = (Vector2)objs[1];
				// get the clicked soldier
			Soldier soldier = GetClickedSoldier(fingerPos);
			
			if (soldier == null)
        {
            return false;
        }
			UnselectAllSoldiers();
			// GetClickedSoldier already rejected defense-side soldiers. The matches are not
			// filtered by CanSelect, though, so soldiers younger than one second join the list
			// while ShowAllSoldiersSelection leaves them unhighlighted.
			List<Soldier> list = GetSoldiersByTypeAndSide(soldier.Type, soldier.side);
			selectedSoldiers = list;
			ShowAllSoldiersSelection(true);
			
			ArmyMenu.Open();
			SelectVersion++;
                NewbieGuide.NewbieGuideCtrl.OnSelectSoldier();

                FightGuide.OnSelectAllSoldier();

                TeachFightGuide.OnSelectOneTypeSoldier(soldier.Type);

                if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null)
        {
            CityBuildingCtrl.Instance.SelectedBuilding.Deselect();
            CityBuildingCtrl.Instance.SelectedBuilding = null;
        }			
			return true;
    }
	
#region static variables
	// Ground fighting bounds is -35 to 85
	
	private static Ray ray;
#endregion

		static Dictionary<int, Soldier> GetSoldierMap() {
			return SoldierUtil.GetSoldierMap();
		}
	/// <summary>
	/// Scans every soldier in the map linearly; returns an empty list when the map is null.
	/// </summary>
	private List<Soldier> GetSoldiersByTypeAndSide(string type, Side side) {
		Dictionary<int, Soldier> map = GetSoldierMap();
		List<Soldier> list = new List<Soldier>();
		if( map == null ) 
			return list;
		foreach (Soldier itemSoldier in map.Values) {
			if (itemSoldier.side == side && itemSoldier.Type == type) {
				list.Add(itemSoldier);
			}
		}
		return list;
		
	}

	public static List<Soldier> GetSelectedSoldiers()
	{
		return selectedSoldiers;
	}

	/// <summary>
	/// Walks backward so RemoveAt does not shift unvisited entries, pruning destroyed soldiers
	/// along the way. Returns true only if at least one attack-side soldier remains. For example,
	/// [attack, null, defense] becomes [attack, defense] and returns true.
	/// </summary>
	public static bool HaveSelectedSoldier(){
		int attackSoldierNum = 0;
		int accSoldierNum = selectedSoldiers.Count;
		for( int i = accSoldierNum - 1; i >= 0; --i) {
			Soldier soldier = selectedSoldiers[i];
			if( soldier == null ) {
				selectedSoldiers.RemoveAt(i);
			} else if( soldier.side == Side.attackSide ) {
				attackSoldierNum++;
			}
		}
		return attackSoldierNum > 0;		
	}
	
	/// <summary>
	/// Hides each live soldier's highlight, then empties the list, destroyed entries included.
	/// </summary>
	public static void UnselectAllSoldiers()
	{
		foreach (Soldier itemSoldier in selectedSoldiers)
		{
			if( itemSoldier == null ) 
				continue;
			itemSoldier.ShowSelection(false);
		}
		selectedSoldiers.Clear();
	}
	
	/// <summary>
	/// Sorting the corners yields a valid rectangle for any drag direction. For example, (300,50)
	/// and (100,200) give min (100,50) and max (300,200).
	/// </summary>
	public static void ShowSelectFrame(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		float newMinX = Mathf.Min(fingerPos1.x, fingerPos2.x);
		float newMinY = Mathf.Min(fingerPos1.y, fingerPos2.y);
		float newMaxX = Mathf.Max(fingerPos1.x, fingerPos2.x);
		float newMaxY = Mathf.Max(fingerPos1.y, fingerPos2.y);
        Rect rc = Rect.MinMaxRect(newMinX, newMinY, newMaxX, newMaxY);
		ArmySelectionDraw.Show(rc);
    }
	
	/// <summary>
	/// Rejects null and defense-side soldiers, and any soldier whose createTime is less than one
	/// second behind realtimeSinceStartup. For example, created at 10.5 and checked at 11.2 gives
	/// 0.7, so it is rejected.
	/// </summary>
	public static bool CanSelect(Soldier soldier)
	{
		if( soldier == null )
			return false;
		if (soldier.side == Side.defenseSide)
        {
			return false;
        }
        if (Time.realtimeSinceStartup - soldier.createTime < 1.0f)
        {
            return false;
        }
		return true;
	}
	
	/// <summary>
	/// Same as CanSelect but without the one-second age check, so freshly created attack soldiers
	/// are included.
	/// </summary>
	public static bool CanSelectAll(Soldier soldier)
	{
		if (soldier == null)
		{
			return false;
		}
		if (soldier.side == Side.defenseSide)
        {
			return false;
        }
		return true;
	}
	
	/// <summary>
	/// Appends to the current selection without clearing it; OnTwoFingersUp clears first.
	/// </summary>
	public static void SelectSoldierInRect(Vector2 fingerPos1, Vector2 fingerPos2)
    {
        float newMinX = Mathf.Min(fingerPos1.x, fingerPos2.x);
        float newMinY = Mathf.Min(fingerPos1.y, fingerPos2.y);
        float newMaxX = Mathf.Max(fingerPos1.x, fingerPos2.x);
        float newMaxY = Mathf.Max(fingerPos1.y, fingerPos2.y);
        Rect rc = Rect.MinMaxRect(newMinX, newMinY, newMaxX, newMaxY);
        List<Soldier> soldiers = GetSoldiersInScreenRect(rc);
		foreach(Soldier itemSoldier in soldiers)
		{
			if (!CanSelect(itemSoldier))
			{
				continue;
			}
			
			itemSoldier.ShowSelection(true);
			selectedSoldiers.Add(itemSoldier);	
		}
    }
	
	/// <summary>
	/// Reads SoldierUtil.attackSoldierMap rather than the full map. It does not open the menu or
	/// bump SelectVersion.
	/// </summary>
	public static void SelectAllAttackSoldier()
	{
		UnselectAllSoldiers();
		Dictionary<int, Soldier> attackSoldier = SoldierUtil.attackSoldierMap;
		foreach(Soldier itemSoldier in attackSoldier.Values)
		{
			if (!CanSelectAll(itemSoldier))
			{
				continue;
			}
			itemSoldier.ShowSelection(true);
			selectedSoldiers.Add(itemSoldier);
		}
		TeachFightGuide.OnSelectAllSoldier();

	}
	
	/// <summary>
	/// Returns null for an empty selection. Otherwise each circle is parented to its soldier, so
	/// Unity destroys it along with that soldier.
	/// </summary>
	public static List<GameObject> ShowSelectedAttackRange(float MultRange)
	{
		if (selectedSoldiers.Count <= 0)
		{
			return null;
		}
		List<GameObject> rangeList = new List<GameObject>();
		for (int i = 0; i < selectedSoldiers.Count; i++)
		{
			if (selectedSoldiers[i] == null)
				continue;
			GameObject circle = Object.Instantiate(AttackRangeCircle) as GameObject;
            circle.transform.parent = selectedSoldiers[i].transform;
            // The small 0.09 lift places the circle just above the soldier's origin.
            circle.transform.localPosition = new Vector3(0, 0.09f, 0);
			
			// The stored value must be a boxed float, because an unboxing cast throws for other
			// numeric types. The prefab's scale is multiplied by range times MultRange, so range 5
			// with MultRange 1.5 scales it by 7.5.
			float range = (float)ArmyNatureData.GetValueByKey (selectedSoldiers[i].StrId, "range") * MultRange;
			circle.transform.localScale *= range;
			
            rangeList.Add(circle);
		}
		return rangeList;
	}
   
    /// <summary>
    /// Gets the clicked soldier. Returns null if no soldier was clicked
    /// </summary>
    /// <param name='fingerPos'>
    /// The position in pixels.
    /// </param>
    static Soldier GetClickedSoldier(Vector2 fingerPos)
    {
        Vector3 cursorPos = MainCamera.Instance.GetEyesightPos(fingerPos);
        Soldier soldier = null;
		// Hit-testing goes through the UnitSelect raycast, then CanSelect filters out defense-side
		// or too-new soldiers.
		soldier = GetTappedSoldier(fingerPos);
		if (!CanSelect(soldier))
		{
			return null;
		}
        return soldier;
    }

	// <summary>
	/// Gets the soldiers in a rectangular area of the screen in pixels.
	/// </summary>
	/// <returns>
	/// The soldiers.
	/// </returns>
	/// <param name='rc'>
	/// Rc.
	/// </param>
	public static List<Soldier> GetSoldiersInScreenRect(Rect rc)
	{
		Dictionary<int, Soldier> soldiersMap = GetSoldierMap ();
		List<Soldier> list = new List<Soldier> ();
		if (soldiersMap == null)
			return list;
		foreach (Soldier itemSoldier in soldiersMap.Values)
		{
			if( itemSoldier == null )
				continue;
			// Projects transform.localPosition through MainCamera.GetScreenPos. Rect.Contains
			// counts the min edges but not the max edges. No side or age filter is applied here,
			// so callers must filter.
			Vector2 pos = MainCamera.Instance.GetScreenPos(itemSoldier.transform.localPosition);
			if (rc.Contains(pos))
			{
				list.Add(itemSoldier);
			}
		}
		
		return list;
	}
	
	public static List<Soldier> GetSoldiersAtScreenPos(Vector2 screenPos)
	{
		// The screen point is mapped onto the ground, and its x and z become the 2D centre of a
		// one-unit search.
		Vector3 pt = MainCamera.Instance.GetEyesightPos (screenPos);
		List<Soldier> list = GetSoldiersInArea (new Vector2(pt.x, pt.z), 1.0f);
		return list;
	}

	/// <summary>
	/// Both axes are clamped to the -35..85 ground bounds, so (100, -40) becomes (85, -35). Every
	/// live soldier gets the same scaled target, keyed by its ServerId. The last live soldier is
	/// passed to the order audio, or null when none is selected, and a network message is sent only
	/// when at least one soldier moved.
	/// </summary>
	public static void MoveSoldiersTo(Vector2 targetPos)
	{
        targetPos.x = Mathf.Clamp(targetPos.x, -35f, 85f);
        targetPos.y = Mathf.Clamp(targetPos.y, -35f, 85f);
        Dictionary<string, object> posMap = new Dictionary<string, object>();
        Vector3 worldPos = new Vector3(targetPos.x, 0.2f, targetPos.y);
        Int2 scalePos = MassPointCtrl.Pos2ScaledInt2(worldPos);
        Soldier soldier = null;
		foreach (Soldier itemSoldier in selectedSoldiers)
		{
			if( itemSoldier == null )
				continue;
			itemSoldier.GiveMoveOrder(targetPos, false);

            posMap[itemSoldier.ServerId] = new List<object>() {scalePos.x, scalePos.y};
            soldier = itemSoldier;
		}



        AudioManager.PlayArmyOrderAudio(soldier);
        
        if (posMap.Count > 0)
        {
            MassPointCtrl.C2SSetSoldierPos(posMap);
        }
    }
	
	public static void MoveSoldiersToScreenPos(Vector2 screenPos)
	{
		// GetEyesightPos gives a ground point whose x and z form the 2D target.
		Vector3 pos = MainCamera.Instance.GetEyesightPos (screenPos);
		Vector2 targetPos = new Vector2(pos.x, pos.z);
        MoveSoldiersTo(targetPos);
    }

	/// <summary>
	/// Soldiers that fail CanSelect keep their current highlight state, whatever value show has.
	/// </summary>
	public static void ShowAllSoldiersSelection(bool show)
	{
		if( selectedSoldiers == null )
			return;
		foreach (Soldier itemSoldier in selectedSoldiers)
		{
			if (!CanSelect(itemSoldier))
			{
				continue;
            }
			itemSoldier.ShowSelection(show);
		}
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	/// <summary>
	/// The selection is cleared on every call, but the module is added only when no instance has
	/// awakened yet.
	/// </summary>
	public static void Init()
	{
		UnselectAllSoldiers();
        if (mInstance == null)
        {
            Main.AddModule(typeof(SelectArmy), "SelectArmy");
        }
            
	}
	
	
	public static void Clear()
	{
		UnselectAllSoldiers();
		if( mInstance != null )
			Main.DelModule(mInstance);
	}
	

	
	public static void OnUIButtonClicked (UIEventSender evtSender)
	{
       
		// Any button under the InfoPanel path clears the selection. The menu is not closed and
		// SelectVersion is not bumped.
		if (evtSender.GetEventFullName().StartsWith("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel"))
		{
			UnselectAllSoldiers();
		}
	}

    /// <summary>
    /// Gets the soldiers in area.
    /// </summary>
    /// <returns>
    /// The soldiers in area, in the order from the highest node to the lower nodes.
    /// </returns>
    /// <param name='worldPos'>
    /// World pos.
    /// </param>
    /// <param name='radius'>
    /// Radius.
    /// </param>
    public static List<Soldier> GetSoldiersInArea(Vector2 worldPos, float radius)
    {
        Vector3 pt = new Vector3(worldPos.x, 0, worldPos.y);
        // The sphere is centred at ground height 0, and colliders that do not map to a soldier are
        // dropped.
        Collider[] colls = Physics.OverlapSphere(pt, radius);
        List<Soldier> list = new List<Soldier>();
        foreach (Collider itemColl in colls)
        {
            Soldier soldier = SoldierUtil.GetSoldierFromCol(itemColl);
            if (soldier != null)
            {
                list.Add(soldier);
            }
        }
        return list;
    }

    /// <summary>
    /// Gets the tapped soldier. Returns null if no soldier was tapped.
    /// </summary>
    /// <param name='screenPos'>
    /// The screen position.
    /// </param>
	public static Soldier GetTappedSoldier(Vector2 screenPos)
	{
		Soldier soldier = null;
		// The ray is kept in a static field so Update can draw the last one.
		ray = Camera.main.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0.0f));
		RaycastHit hit;
		int layer = LayerMask.NameToLayer("UnitSelect");
		// The mask limits hits to the UnitSelect layer. A hit transform without a Soldier
		// component yields null.
		if (Physics.Raycast(ray, out hit, float.MaxValue, 1 << layer))
		{
			soldier = hit.transform.GetComponent<Soldier>();
		}
		
		return soldier;
	}
	
	// Helper function to visualize the Raycast in the Editor
	void Update()
	{
		// Debug.DrawRay only shows in the editor's Scene view, redrawing the most recent tap ray
		// every frame.
		Debug.DrawRay(ray.origin, ray.direction * float.MaxValue, Color.yellow);
	}
}
