/*
 * Turns a tap into a move order for the selected soldiers while the component is enabled. It
 * registers its tap handler with FingerManager under 2000 and removes it on disable. A tap is
 * ignored when the UI was touched, when no attack-side soldier is selected, or when it hits a
 * building. Otherwise the soldiers head for the tapped ground point and a white tap effect plays.
 * Init adds the module once and Clear removes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveArmy : MonoBehaviour {

    static MoveArmy mInstance;
	///////////////////////////////////////////////
	void OnEnable()
	{
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 2000, OnTapMoveArmy);
	}
	
	void OnDisable()
	{
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 2000);
	}
	



	bool OnTapMoveArmy(object param)
	{
        if (UIManager.IsUITouched())
        {
            return false;
        }
		if( !SelectArmy.HaveSelectedSoldier() ){
			return false;
		}
		List<object> objs = param as List<object>;
		Vector2 fingerPos = (Vector2)objs[1];
		Vector3 point;
		BuildingBase building;
		bool isBuilding = CityBuildingCtrl.Instance.GetHitInfo(fingerPos, out point, out building);
		// A tap landing on a building returns false, so it is reported as not handled and no move
		// order is given.
		if (isBuilding && building != null) {
			return false;
		}
        SelectArmy.MoveSoldiersToScreenPos(fingerPos);
        TapEffect.ShowTapEffect(fingerPos, new Color(1f,1f,1f,1f));
        return true;
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	public static void Init()
	{
        if (mInstance == null)
        {
            Main.AddModule(typeof(MoveArmy), "MoveArmy");
        }
	}
	
	
	public static void Clear()
	{
		if( mInstance != null )
			Main.DelModule(mInstance);
	}
	
	
}
