/*
 * Handles one soldier slot of the training panel. UpdateUI must run first: it caches the type,
 * state, level, gas cost, building key and building logic, and wires the info button. A tap, or a
 * hold past TrainArmyCtrl's delay, calls DoAddSoldier. That method checks lock, queue, gas and
 * population, adds one soldier to TrainArmyCtrl locally and counts it in addedNum. On release the
 * whole count is sent in one TcpRpc call, and train-info sync is paused between press and release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoTrainItem : MonoBehaviour
{
    public string soldierType;
    public SoldierState soldierState;
    /// <summary>
    /// Stays -1 until UpdateUI reads the user's level for the type.
    /// </summary>
    public int soldierLevel = -1;
    public string buildKey = string.Empty;

    /// <summary>
    /// Soldiers added locally during the current press; sent and reset to 0 on release.
    /// </summary>
    private int addedNum = 0;
    private float pressDownTime;
    private float pressUpTime;
    private float nextClickTime;
    private bool curIsDown = false;

    private MilitaryBuilding curBuildLogic;

	/// <summary>
	/// Gas per soldier at the current level, set by UpdateUI and used to check the whole pending
	/// batch.
	/// </summary>
	private int gasCost = 0;

    void Update()
    {
        DoClickContinuously();
    }

    /// <summary>
    /// 长按功能实现
    /// </summary>
    private void DoClickContinuously()
    {
        if (!BaseMissionGuide.ShouldClickResponse(transform))
        {
            return;
        }

        if (curIsDown)
        {
            // realtimeSinceStartup is not affected by Time.timeScale, so hold timing stays steady.
            float currentTime = Time.realtimeSinceStartup;

            // The first repeat fires as soon as the delay has passed, because nextClickTime left
            // from an earlier hold is already behind. Later repeats wait CLICK_INTERVAL each.
            if (currentTime - pressDownTime >= TrainArmyCtrl.START_CONTINUOUS_CLICK_DELAY
                && currentTime >= nextClickTime)
            {
                nextClickTime = currentTime + TrainArmyCtrl.CLICK_INTERVAL;
                DoAddSoldier();
            }
        }
    }

    private void OnPress(bool isDown)
    {
        if (!BaseMissionGuide.ShouldClickResponse(transform))
        {
            return;
        }

        curIsDown = isDown;
        if (isDown)
        {
            pressDownTime = Time.realtimeSinceStartup;

            TrainArmyCtrl.SetCanSyncTrainInfo(false);
        }
        else
        {
            pressUpTime = Time.realtimeSinceStartup;
            // A release before the delay counts as a single tap; a longer hold has already added
            // soldiers through Update.
            if (pressUpTime - pressDownTime < TrainArmyCtrl.START_CONTINUOUS_CLICK_DELAY)
            {
                DoAddSoldier();
            }

            // All soldiers from this press go out in one request.
            if (addedNum > 0)
            {
                TrainSoldier(addedNum);
                addedNum = 0;
            }

            // Sync is re-enabled only after the batch request has been sent.
            TrainArmyCtrl.SetCanSyncTrainInfo(true);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        // Dragging stops the repeated adds, but addedNum is kept for the release.
        if (curIsDown)
        {
            curIsDown = false;
        }
    }

    void DoAddSoldier()
    {
        if (!BaseMissionGuide.ShouldClickResponse(transform))
        {
            return;
        }

        // Count including the soldier about to be added.
        int preAddedNum = addedNum + 1;

        if (soldierState != SoldierState.UnLocked)
        {
            OnSoldierLocked();
            return;
        }

        if(curBuildLogic.isTrainListFull())
        {
            OnTrainListFull();
            return;
        }

        // 单个兵种气体不足，立即提示
        if (gasCost * preAddedNum > UserData.Instance.GetGas())
        {
            OnLessRes();
            return;
        }

        // 兵种人口不足，立即提示
        string key = UtilString.GetIdFromTypeLevel(soldierType,1);
        // Adds one level-1 soldier's population to the current population and TrainArmyCtrl's
        // queued cost population.
        if (UserData.Instance.GetCurPopulation() + TrainArmyCtrl.GetCostPopulation() + ArmyNatureInfo.GetPopulation(key) > UserData.Instance.GetMaxPopulation())
        {
            OnLessPopulation();
            return;
        }

        addedNum++;
        TrainArmyCtrl.AddNewTrainInfo(new SoldierInfo(soldierType,1));
    }

    void OnSoldierLocked()
    {
        // The tip depends on whether the city has any building of type "b1014".
        string tip = CityBuildingCtrl.Instance.GetCurBuildNumByType("b1014") == 0 ? "请先建造聚变研究所" : "请到聚变研究所中解锁兵种";
        TinyTip.Instance().SetTip(tip);
    }

    void OnTrainListFull()
    {
        AudioManager.PlayWarningAudio();
        AlertDialog.ShowDialog(null, null, "提示", "生产训练队列已满，\n请指挥官先完成现有生产训练！", new string[] { "确定" }, AlertDialog.Style.UnEnough);
    }

    void OnLessRes()
    {
        AudioManager.PlayLessGasAudio();
        AlertDialog.ShowDialog(new AlertDialog.Control(OnGotoShop), null, "提示", "你的天然气不足！", new string[] { "去商城", "取消" }, AlertDialog.Style.Error);
        if (BaseMissionGuide.Instance != null)
        {
            BaseMissionGuide.Instance.Stop();
        }
    }

    static void OnGotoShop(bool isSure, object args)
    {
        if (isSure)
        {
            TrainArmyCtrl.CloseOnly();
            CashShop.OpenResShop();
        }
    }

    /// <summary>
    /// 人口不足
    /// </summary>
    void OnLessPopulation()
    {
        AudioManager.PlayLessPopulationAudio();
        TinyTip.Instance().SetTip("人口不足，需要更多的补给站！");
        if (BaseMissionGuide.Instance != null)//任务引导中
        {
            BaseMissionGuide.Instance.OnLessPopulation(soldierType);
        }
    }

    private void TrainSoldier(int num)
    {
        List<object> proto = new List<object>()
        {
            buildKey,
            soldierType,
            num
        };
        TcpRpc.Call(1012, proto);
    }

    public void UpdateUI(string sType, string bldKey)
    {
        soldierType = sType;
        soldierState = UserData.Instance.GetCustSoldierState(sType);
        soldierLevel = UserData.Instance.GetSoldierLevel(sType);
        buildKey = bldKey;
		// Gas cost comes from the current-level row, while the name and the tip text come from the
		// level-1 row.
		gasCost = ArmyNatureInfo.GetTrainCost(UtilString.GetIdFromTypeLevel(soldierType, soldierLevel));
        curBuildLogic = TrainArmyCtrl.curbuildLogic;

        UILabel lvl = transform.Find("star").GetComponent<UILabel>();
        UISprite icon = transform.Find("SoldierIcon").GetComponent<UISprite>();
        UILabel num = transform.Find("Num").GetComponent<UILabel>();    
        UILabel name = transform.Find("Name").GetComponent<UILabel>();              
        UISprite craft_icon = transform.Find("icon").GetComponent<UISprite>();
        // 消耗最小等级的兵种
        UILabel tip = transform.Find("Tip").GetComponent<UILabel>();
        tip.text = ArmyNatureInfo.GetGrams(UtilString.GetIdFromTypeLevel(sType, 1));
        name.text = ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(soldierType, 1));

        if (soldierState == SoldierState.UnLocked)
        {
            icon.spriteName = soldierType;
            num.text = UtilMath.FormatDouHao(gasCost);
            lvl.text = soldierLevel.ToString();
            lvl.gameObject.SetActive(true);
        }
        else
        {
            icon.spriteName = string.Format("{0}_1", soldierType);
            num.text = string.Empty;
            craft_icon.spriteName = "None";
            lvl.gameObject.SetActive(false);
        }

        Transform infoBtn = transform.Find("InfoBtn");

        // Levels of 0 or below are raised to 1 so the info button always carries an existing id.
        int tmp_level = soldierLevel <= 0 ? 1 : soldierLevel;
        string key = UtilString.GetIdFromTypeLevel(soldierType, tmp_level);
        

        string path = UtilUnity.GetFullPath(infoBtn);
        ArrayList paraList = new ArrayList();
        paraList.Add(key);

        // The key travels in an ArrayList that ShowSoldierinfo reads back at index 0.
        UIEventManager.RegisterClickEvent(path, new UIEventManager.UIEventCallback(ShowSoldierinfo), paraList, -1);
    }

    public void ShowSoldierinfo(object args)
    {
        ArrayList temp = (ArrayList)args;
        string key = (string)temp[0];

        TrainArmyCtrl.CloseOnly();
        SoldierInfoCtrl.Open(key, new SoldierInfoCtrl.CloseCallBack(OnCloseSoldierInfo));
    }

    /// <summary>
    /// Reopens the training panel when the soldier info view closes.
    /// </summary>
    public void OnCloseSoldierInfo(object args)
    {
        TrainArmyCtrl.Open();
    }
}
