/*
 * Shows the main-city command menu for selected soldiers and sends their new command state to the
 * server. Open lazily creates the panel, plays its show animation and starts the four button
 * effects, and Close reverses that. Each command button maps the selected soldiers' server ids to
 * one state and sends the map. It then shows a hint and plays a range or radar circle through one
 * shared AttackCircleDestoryer added to the menu object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmyMenu : MonoBehaviour
{
	public const float EFFECT_DURATION = 1.5f;

	private static Transform menuTransform;
	public static AttackCircleDestoryer effect = null;
    
	private static Vector3 tweenFromPos = new Vector3(0f,-250f,0f);
	private static Vector3 tweenToPos = new Vector3(0f,0f,0f);
	private static float tweenDuation = 0.2f;
	/// <summary>
	/// Records whether Open ran since the last animated Close.
	/// </summary>
	private static bool isopen = false;
	
	public static void Open()
    {
		// Outside the main city scene the menu does not open.
		if (Main.GetSceneType() != SceneType.MainCity)
        {
            return;
        }

        // Close all Main UI
        MainInfo.HideMainCtrl();
        SundriesUI.Close();
        MainInfo.SetChatBtnActive(false);
        
        // After Clear destroys the panel, Unity's overloaded == makes the stale reference compare
        // equal to null, so the panel is rebuilt here.
        if (menuTransform == null)
        {
            menuTransform = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel", "ArmyMenu", "UI/Panels/ArmyMenu");            
        }

        menuTransform.gameObject.SetActive(true);
        menuTransform.localPosition = tweenToPos;
        // Both clips have their speed doubled before playing, so show and hide run at twice their
        // authored rate.
        menuTransform.gameObject.animation["uipanelhidein05"].speed = 2f;
        menuTransform.gameObject.animation["uipanelshowin05"].speed = 2f;
        menuTransform.gameObject.animation.Stop();
        menuTransform.gameObject.animation.Play("uipanelshowin05");


        // The four buttons get staggered arguments, each 0.05 and 2 higher than the one before.
        menuTransform.Find("Btn1").gameObject.GetComponent<ArmyButton>().PlayEffect(0.05f,2f);
        menuTransform.Find("Btn2").gameObject.GetComponent<ArmyButton>().PlayEffect(0.1f,4f);
        menuTransform.Find("Btn3").gameObject.GetComponent<ArmyButton>().PlayEffect(0.15f,6f);
        menuTransform.Find("Btn4").gameObject.GetComponent<ArmyButton>().PlayEffect(0.2f,8f);
		isopen = true;    
    }
    
	public static void Close()
    {
        if (menuTransform == null)
        {
            return;
        }
        // If the menu is already closed, it is just deactivated and the hide animation is not
        // replayed.
        if (!isopen)
		{
			menuTransform.gameObject.SetActive(false);
			return;
		}
		isopen = false;
			
        menuTransform.gameObject.animation.Stop();
        menuTransform.gameObject.animation.Play("uipanelhidein05");
        menuTransform.Find("Btn1").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn2").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn3").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn4").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        MainInfo.SetChatBtnActive(true);
    }
    
	/// <summary>
	/// Duplicate ServerIds collapse into one entry. An empty selection gives an empty map, not
	/// null, so it is still sent.
	/// </summary>
	private static Dictionary<string, int> SetSelectedState(SoldierCommandState state)
    {
        var soldierlist = SelectArmy.GetSelectedSoldiers();
        var map = new Dictionary<string, int>();
        foreach (Soldier soldier in soldierlist)
        {
            map[soldier.ServerId] = (int)state;
        }

        return map;
    }

	private static void ShowSetStateMsg(string stateName)
    {
		var terms = string.Format("[00FFFF]{0}[-]", stateName);
		HintMsg.ShowMsg(" " + terms);
    }

    public static void OnBtnWaitCommand(System.Object args)
    {
        var map = SetSelectedState(SoldierCommandState.WaitCommand);
        C2SSetArmyState(map);

		ShowSetStateMsg("待命，射程1.5倍范围内反击敌人。");
        // The component is added to the menu object on first use, so Open must have created
        // menuTransform first.
        if(effect == null)
		{
			effect = menuTransform.gameObject.AddComponent<AttackCircleDestoryer>();
		}
		effect.PlayEffect(SelectArmy.ShowSelectedAttackRange(3),EFFECT_DURATION);
     }

    public static void OnBtnDefense(System.Object args)
    {
        var map = SetSelectedState(SoldierCommandState.Defense);
        C2SSetArmyState(map);

		ShowSetStateMsg("防御，反击入侵敌人，不追出警戒区。");
		if(effect == null)
		{
			effect = menuTransform.gameObject.AddComponent<AttackCircleDestoryer>();
		}
		effect.PlayEffect(ShowWarningCircle(),EFFECT_DURATION);
     }

    public static void OnBtnAttack(System.Object args)
    {
     
        var map = SetSelectedState(SoldierCommandState.Attack);
        C2SSetArmyState(map);

		ShowSetStateMsg("攻击，反击入侵敌人，不死不休。");
		if(effect == null)
		{
			effect = menuTransform.gameObject.AddComponent<AttackCircleDestoryer>();
		}
		effect.PlayEffect(ShowWarningCircle(),EFFECT_DURATION);
     }

	public static GameObject ShowWarningCircle()
	{
		GameObject circle = Instantiate(AssetManager.GetAsset("Colliders/FightRadar.prefab")) as GameObject;
		circle.transform.localPosition = new Vector3(25,0.1f,25);
		// Scales by radar size: with size 3, a unit-scale prefab becomes scale 3. Without a b1011
		// building the size is 0 and the circle has zero scale.
		circle.transform.localScale *= GetRadarSize();
		return circle;
	}

	public static int GetRadarSize()
	{
		// Uses the level of the first b1011 building to look up the size column.
		if(CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1011"))
		{
		    var huibao = CityBuildingCtrl.Instance.TypedBuildings["b1011"];
			return System.Convert.ToInt32( RadarSizeData.GetValueByKey(huibao[0].Level,"size"));
		}else
			return 0;
	}
	
    public static void OnBtnCancel(System.Object args)
    {
        SelectArmy.UnselectAllSoldiers();
		Close();
    }  

    public static void C2SSetArmyState(Dictionary<string,int> stateMap)
    {
        if (stateMap == null)
        {
            UtilLog.LogError("passed empty soldier state map when c2s");
            return;
        }

        // The map is sent as the only element of the argument list.
        var req = new List<System.Object>();
        req.Add(stateMap);
        TcpRpc.Call(1035, req);
    }


    public static void Clear()
    {
        if (menuTransform != null)
        {
            Destroy(menuTransform.gameObject);
        }
    }

    public static void OnUIButtonClicked(UIEventSender evtSender)
    {
        // Any click under InfoPanel closes the menu.
        if (evtSender.GetEventFullName().StartsWith("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel"))
        {
            Close();
        }
    }
}
