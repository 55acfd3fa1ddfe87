/*
 * Runs one city building on a 50-by-50 cell grid. It holds the building's placement, upgrade,
 * research and resource fields, converts between grid cells and local positions, and drives its
 * countdown and tip widgets. A drag runs as a sequence: MoveBegin saves the start cell, MovingTo
 * follows the pointer and tests each footprint, MoveEnd snaps to a cell, and Deselect either sends
 * a move request or restores the saved cell. Upgrade, cancel and finish-now actions go through
 * dialogs, one-second freeze coroutines and TcpRpc calls. UpdateState turns the timing fields into
 * a State and calls BeginUpgrade or DoneUpgrade only when the state changes, while a half-second
 * coroutine keeps the countdown current.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class BuildingBase : MonoBehaviour
{
    /// <summary>
    /// Setting this finds the "Label" and "ProgressBar" children once and caches their components
    /// for CustomUpdate. Assigning null stores null and returns before the lookups, so the
    /// previously cached label and slider are kept.
    /// </summary>
    public Transform CountDown
    {
        get { return countDown; }
        set
        {
            countDown = value;
            if (countDown == null)
                return;
            countDownLabel = countDown.Find("Label").GetComponent<UILabel>();
            countDownSlider = countDown.Find("ProgressBar").GetComponent<UISlider>();
        }
    }

    /// <summary>
    /// Type must already be set when this is assigned, because the switch reads it at assignment
    /// time and never again.
    /// </summary>
    public Transform HudTips
    {
        get { return hudTips; }
        set
        {
            hudTips = value;
            if (hudTips == null)
                return;
            hudTipsLabel= hudTips.Find("Label").GetComponent<UILabel>();
            
            // The icon is hidden first and shown again only for the four listed types, each with
            // its own sprite; any other Type leaves it hidden.
            hudTipsLabel.transform.parent.Find("Icon").gameObject.SetActive(false);
            //兵工厂
            switch (Type)
            {
                case "b1007":
                    hudTipsLabel.transform.parent.Find("Icon").gameObject.SetActive(true);
                    hudTipsLabel.transform.parent.Find("Icon").gameObject.GetComponent<UISprite>().spriteName = "train_by";
                    break;
                case "b1013":
                    hudTipsLabel.transform.parent.Find("Icon").gameObject.SetActive(true);
                    hudTipsLabel.transform.parent.Find("Icon").gameObject.GetComponent<UISprite>().spriteName = "train_jx";
                    break;
                case "b1012":
                    hudTipsLabel.transform.parent.Find("Icon").gameObject.SetActive(true);
                    hudTipsLabel.transform.parent.Find("Icon").gameObject.GetComponent<UISprite>().spriteName = "train_fj";
                    break;
                //研究所
                case "b1014":
                    hudTipsLabel.transform.parent.Find("Icon").gameObject.SetActive(true);
                    hudTipsLabel.transform.parent.Find("Icon").gameObject.GetComponent<UISprite>().spriteName = "yanjiu02";
                    break;
            }
            
        }
    }

    public Transform ResourceCollectionIcon
    {
        get { return resourceCollectionIcon; }
        set { resourceCollectionIcon = value; }
    }

    public string Uid
    { get; set; }

    /// <summary>
    /// Level 0 is looked up as level 1, so Level 0 and Level 1 both resolve to
    /// GetIdFromTypeLevel(Type, 1).
    /// </summary>
    public string Id
    {
        get { return UtilString.GetIdFromTypeLevel(Type, Level == 0 ? Level + 1 : Level); }
    }

    public string Type
    { get; set; }

    public BuildingState State
    { get; set; }
    /// <summary>
    /// UpdateState copies State here before it recomputes State.
    /// </summary>
    public BuildingState prevState
    { get; set; }

    public BuildingCategory Category
    { get; set; }

    public int Level
    { get; set; }

    public int Size
    { get; set; }

    public Int2 Coordinate
    { get; set; }

    public List<Int2> BoundingArea
    { get; set; }

    public Obstacle Obstacle
    { get; set; }

    public bool IsUnconfirmed
    { get; set; }

	public int CostGold
	{ get; set; }

    public int CreatedTime
    { get; set; }

    public int UpgradeStartTime
    { get; set; }

    public int UpgradeDuration
    { get; set; }

    //-------------------------------------------------
    public int Capacity
    { get; set; }

    /// <summary>
    /// Each of the four capacity types starts with a zero entry, so a lookup by any of them finds a
    /// key. The Resources setter swaps in a whole new dictionary.
    /// </summary>
    Dictionary<CapacityType, int> resources = new Dictionary<CapacityType, int>
        {
            {CapacityType.Mineral   , 0},
            {CapacityType.Gas       , 0},
            {CapacityType.DarkMatter, 0},
            {CapacityType.Population, 0},
        };
    public Dictionary<CapacityType, int> Resources
    {
        get { return resources; }
        set { resources = value; }
    }

    public int LastCollectTime
    { get; set; }

    public int CollectInterval
    { get; set; }

    public CapacityType CapacityType
    { get; set; }

    //-------------------------------------------------
    public int BoostStartTime
    { get; set; }

    public int BoostDuration
    { get; set; }

	public string ResearchTarget
	{ get; set; }

	public int ResearchStartTime
	{ get; set; }

	public int ResearchDuration
	{ get; set; }

	public bool IsDragging
	{ get; set; }

	public Transform Hud3D
	{ get; set; }

    Transform countDown;
    protected UILabel countDownLabel;
    protected UISlider countDownSlider;

    Transform hudTips;
    protected UILabel hudTipsLabel;

    Transform resourceCollectionIcon;

	public Transform FullIndicator
	{ get; set; }

	public GameObject UpgradingModel
	{ get; set; }

	public Transform StaticBase
	{ get; set; }

	/// <summary>
	/// A building that is never dragged counts as placeable.
	/// </summary>
	public BuildingBase()
	{
		canReach = true;
	}

	public bool CanReach
	{
		get { return canReach; }
		set { canReach = value; }
	}

    public delegate void BuildingCallback(BuildingBase building);
    public BuildingCallback OnBuildingDestroy;

	/// <summary>
	/// Reads the flag that BeginUpgrade sets and that CustomUpdate clears when it sends the finish
	/// request.
	/// </summary>
	public bool isClientUpgrading
	{
		get
		{
			return isClientDetermineUpgrading;
		}
	}

    /// <summary>
    /// The coroutine is started by name, so the StopCoroutine call with the same name in OnDisable
    /// can stop it. Each re-enable starts it again.
    /// </summary>
    void OnEnable()
    {
        this.StartCoroutine("UpdateEveryFiveSec");
    }

    void OnDisable()
    {
        this.StopCoroutine("UpdateEveryFiveSec");
    }

    /// <summary>
    /// Waits for the end of the first frame, then calls CustomUpdate every half second for as long
    /// as the component stays enabled.
    /// </summary>
    IEnumerator UpdateEveryFiveSec()
    {
        yield return new WaitForEndOfFrame();
        while (true)
        {
            CustomUpdate();
            yield return new WaitForSeconds(0.5f);

        }
    }

    #region Building action

	/// <summary>
	/// This does two jobs. It ticks the upgrade countdown while this client has an upgrade running,
	/// and it keeps an open finish-now dialog in step with the remaining time.
	/// </summary>
	protected virtual void CustomUpdate()
	{
		if (this.CountDown && isClientDetermineUpgrading)
		{
			// Example: with start 1000, duration 300 and server time 1150, leftSec is 150. The
			// slider then reads (300 - 150) / 300 = 0.5.
			int leftSec = UpgradeStartTime + UpgradeDuration - TimeManager.GetServerTime();
			string str = UtilMath.FormatCdTime(leftSec);

            float prevSliderValue = countDownSlider.value;

			countDownLabel.text = str;
			countDownSlider.value = ((float)(UpgradeDuration - leftSec) / (float)(UpgradeDuration * 1f));

			// The previous and new slider values are compared, so the phase-2 model loads only on
			// the one tick where the slider crosses 0.5, not on every tick after it.
			if (this.State == BuildingState.Upgrading && prevSliderValue < 0.5f && countDownSlider.value >= 0.5f)
			{
				SwitchUpgradingModel(2);
                if (CompletedImmediately.GetInstance())
                {
                    CompletedImmediately.GetInstance().RefreshValue(gameObject, Type, Level);
                }
			}

			// The finish request goes out once the countdown is at least one second past zero.
			// Clearing the flag stops this block, so the request is sent once per upgrade.
			if (leftSec <= -1)
			{
				List<object> args = new List<object>();
				args.Add(Uid);
				TcpRpc.Call(1003, args);
				isClientDetermineUpgrading = false;
			}

		}

        // While the gold prompt is open, its message is rewritten each tick with the gold needed
        // for the time left. The dialog closes as soon as no time is left.
        if (isFinishImmediatelyDialogOpening)
        {
            int leftSec = UpgradeStartTime + UpgradeDuration - TimeManager.GetServerTime();
            if (leftSec <= 0)
            {
                AlertDialog.Close();
                isFinishImmediatelyDialogOpening = false;
                return;
            }

            int needGold = UtilMath.ConvertBuildTimeToGold(leftSec);

            AlertDialog.setMsg(string.Format("是否花费{0}军费立即完成建造", UtilString.FormatGreen(needGold.ToString())));
        }
	}

    /// <summary>
    /// Places the building from Coordinate. It fills BoundingArea, resets the scale and moves the
    /// building to the center of its footprint. Hud3D is raised by the HP-bar offset for this type
    /// and level, using level 1 when Level is 0.
    /// </summary>
    public virtual void Init()
    {
		BoundingArea = CalculateBoundingArea(Coordinate);
        RecalculateObstacleArea(null);
        gameObject.transform.localScale = Vector3.one;

        Vector3 bottomLeftPos = CalculatePosition(Coordinate);//  model 占位是从中心开始
		transform.localPosition = bottomLeftPos;

        if (Hud3D != null)
            Hud3D.position = new Vector3(transform.position.x, transform.position.y + FightBuildingDataInfo.GetHpBarPos(Type, Level == 0 ? Level + 1 : Level).y, transform.position.z);

        if (StaticBase == null)
            return;

        Transform BaseTransform = StaticBase;
        // The base is scaled to Size on every axis, and its texture is tiled Size times so that
        // each cell shows one repeat. Only a building with a StaticBase reaches this point and
        // gets a navmesh obstacle.
        BaseTransform.localScale = new Vector3(Size, Size, Size);
        BaseTransform.localPosition = new Vector3(0, 0, 0);

        BaseTransform.renderer.material.mainTextureScale = new Vector2(Size, Size);
		BaseTransform.renderer.material.color = new Color(0f, 100f / 255f, 1f);

        obstacle = BuildingUtil.AddBuildingObstacle(gameObject, Size);
    }

	//Triggered by CityCameraCtrl.OnTouchDown except upgrading state
    public virtual void Select()
    {
        // ShowBase runs even for unconfirmed buildings. The menus, sounds, attack range and guide
        // hooks below run only for confirmed ones.
        CityBuildingCtrl.Instance.ShowBase(this);
        
        if (IsUnconfirmed)
            return;

        ArmyMenu.Close();

		BuildingMenu.Show();

        // An upgrading building plays a fixed sound; any other building plays the select sound for
        // its Id.
        if (State == BuildingState.Upgrading)
            AudioManager.PlayOnce("m150");
        else
            AudioManager.PlaySelectBuilding(Id);

        CityBuildingCtrl.ShowAttackRange(this);

        BuildingUtil.PlaySelectEffect(transform);

		if(BaseMissionGuide.Instance != null)
		{
			BaseMissionGuide.Instance.OnBuildingSelected(transform);
		}

        if (TrainSoldierTip.GetSoldierTip())
            TrainSoldierTip.CheckSoldierGuide(this);

        //deselect all selected soldiers
        SelectArmy.UnselectAllSoldiers();
    }

    //Triggered by CityCameraCtrl.OnTouchUp
    public virtual void Deselect()
    {
        // The visual cleanup up to the attack range runs for every building. The move handling
        // below runs only for a confirmed building that was being dragged.
        BuildingTweenColor.Clear();

        CityBuildingCtrl.Instance.HideBase();
		BuildingMenu.DelayHide();

        FrontShow(false);

        CityBuildingCtrl.HideAttackRange();

        if (IsUnconfirmed)
            return;

        if (IsDragging == false)
            return;

        // A move is committed only when the last footprint was reachable and differs from the cell
        // saved at drag start. In that case the Coordinate set by MoveEnd is kept and the server
        // is told the new x and y. Otherwise UpdateCoor puts the building back on originCoor.
        if (canReach && Coordinate.Equals(originCoor) == false)
        {
            List<object> args = new List<object>();
            args.Add(Uid);
            args.Add(Coordinate.x);
            args.Add(Coordinate.y);
            TcpRpc.Call(1002, args);

            AudioManager.PlaySingleAndStopForwardBuilding("m149");//移动建筑

            LoadSmokingEffect();

            IsDragging = false;
        }
        else
        {
            IsDragging = false;
            canReach = true;
            UpdateCoor(originCoor);
        }
    }

    //Triggered by CityCameraCtrl.OnTouchDrag
    public void MoveBegin()
    {
        // The building's own obstacle is turned off for the drag. UpdateCoor turns it back on.
        if (obstacle != null)
            obstacle.enabled = false;

        MainInfo.JustUnActive();
        BuildingMenu.Hide();
		CityGuide.Instance.OnBuildingMoveBegin();

        CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(1f, 1f, 1f, 1f);

        // originCoor is saved only on the first call of a drag, so later calls keep the starting
        // cell that Deselect may restore.
        if (IsDragging == false)
        {            
            originCoor = Coordinate;
            IsDragging = true;

            RandomEffect[] effects = GetComponents<RandomEffect>();
            if (effects.Length > 0)
            {
                foreach (var effect in effects)
                {
                    effect.DeActiveEffect();
                }
            }
        }
        FrontShow(true); 
        canReach = true;

        CityBuildingCtrl.Instance.ShowBaseStatus(IsDragging);

        AudioManager.PlayMoveBuilding(Id);

        if (Hud3D != null)
            Hud3D.gameObject.SetActive(false);
    }


    //Triggered by CityCameraCtrl.OnTouchMove
    public void MovingTo(Vector3 worldPos)
    {
        // The raw world position is kept so that MoveEnd can recompute the final cell from it.
        movingPosition = worldPos;

        Int2 coor = CalculateCoordinate(worldPos);
        Vector3 pos = CalculatePosition(coor);
		// While dragged, the model floats 0.4 above the base, which sits at the grid height.
		transform.localPosition = new Vector3(pos.x, pos.y + 0.4f, pos.z);
        movingBoundingArea = CalculateBoundingArea(coor);

        canReach = true;
        // canReach is reset, then cleared at the first footprint cell that is already occupied or
        // off the map. Example: Size 3 at (10,10) checks the nine cells from (10,10) to (12,12).
        foreach (Int2 grid in movingBoundingArea)
        {
            if (CityBuildingCtrl.Instance.BoundingArea.Contains(grid) || Map.IsCoorValid(grid) == false)
            {
                canReach = false;
                break;
            }
        }

		CityBuildingCtrl.Instance.UpdateBasePos(new Vector3(pos.x, pos.y, pos.z));

        CityBuildingCtrl.Instance.UpdateBaseColor(canReach);
    }

    //Triggered by CityCameraCtrl.OnTouchUp
    public void MoveEnd()
    {
        MainInfo.JustActive();
        BuildingMenu.Show();

        // Alpha goes back to 0.8 after the fully opaque 1.0 that MoveBegin set.
        CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(1f, 1f, 1f, 0.8f);

        // The cell is recomputed and clamped from the last pointer position. This does not
        // re-register the footprint with the controller; that happens only through UpdateCoor.
        Coordinate = CalculateCoordinate(movingPosition);
        BoundingArea = CalculateBoundingArea(Coordinate);

        // The status flag is true only when the drag base is currently colored red.
        CityBuildingCtrl.Instance.ShowBaseStatus(CityBuildingCtrl.Instance.DraggingBuildingBase.renderer.material.color == Color.red);

        if (Hud3D == null)
            return;

        Hud3D.position = new Vector3(transform.position.x, transform.position.y + FightBuildingDataInfo.GetHpBarPos(Type, Level == 0 ? Level + 1 : Level).y, transform.position.z);
        Hud3D.gameObject.SetActive(true);
    }

    public void UpdateCoor(Int2 int2)
    {
        // The old cell is captured before Coordinate is overwritten, so RecalculateObstacleArea
        // receives the position being left.
        Int2 removeCoor = Coordinate;
        Coordinate = int2;
        BoundingArea = CalculateBoundingArea(Coordinate);
        Vector3 pos = CalculatePosition(Coordinate);
        gameObject.transform.localPosition = pos;
        RecalculateObstacleArea(removeCoor);
        // The new footprint is registered with the controller, and the obstacle that MoveBegin
        // turned off is turned back on.
        CityBuildingCtrl.Instance.AddSingleBoundingArea(this);
        if (obstacle != null)
            obstacle.enabled = true;

        if (Hud3D == null)
            return;

        Hud3D.position = new Vector3(transform.position.x, transform.position.y + FightBuildingDataInfo.GetHpBarPos(Type, Level == 0 ? Level + 1 : Level).y, transform.position.z);
    }

    public void TryUpgrade()
    {
        if (IsFixUpgradeRequirement() == false)
            return; //cannot go upgrade

		// Cost is read for the next level's id. The checks run in order: level requirements, then
		// the resource cap, then sufficiency. SendUpgradeRequest(0) runs only if all three pass,
		// and the two callbacks handle the shortfall outcomes.
		List<int> needRes = BuildingInfo.GetCost(UtilString.GetIdFromTypeLevel(Type, Level + 1));
		if (UserData.Instance.IsExceedResourceLimit(needRes, OnExceedResourceLimit))
			return;
		if (UserData.Instance.IsSufficientResources(needRes, 
		                                            OnUpgradeInsufficientRes,
		                                            OnInsufficientGold))
		{
			SendUpgradeRequest(0);
		}
    }

	/// <summary>
	/// Stays true for one second after a request is sent. During that time SendUpgradeRequest
	/// returns early, so repeated taps send at most one upgrade request per second.
	/// </summary>
	bool isFreezeUpgrade = false;
	IEnumerator WaitForUpgradeFreezeTime()
	{
		isFreezeUpgrade = true;
		yield return new WaitForSeconds(1f);
		isFreezeUpgrade = false;
	}

	void OnExceedResourceLimit(bool issure, object args)
	{
		if (issure == false)
			return;
	}

	public void TryCancelUpgrade()
	{
		AlertDialog.ShowDialog(new AlertDialog.Control(OnCancelUpgrade), null, "提示", "是否取消升级，将返还50%资源", new string[] { "确定", "取消" }, AlertDialog.Style.UnEnough);
	}

	/// <summary>
	/// Same one-second guard as the upgrade freeze, applied to the cancel request in
	/// OnCancelUpgrade.
	/// </summary>
	bool isFreezeCancelUpgrade = false;
	IEnumerator WaitForCancelUpgradeFreezeTime()
	{
		isFreezeCancelUpgrade = true;
		yield return new WaitForSeconds(1f);
		isFreezeCancelUpgrade = false;
	}

	public void TryFinishImmediately()
	{
		// If the time left is below the free-build time for the current VIP level, the VIP
		// speed-up message is shown instead of the gold prompt. Example: 30 s left against a 60 s
		// free time shows the VIP message.
		int leftSec = UpgradeStartTime + UpgradeDuration - TimeManager.GetServerTime();
		int needGold = UtilMath.ConvertBuildTimeToGold(leftSec);
        bool afterVipTime = leftSec < VipInfo.GetFreeBuildTime(VipCtrl.vipLevel);
        string msg = afterVipTime ? UtilString.FormatRed("使用vip特权加速！") : string.Format("是否花费{0}军费立即完成建造", UtilString.FormatGreen(needGold.ToString()));
		// The ArrayList carries the gold amount and the VIP flag in that order;
		// OnFinishImmediately reads them by those positions. A true flag makes it skip the gold
		// check.
		AlertDialog.ShowDialog(new AlertDialog.Control(OnFinishImmediately),
            new System.Collections.ArrayList() { needGold, afterVipTime },
			"提示",
            msg,
			new string[] { "确定", "取消" },
			AlertDialog.Style.Pay);

		// Only the gold prompt is marked as open, so CustomUpdate refreshes its price; the VIP
		// message is left unchanged.
		isFinishImmediatelyDialogOpening = !afterVipTime;

	}

	/// <summary>
	/// Same one-second guard, applied to the finish-now request in OnFinishImmediately.
	/// </summary>
	bool isFreezeFinishUpgrade = false;
	IEnumerator WaitForFinishUpgradeFreezeTime()
	{
		isFreezeFinishUpgrade = true;
		yield return new WaitForSeconds(1f);
		isFreezeFinishUpgrade = false;
	}

    /// <summary>
    /// Lifts the building by deltaY and tweens its scale by the factor deltaSca over 0.1 s. For a
    /// positive deltaY, GoBack runs 0.1 s later and calls this again with -deltaY and 1/deltaSca,
    /// and the negative deltaY ends the chain. Example: (0.5, 1.2) lifts 0.5 and scales to 1.2x,
    /// then drops 0.5 and scales by 1/1.2.
    /// </summary>
    public void AddSelectEff(float deltaY, float deltaSca)
    {
		if (!transform)
            return;

		Vector3 targetPos;
        targetPos = new Vector3(transform.localPosition.x, transform.localPosition.y + deltaY,
                                     transform.localPosition.z);

        gameObject.transform.position = targetPos;
		
		Vector3 targetScale = deltaSca * transform.localScale;

		TweenScale tween = TweenScale.Begin(gameObject, 0.1f, targetScale);

		tween.method = UITweener.Method.EaseInOut;

        if (deltaY < 0)
            return;
        TimeManager.RunAfterTime(0.1f, GoBack, new System.Collections.ArrayList() { deltaY, deltaSca });
    }
    void GoBack(object args)
    {
        // The list must hold two boxed floats in the order AddSelectEff stored them, because the
        // unboxing casts need exact float values.
        System.Collections.ArrayList args_array = (System.Collections.ArrayList)args;
        float deltaY = (float)args_array[0];
        float deltaSca = (float)args_array[1];
        AddSelectEff(-deltaY, 1f / deltaSca);

        // Scale is reset to exactly one a further 0.1 s later, which clears any drift left over
        // from the two tweens.
        TimeManager.RunAfterTime(0.1f, FixScale);
    }

    void FixScale(object args)
    {
        gameObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// When front is true, this moves the building, its upgrading model and the shared drag base
    /// onto the FrontCamera layer. When false, they go back to Default.
    /// </summary>
    public void FrontShow(bool front)
	{
		string layerName = front ? "FrontCamera" : "Default";
		int layermask = LayerMask.NameToLayer(layerName);
        
        UtilUnity.SetLayerRecursive(transform, layermask);

        if (UpgradingModel)
            UtilUnity.SetLayerRecursive(UpgradingModel.transform, layermask);

        if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.DraggingBuildingBase != null)
        {
            Transform dragBase = CityBuildingCtrl.Instance.DraggingBuildingBase.transform;
            UtilUnity.SetLayerRecursive(dragBase, layermask);
        }

        // The child named "obstacle" goes to BuildingObstacle rather than Default when leaving the
        // front layer.
        string obstacleLayerName = (front ? "FrontCamera" : "BuildingObstacle");
        int obstacleLayerMask = LayerMask.NameToLayer(obstacleLayerName);
        Transform obstacle = transform.Find("obstacle");
        UtilUnity.SetLayerRecursive(obstacle, obstacleLayerMask);
    }

    #endregion

	#region Calculate

    /// <summary>
    /// Returns the center of the footprint. For Size 3 at cell (10,4), this gives (11.5, 0.2, 5.5).
    /// </summary>
    Vector3 CalculatePosition(Int2 coor)
    {
        return new Vector3(coor.x + Size / 2f, 0.2f, coor.y + Size / 2f);
    }

    /// <summary>
    /// This is the inverse of CalculatePosition: it floors the position and then clamps it so the
    /// whole footprint stays inside 0..49. Example with Size 3: x 50.9 gives floor(49.4) = 49, and
    /// 49 + 3 &gt; 50 clamps it to 47. x 1.0 gives -1, which clamps to 0.
    /// </summary>
    Int2 CalculateCoordinate(Vector3 pos)
    {
        Int2 coor = new Int2(
            Mathf.FloorToInt(pos.x - Size / 2f),
            Mathf.FloorToInt(pos.z - Size / 2f));
        if (coor.x < 0) coor.x = 0;
        if (coor.y < 0) coor.y = 0;
        if (coor.x + Size > 50) coor.x = 50 - Size;
        if (coor.y + Size > 50) coor.y = 50 - Size;
        return coor;
    }

    /// <summary>
    /// Lists Size*Size cells, running x in the outer loop and y in the inner loop, starting at
    /// coor. A Size of 0 gives an empty list.
    /// </summary>
    List<Int2> CalculateBoundingArea(Int2 coor)
	{
        List<Int2> area = new List<Int2>();
        for (int x = coor.x; x < coor.x + Size; x++)
        {
            for (int y = coor.y; y < coor.y + Size; y++)
            {
                area.Add(new Int2(x, y));
            }
        }
        return area;
    }

    protected void RecalculateObstacleArea(Int2 removeCoor)
    {
        if (IsUnconfirmed)
            return;
    }

	#endregion

	#region Upgrade Process For Client

    protected virtual bool IsFixUpgradeRequirement()
    {
        // Two gates apply. The home's level must reach the limit for this building's next level.
        // For the home itself, the account level taken from Exp must also meet the main-city
        // requirement for home level + 1, capped at 20 (home level 19 and home level 25 both look
        // up 20). Each failure plays a warning, shows a tip and returns false.
        int buildingLevelLimit = BuildingInfo.GetInfoLimit(UtilString.GetIdFromTypeLevel(Type, Level + 1));

        int accountLevel = ExpInfo.GetLevelByExp(UserData.Instance.Exp);
        int needMainCityLevel = MainCityLevelLimitInfo.GetMainCityNeedLevel(CityBuildingCtrl.GetHomeLevel() >= 20 ? 20 : CityBuildingCtrl.GetHomeLevel() + 1);

        if (CityBuildingCtrl.Instance.Home.Level < buildingLevelLimit)
        {
            AudioManager.PlayWarningAudio();
            TinyTip.Instance().SetTip(string.Format("需要主基地 {0} 级!", buildingLevelLimit));
            return false;
        }
        if (this == CityBuildingCtrl.Instance.Home && needMainCityLevel > accountLevel) //accountleve do not need updating here
        {
            AudioManager.PlayWarningAudio();
            TinyTip.Instance().SetTip(string.Format("需要指挥官 {0} 级!", needMainCityLevel));
            return false;
        }

        return true;
    }

	public void SendUpgradeRequest(int requireGold)
	{
		// requireGold is the gold paid to cover a shortfall, or 0 for a plain upgrade.
		if (string.IsNullOrEmpty(Uid))
		{
			UtilLog.LogWarning("Uid is null while upgrading...");
			return;
		}
        // With no free slot, this sends nothing. Instead it opens the finish-now panel for the
        // building already upgrading and stores this gold amount and follow-up mode there. This
        // check runs before the freeze guard, so the panel opens even during a freeze.
        if (!CityBuildingCtrl.CanCreateOrUpgradeBuild())
		{
            BuildingBase upgradingBuild = CityBuildingCtrl.Instance.GetTheUpgradingBuildings() ;
			CompletedImmediately.Instance().SetVisible(true);
            CompletedImmediately.Instance().RefreshValue(upgradingBuild.gameObject, upgradingBuild.Type, upgradingBuild.Level);

			CompletedImmediately.SetFollowUp(1);
            CompletedImmediately.UpgradeRequireGold = requireGold;
			return;
		}
        
		if (isFreezeUpgrade)
			return;
		StartCoroutine(WaitForUpgradeFreezeTime());

        List<object> args = new List<object>();
        args.Add(Uid);
		args.Add(requireGold);
        TcpRpc.Call(1005, args);
    }

    //only account gold could be insufficient here
	void OnUpgradeInsufficientRes(bool isSure, object args)
	{
		AlertDialog.Close();

		if (isSure == false)
			return;
        // The gold figure is read from the dialog args and placed in the third of the four slots
        // of the resource list. The request is sent with that gold only after the gold check
        // passes.
        int gold = System.Convert.ToInt32(((System.Collections.ArrayList)args)[0]);
        List<int> needRes = new List<int> { 0, 0, gold, 0 };
        if (UserData.Instance.IsSufficientResources(needRes, null,
                                                    OnInsufficientGold))
        {
            SendUpgradeRequest(gold);
        }
	}

	void OnInsufficientGold(bool isSure, object args)
	{
		// The dialog is closed whichever button was pressed. On confirm, the selection and the
		// info panel are closed before the VIP panel opens.
		AlertDialog.Close();

		if (isSure == false)
			return;

        Deselect();

		BuildingInfoCtrl.Close(null);
        VipCtrl.Open();
	}

	void OnCancelUpgrade(bool isSure, object args)
	{
		if (!isSure)
			return;

		if (string.IsNullOrEmpty(Uid))
			return;

		if (isFreezeCancelUpgrade)
			return;
		StartCoroutine(WaitForCancelUpgradeFreezeTime());

		List<object> argList = new List<object>();
		argList.Add(Uid);
		TcpRpc.Call(1006, argList);

		// A Level 0 building is deleted locally as soon as the request is sent, and the buildable
		// count is refreshed. For any other level, the flag below makes the next DoneUpgrade skip
		// the completion effect, sound and hooks.
		if (Level == 0)
		{
			Delete();
			BuildingShop.UpdateCanBuildCount();
		}

		isCancelNowUpgrade = true;
	}

    public void OnFinishImmediately(bool isSure, object args)
    {
        // Cleared before the isSure check, so CustomUpdate stops rewriting the message even when
        // the player declines.
        isFinishImmediatelyDialogOpening = false;

        if (isSure == false)
            return;

        if (string.IsNullOrEmpty(Uid))
            return;
        System.Collections.ArrayList argsArray = (System.Collections.ArrayList)args;
        int gold = System.Convert.ToInt32(argsArray[0]);
        bool withoutResourceCheck = System.Convert.ToBoolean(argsArray[1]);
        List<int> needRes = new List<int> { 0, 0, gold, 0 };
        if (!withoutResourceCheck && UserData.Instance.IsSufficientResources(needRes, null,
                                                    OnInsufficientGold) == false)
			return;

		if (isFreezeFinishUpgrade)
			return;
		StartCoroutine(WaitForFinishUpgradeFreezeTime());

		List<object> args2 = new List<object>();
		args2.Add(Uid);
		TcpRpc.Call(1007, args2);
    }

	static void GoToCashShop(bool isSure, object args)
	{
		if (isSure == false)
			return;

		AudioManager.PlaySecondLevelBtnAudio();
		ArenaCtrl.Clear();
		VipCtrl.Open();
	}

	/// <summary>
	/// Renderers are hidden before the phase-1 model is loaded, so the new model stays visible.
	/// Children whose names start with "OuterAttackRange" stay shown. The UpgradingBuildings
	/// increment here is decremented again in DoneUpgrade or Delete. CountDown must be assigned
	/// before this runs.
	/// </summary>
	private void BeginUpgrade()
	{
		isClientDetermineUpgrading = true;
		isCancelNowUpgrade = false;

		CountDown.gameObject.SetActive(true);
		CityBuildingCtrl.Instance.UpgradingBuildings++;
		MainInfo.UpdateProductList(UserData.Instance.ProductUsedList,
									UserData.Instance.ProductTotalList);

		if (CityBuildingCtrl.Instance.SelectedBuilding == this)
			BuildingMenu.Refresh();

		UnityEngine.Transform[] transforms = GetComponentsInChildren<UnityEngine.Transform>();

		foreach (var t in transforms)
		{
			if (t.renderer && !t.name.StartsWith("OuterAttackRange"))
				t.renderer.enabled = false;
		}

        SwitchUpgradingModel(1);

        // Puts the new model on the same layer as the building, which is the front layer if this
        // happens mid-drag.
        FrontShow(IsDragging);
		BuildingInfoCtrl.RefreshUpgrade();
		BuildingInfoCtrl.Hide();

		if(BaseMissionGuide.Instance != null)
			BaseMissionGuide.Instance.OnBuildingBeginUpgrade(transform);

        BuildingFarmer.StartFarmer(this);

        AudioManager.PlayOnce("m150");
	}

	private void DoneUpgrade()
	{
		CountDown.gameObject.SetActive(false);
		CityBuildingCtrl.Instance.UpgradingBuildings--;
		MainInfo.UpdateProductList(UserData.Instance.ProductUsedList,
									UserData.Instance.ProductTotalList);

        if (CityBuildingCtrl.Instance.SelectedBuilding == this)
            BuildingMenu.Refresh();

        // The upgrading model is destroyed before every renderer, including hidden ones, is turned
        // back on.
        SwitchUpgradingModel(3);

        Transform[] transforms = GetComponentsInChildren<Transform>();

		foreach (Transform t in transforms)
		{
			if (t.renderer)
				t.renderer.enabled = true;
		}

		BuildingInfoCtrl.RefreshUpgrade();

        BuildingFarmer.DelFarmer(Uid);

        // A cancelled upgrade stops here, after the shared cleanup. It skips the effect, sound,
        // guide, home-level handling and follow-ups.
        if (isCancelNowUpgrade)
			return;

        PlayDoneUpgradeEffect();

        AudioManager.PlaySingleBuilding("m164");

		isCancelNowUpgrade = false;
        
		if(BaseMissionGuide.Instance != null)
			BaseMissionGuide.Instance.OnBuildingDoneUpgrade(transform);

        // For type b1001, the home update time and level-up tip are refreshed. Extra steps run
        // when the new Level is 2 or 3.
        if (Type == "b1001")
        {
            BuildingShop.UpdateHomeUpdateTime();
			ExtraTipCtrl.ShowHomeLevelUp();
            if (Level == 2)//b1001
            {
                BaseMissionGuide.HideNewbieGuideFrame();
            }
            if (Level == 3)//arena
            {
				if(MainSceneAccesories.Instance)
				{
					MainSceneAccesories.UpdateArenaCount(5);
					MainSceneAccesories.Instance.OnArenaUpdated();
				}
            }
        }

        BuildingShop.UpdateCanBuildCount();

        CompletedImmediately.HandleFollowUp();

        CityBuildingCtrl.UpdateResourceBuildingsState();

        if (Type == "b1014")
            ArmyResearchCtrl.RefreshResearchStatus();
	}

	#endregion

    /// <summary>
    /// State is built in priority order. It starts as Normal, or as one of the league variants for
    /// b1020 depending on whether LeagueId is negative. It becomes Researching when both research
    /// times are positive, then Upgrading when both upgrade times are positive, so Upgrading
    /// overrides Researching. The begin and done hooks compare against the old state, so they fire
    /// only on transitions.
    /// </summary>
    public void UpdateState()
    {
        prevState = State;
        BuildingState oldState = State;
        State = BuildingState.Normal;

        if (Type == "b1020")
            State = UserData.Instance.LeagueId < 0 ? BuildingState.NormalAndLeagueNotEntered : BuildingState.NormalAndLeagueEntered;

        // BeginResearch is called on every UpdateState call while both research times are
        // positive, not only when research starts.
        if (ResearchStartTime > 0 && ResearchDuration > 0)
        {
            State = BuildingState.Researching;
            ((NormalBuilding)this).BeginResearch();
        }

        if (oldState == BuildingState.Researching && State != BuildingState.Researching)
            ((NormalBuilding)this).DoneResearch();

        if (UpgradeStartTime > 0 && UpgradeDuration > 0)
            State = BuildingState.Upgrading;

        // Example: the old state was Upgrading and UpgradeStartTime is now 0, so State ends as
        // Normal and DoneUpgrade runs once.
        if (oldState != BuildingState.Upgrading && State == BuildingState.Upgrading)
            BeginUpgrade();

        if (oldState == BuildingState.Upgrading && State != BuildingState.Upgrading)
            DoneUpgrade();
    }

    /// <summary>
    /// Removes any farmer tied to this Uid when the object goes away, matching the removal in
    /// DoneUpgrade.
    /// </summary>
    void OnDestroy()
    {
        BuildingFarmer.DelFarmer(Uid);
    }

    void PlayDoneUpgradeEffect()
    {
        //Load Effect
		string effect_prefab = string.Format("Effect/forceFieldBase.prefab");
        GameObject effect = (GameObject)UnityEngine.Object.Instantiate(AssetManager.GetAsset(effect_prefab));
		effect.name = "DoneUpgradeEffect";
        effect.transform.parent = transform;
        effect.transform.localPosition = Vector3.zero;
        // The effect's scale grows with footprint size: Size 4 gives 3 on each axis.
        effect.transform.localScale = new Vector3(Size / 2f + 1f, Size / 2f + 1f, Size / 2f + 1f);
    }

    /// <summary>
    /// Phases 1 and 2 load the prefab "Building/{Type}_0{phase}.prefab", destroying any current
    /// model first; for example, phase 2 loads "Building/{Type}_02.prefab". Phase 3 only destroys
    /// the model and clears the reference.
    /// </summary>
    void SwitchUpgradingModel(int phase)
	{
        if (phase == 3)
		{
			Destroy(UpgradingModel);
			UpgradingModel = null;
			return;
		}

		if (UpgradingModel != null)
			Destroy(UpgradingModel);

        UnityEngine.Object obj = AssetManager.GetAsset(string.Format("Building/{0}_{1:d02}.prefab", Type, phase));
		GameObject m = Instantiate(obj as GameObject) as GameObject;
		m.transform.parent = transform;
		m.name = "UpgradingBuilding";
		m.transform.localPosition = Vector3.zero;
		UpgradingModel = m;
	}

	public virtual void InitStaticProperties()
	{
		// These values come from Id, which depends on Type and Level, so both must be set before
		// this is called.
		Size = BuildingInfo.GetSize(Id);
		CapacityType = BuildingInfo.GetCapacityType(Id);
        Capacity = BuildingInfo.GetCapacity(Id);
	}

	protected virtual void Delete()
	{
        // Deselect runs first so the menus and base are hidden. Then the footprint is removed, the
        // countdown is hidden and the UpgradingBuildings count that BeginUpgrade raised is
        // lowered, before the controller drops the building and the object is destroyed.
        Deselect();
        CityBuildingCtrl.Instance.RemoveSingleBoundingArea(this);
        CountDown.gameObject.SetActive(false);
        CityBuildingCtrl.Instance.UpgradingBuildings--;
        MainInfo.UpdateProductList(UserData.Instance.ProductUsedList, UserData.Instance.ProductTotalList);
		CityBuildingCtrl.Instance.DeleteBuilding(this);
        Destroy(gameObject);
                
	}

    public void LoadSmokingEffect()
    {
        // The returned transform is kept in stayingSmoke.
        stayingSmoke=BuildingUtil.LoadAsBuildingParent(this, "Effect/stayingSmoke.prefab", "stayingSmoke");       
    }

    /// <summary>
    /// originCoor and movingPosition carry drag state from MoveBegin and MovingTo to MoveEnd and
    /// Deselect. canReach holds the result of the last footprint test.
    /// </summary>
    Int2 originCoor;
    Vector3 movingPosition;
    bool canReach;
    List<Int2> movingBoundingArea;
    /// <summary>
    /// These three flags tie the upgrade flow together: an upgrade this client is counting down,
    /// whether the gold prompt is open, and a pending cancel that DoneUpgrade must respect.
    /// </summary>
    bool isClientDetermineUpgrading;
    bool isFinishImmediatelyDialogOpening;
    bool isCancelNowUpgrade;
    Transform stayingSmoke;
    NavMeshObstacle obstacle;
}
