/*
 * Turns touch gestures into a selection of the player's soldiers and into move or attack orders
 * for them. All handlers share one static list of selected soldiers, which other callers read
 * through GetSelectedSoldiers. A single tap selects one soldier, and a double tap selects every
 * soldier of that soldier's type and side. A two-finger release whose span is 0.2 or less selects
 * the soldiers inside the box the fingers mark. A second Tap handler, registered under 2000, sends
 * the selection to the tapped ground point or after the tapped soldier.
 */
using System.Collections.Generic;
using UnityEngine;

public class EvpArmy : MonoBehaviour
{
	static List<Soldier> selectedSoldiers = new List<Soldier>();

	/// <summary>
	/// Each registration is paired with an UnregisterEvent call for the same gesture and number in
	/// OnDisable.
	/// </summary>
	void OnEnable()
	{
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1000,
			OnTap);
		FingerManager.RegisterEvent(FingerManager.GestureType.TwoFingersUp, 1000,
			OnTwoFingersUp);
		FingerManager.RegisterEvent(FingerManager.GestureType.DoubleTap, 1000,
			OnDoubleTap);
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 2000,
			OnTapMoveArmy);
	}
	
	void OnDisable()
	{
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1000);
		FingerManager.UnregisterEvent(FingerManager.GestureType.TwoFingersUp, 1000);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DoubleTap, 1000);
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 2000);
	}

	public static void UnselectAllSoldiers()
	{
		foreach (Soldier s in selectedSoldiers) {
			if (s == null)
				continue;
			s.ShowSelection(false);
		}
		selectedSoldiers.Clear();
	}

	public static bool CanSelect(Soldier soldier)
	{
	    if (soldier == null)
	        return false;
		// The invaders of a space fortress chapter are the attacking side; the player selects his own
		// soldiers, which defend.
		if (soldier.side == Side.attackSide)
			return false;
		// createTime is compared on the realtimeSinceStartup clock: a soldier created at 10.0 and
		// checked at 11.5 is 1.5 seconds old, so it is refused.
		if (Time.realtimeSinceStartup - soldier.createTime < 2.0f)
			// 对出生两秒内的兵不能框选
			return false;
		
		return true;
	}

	static Soldier GetClickedSoldier(Vector2 fingerPos)
	{
		Vector3 worldPos = MainCamera.Instance.GetEyesightPos(fingerPos);
		
		Soldier s = null;
		s = SelectArmy.GetTappedSoldier(fingerPos);

		if (!CanSelect(s))
			return null;
		
		return s;
	}

	bool OnTap(object param)
	{
		// lp[1] holds the finger's screen position.
		List<object> lp = param as List<object>;
		Vector2 p = (Vector2)lp[1];

		Soldier s = GetClickedSoldier(p);
		if (s == null)
			return false;
		// A tap on a selectable soldier replaces the selection. A tap on nothing leaves the
		// selection unchanged and returns false.
		UnselectAllSoldiers();
		s.ShowSelection(true);
		selectedSoldiers.Add(s);
		NewbieGuide.NewbieGuideCtrl.OnSelectSoldier();
		// 通知引导系统
		FightGuide.OnSelectSoldier();
		return true;
	}

	bool OnTwoFingersUp(object param)
	{
		List<object> lp = param as List<object>;
		float span = (float)lp[4];
		// A span above 0.2 rejects the gesture; lp[1] and lp[3] carry the two finger positions.
		if (span > 0.2f)
			return false;
		
		int fid0 = (int)lp[0];
		Vector2 p0 = (Vector2)lp[1];
		int fid1 = (int)lp[2];
		Vector2 p1 = (Vector2)lp[3];
		
		SelectArmy.ShowSelectFrame(p0, p1);
		UnselectAllSoldiers();
		SelectSoldierInRect(p0, p1);
		return true;
	}

	public static void SelectSoldierInRect(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		// Sorting the corners lets the fingers lie in either diagonal order: (300,100) and
		// (100,250) give a rect from (100,100) to (300,250). Soldiers are added to whatever is
		// already selected, so callers clear the selection first.
		float minX = Mathf.Min(fingerPos1.x, fingerPos2.x);
		float minY = Mathf.Min(fingerPos1.y, fingerPos2.y);
		float maxX = Mathf.Max(fingerPos1.x, fingerPos2.x);
		float maxY = Mathf.Max(fingerPos1.y, fingerPos2.y);
		
		Rect rc = Rect.MinMaxRect(minX, minY, maxX, maxY);
		
		List<Soldier> soldiers = GetSoldiersInScreenRect(rc);
		foreach (Soldier s in soldiers) {
			if (!CanSelect(s))
				continue;
			s.ShowSelection(true);
			selectedSoldiers.Add(s);
		}		
	}

	public static List<Soldier> GetSoldiersInScreenRect(Rect rc)
	{
		Dictionary<int, Soldier> soldierMap = GetSoldierMap();
		List<Soldier> ss = new List<Soldier>();
		if (soldierMap == null)
			return ss;
		
		foreach (Soldier s in soldierMap.Values) {
			if (s == null)
				continue;
			
			Vector2 p = MainCamera.Instance.GetScreenPos(s.transform.localPosition);
			
			// Rect.Contains counts points on the min edges as inside and points on the max edges
			// as outside.
			if (rc.Contains(p))
				ss.Add(s);
		}
		
		return ss;
	}

	bool OnDoubleTap(object param)
	{
		List<object> lp = param as List<object>;
		Vector2 p = (Vector2)lp[1];

		Soldier s = GetClickedSoldier(p);
		if (s == null)
			return false;
				
		UnselectAllSoldiers();
		
		List<Soldier> ss = GetSoldiersByTypeAndSide(s.Type, s.side);
		
		// The new list replaces the shared list rather than being appended to it.
		selectedSoldiers = ss;
		ShowAllSoldiersSelection(true);
		
		return true;
	}

	bool OnTapMoveArmy(object param)
	{
		if (UIManager.IsUITouched())
			return false;
		
		List<object> lp = param as List<object>;
		Vector2 p = (Vector2)lp[1];
		
		// 如果点中敌兵，则处于指定攻击状态
		Soldier s = SelectArmy.GetTappedSoldier(p);
		// The tapped soldier is not filtered by side. Any hit with a non-empty selection becomes a
		// chase order, which skips dead soldiers and those already targeting the hit soldier.
		if (selectedSoldiers.Count > 0 && s != null) {
			foreach (Soldier chaseSoldier in selectedSoldiers) {
                if (chaseSoldier == null || chaseSoldier.Hp <= 0)
                    continue;
                if (chaseSoldier.target == s)
                    continue;
				chaseSoldier.GiveChaseAttackSoldierOrder(s, false); // 指定攻击
			}
			TapEffect.ShowTapEffect(p, Color.red);
			return true;
		}
		
		// With no hit, the tap's ground point becomes the move target.
		MoveSoldiersToScreenPos(p);
		TapEffect.ShowTapEffect(p, Color.white);
		return true;
	}

	static Dictionary<int, Soldier> GetSoldierMap()
	{
		return SoldierUtil.GetSoldierMap();
	}

	List<Soldier> GetSoldiersByTypeAndSide(string type, Side side)
	{
		Dictionary<int, Soldier> soldierMap = GetSoldierMap();
		List<Soldier> ss = new List<Soldier>();
		if (soldierMap == null)
			return ss;
		
		foreach (Soldier s in soldierMap.Values) {
			if (s.side == side
			    && s.Type == type)
				ss.Add(s);
		}
		
		return ss;
	}

	public static void ShowAllSoldiersSelection(bool show)
	{
		if (selectedSoldiers == null)
			return;
		
		foreach (Soldier s in selectedSoldiers) {
			if (!CanSelect(s))
				continue;
			s.ShowSelection(show);
		}
	}

	public static void MoveSoldiersToScreenPos(Vector2 screenPos)
	{
		Vector3 eyesightPos = MainCamera.Instance.GetEyesightPos(screenPos);
		// The ground point's z becomes the 2D y coordinate.
		Vector2 worldPos = new Vector2(eyesightPos.x, eyesightPos.z);
		MoveSoldiersTo(worldPos);
	}

	/// <summary>
	/// Moves the soldiers to.
	/// </summary>
	/// <param name='targetPos'>
	/// 横轴为x轴, 纵轴为y轴
	/// </param>
	public static void MoveSoldiersTo(Vector2 targetPos)
	{
		//限制边界
		targetPos.x = Mathf.Clamp(targetPos.x, -35f, 85f);
		// Together with the line above, this keeps targets inside the -35..85 square: (100,-50)
		// becomes (85,-35).
		targetPos.y = Mathf.Clamp(targetPos.y, -35f, 85f);

        Dictionary<string, object> infoDict = new Dictionary<string, object>();
		Vector3 targetPos3D = new Vector3(targetPos.x, 0.2f, targetPos.y);
		Int2 targetPosMass = MassPointCtrl.Pos2ScaledInt2(targetPos3D);
		Soldier lastOne = null;
		foreach (Soldier s in selectedSoldiers) {
			if (s == null)
				continue;
			s.GiveMoveOrder(targetPos, false);
			
			infoDict[s.ServerId] = new List<object>()
				{targetPosMass.x, targetPosMass.y};
			lastOne = s;
		}
		
		AudioManager.PlayArmyOrderAudio(lastOne);
	}

	public static List<Soldier> GetSelectedSoldiers()
	{
		return selectedSoldiers;
	}
	
	public static void OnSoldierDead(Soldier soldier)
	{
		foreach (Soldier s in selectedSoldiers) {
			if (soldier == s) {
				// Leaving the loop right after Remove stops the enumeration of a modified list,
				// which would otherwise throw.
				selectedSoldiers.Remove(soldier);
				break;
			}
		}
	}


	// 选择所有部队
	public static void SelectAllDefendSoldier()
	{
		UnselectAllSoldiers();
		// Reads the defense soldier map directly, not the soldier map that the rect and type
		// queries use.
		foreach (Soldier s in SoldierUtil.defenseSoldierMap.Values) {
			if (!CanSelect(s))
				continue;
			s.ShowSelection(true);
			selectedSoldiers.Add(s);
		}
	}
}
