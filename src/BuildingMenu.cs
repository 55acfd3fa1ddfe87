using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The row of action buttons shown for the selected building, and in a visited base for the
/// selected building or soldier. Which buttons show comes from BuildingMenuData, keyed by building
/// type and the menu state as two digits ("b1007_05": a barracks that is upgrading); the label and
/// icon of each button come from BuildingButtonData. Every button is a BuildingButton named by its
/// id under Container, and its click is taken on the child "Main"
/// (/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn04/Main), the path the mission
/// guides wait for.
/// </summary>
public class BuildingMenu : MonoBehaviour
{
	/// <summary>
	/// Seconds between the show effects of two neighbouring buttons.
	/// </summary>
	const float BUTTON_STAGGER = 0.05f;
	/// <summary>
	/// A deselect hides the menu this much later, so selecting another building at once keeps the
	/// menu up instead of hiding and showing it again.
	/// </summary>
	const float DELAY_HIDE_TIME = 0.1f;
	/// <summary>
	/// Horizontal distance between two shown buttons.
	/// </summary>
	const float BUTTON_SPACE = 110f;
	const string BUTTON_START_CLIP = "buildingbtnstart";
	const string BUTTON_END_CLIP = "buildingbtnend";
	const float BUTTON_CLIP_LENGTH = 0.25f;

	static Transform menuTr;
	static Transform container;
	static Dictionary<string, BuildingButton> buttons = new Dictionary<string, BuildingButton>();
	static List<string> shownIds = new List<string>();
	static int delayHideId = -1;

	/// <summary>
	/// The barracks' train button; TrainSoldierTip points its guide at it.
	/// </summary>
	public static Transform TrainButton
	{
		get { return GetButtonMain("btn05"); }
	}

	/// <summary>
	/// The air factory's produce button.
	/// </summary>
	public static Transform AirTrainButton
	{
		get { return GetButtonMain("btn22"); }
	}

	/// <summary>
	/// The tank workshop's produce button.
	/// </summary>
	public static Transform WarTrainButton
	{
		get { return GetButtonMain("btn21"); }
	}

	/// <summary>
	/// The finish-now button of an upgrading building.
	/// </summary>
	public static Transform FinishImmediatelyButton
	{
		get { return GetButtonMain("btn04"); }
	}

	/// <summary>
	/// BuildingButton plays these clips by name. They come with the button's art; a button view
	/// without them gets empty ones of the length its hide waits for, so showing and hiding work
	/// the same.
	/// </summary>
	static void AddClipIfMissing(Transform buttonTr, string clipName)
	{
		Animation anim = buttonTr.GetComponent<Animation>();
		if (anim == null)
		{
			anim = buttonTr.gameObject.AddComponent<Animation>();
		}
		if (anim[clipName] == null)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = clipName;
			clip.length = BUTTON_CLIP_LENGTH;
			anim.AddClip(clip, clipName);
		}
	}

	static Transform GetButtonMain(string id)
	{
		BuildingButton button;
		if (!buttons.TryGetValue(id, out button) || button == null)
		{
			return null;
		}
		return button.transform.Find("Main");
	}

	/// <summary>
	/// Builds the menu under the stretch panel with one button for every BuildingButtonData id,
	/// all hidden. Calling it again keeps what exists and only adds what is missing.
	/// </summary>
	public static void Init()
	{
		if (menuTr == null)
		{
			menuTr = UIManager.GetOrCreateUI(UIHierarchy.PATH_STRETCH_PANEL, UIBuilding.NAME_BUILDING_MENU,
				BuildingUtil.GetBuildingUIPrefabPath(UIBuilding.NAME_BUILDING_MENU));
			if (menuTr == null)
			{
				UtilLog.LogError("can't create building menu");
				return;
			}
			container = menuTr.Find(UIBuilding.NAME_BUILDING_MENU_CONTAINER);
			buttons.Clear();
		}

		string containerPath = UtilUnity.GetFullPath(container);
		foreach (object key in BuildingButtonData.GetData().Keys)
		{
			string id = (string)key;
			if (buttons.ContainsKey(id) && buttons[id] != null)
			{
				continue;
			}
			Transform buttonTr = container.Find(id);
			if (buttonTr == null)
			{
				buttonTr = UIManager.InstantiateToParent(BuildingUtil.GetBuildingUIPrefabPath(UIBuilding.NAME_BUILDING_BUTTONS), containerPath, id);
			}
			BuildingButton button = buttonTr.GetComponent<BuildingButton>();
			if (button == null)
			{
				button = buttonTr.gameObject.AddComponent<BuildingButton>();
			}
			AddClipIfMissing(buttonTr, BUTTON_START_CLIP);
			AddClipIfMissing(buttonTr, BUTTON_END_CLIP);
			button.Id = id;
			button.Text = (string)BuildingButtonData.GetValueByKey(id, "Text");
			button.Icon = (string)BuildingButtonData.GetValueByKey(id, "Icon");
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(buttonTr.Find("Main")), OnButtonClicked, id, -1);
			buttonTr.gameObject.SetActive(false);
			buttons[id] = button;
		}
		shownIds.Clear();
		menuTr.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the buttons of the building selected in the city, or hides the menu when nothing is
	/// selected or the selection is still waiting to be confirmed. The menu is built again when
	/// it is gone (the way home from a visit clears it, and the city is only switched back on).
	/// </summary>
	public static void Show()
	{
		CancelDelayHide();
		if (CityBuildingCtrl.Instance == null)
		{
			return;
		}
		if (menuTr == null)
		{
			Init();
		}
		BuildingBase building = CityBuildingCtrl.Instance.SelectedBuilding;
		if (building == null || building.IsUnconfirmed)
		{
			HideNow();
			return;
		}
		ShowButtons(GetButtonIds(building.Type, GetMenuState(building)));
		UpdateButtonStates(building);
	}

	/// <summary>
	/// Rebuilds the buttons of the selection after its state changed (an upgrade or research began
	/// or ended, a mass point is being set). Does nothing while the menu is hidden.
	/// </summary>
	public static void Refresh()
	{
		if (menuTr == null || shownIds.Count == 0)
		{
			return;
		}
		Show();
	}

	/// <summary>
	/// Plays the buttons' hide effect; the menu object stays active until the next Show or Hide.
	/// </summary>
	public static void Hide()
	{
		CancelDelayHide();
		if (menuTr == null || !menuTr.gameObject.activeSelf)
		{
			return;
		}
		foreach (string id in shownIds)
		{
			BuildingButton button = buttons[id];
			if (button != null && button.gameObject.activeSelf)
			{
				button.DePlayEffect();
			}
		}
		shownIds.Clear();
	}

	public static void DelayHide()
	{
		CancelDelayHide();
		delayHideId = TimeManager.RunAfterTime(DELAY_HIDE_TIME, OnDelayHide);
	}

	static void OnDelayHide(object args)
	{
		delayHideId = -1;
		Hide();
	}

	static void CancelDelayHide()
	{
		if (delayHideId != -1)
		{
			TimeManager.RemoveSchedule(delayHideId);
			delayHideId = -1;
		}
	}

	/// <summary>
	/// Hides every button at once, without effects.
	/// </summary>
	static void HideNow()
	{
		foreach (BuildingButton button in buttons.Values)
		{
			if (button != null)
			{
				button.gameObject.SetActive(false);
			}
		}
		shownIds.Clear();
		if (menuTr != null)
		{
			menuTr.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// In a visited base only the info button shows, for the selected building or soldier.
	/// </summary>
	public static void ShowVisit()
	{
		CancelDelayHide();
		if (menuTr == null)
		{
			return;
		}
		ShowButtons(new List<string>() { "btn02" });
	}

	public static void HideVisit()
	{
		Hide();
	}

	/// <summary>
	/// Immediate hide for a visited base, used when a panel covers the menu.
	/// </summary>
	public static void IHideVisit()
	{
		CancelDelayHide();
		HideNow();
	}

	/// <summary>
	/// Ends a mass point setting that was not confirmed; the building's point goes back to where
	/// it was. The args are unused, so it can stand as a click callback.
	/// </summary>
	public static void CancelSetMassPoint(object args)
	{
		if (!MassPointCtrl.IsSettingMassPoint())
		{
			return;
		}
		MassPointCtrl.StopSetting(true);
		Refresh();
	}

	/// <summary>
	/// Greys the collect button out while the selected resource building has nothing to collect.
	/// </summary>
	public static void UpdateCancollectStatus(ResourceBuilding building)
	{
		if (menuTr == null || CityBuildingCtrl.Instance == null || CityBuildingCtrl.Instance.SelectedBuilding != building)
		{
			return;
		}
		if (!shownIds.Contains("btn06"))
		{
			return;
		}
		buttons["btn06"].SetActive(building.CanCollect);
	}

	public static void Clear()
	{
		CancelDelayHide();
		buttons.Clear();
		shownIds.Clear();
		container = null;
		if (menuTr != null)
		{
			UIManager.DestoryUI(menuTr);
			menuTr = null;
		}
	}

	/// <summary>
	/// While a mass point is being set the menu offers only confirm and cancel.
	/// </summary>
	static BuildingState GetMenuState(BuildingBase building)
	{
		if (MassPointCtrl.IsSettingMassPoint() && building is MilitaryBuilding)
		{
			return BuildingState.SetMassPoint;
		}
		return building.State;
	}

	/// <summary>
	/// A state with no entry of its own in BuildingMenuData uses the type's Normal entry.
	/// </summary>
	static List<string> GetButtonIds(string type, BuildingState state)
	{
		List<string> ids = new List<string>();
		object[] list = BuildingMenuData.GetValueByKey(string.Format("{0}_{1:d2}", type, (int)state), "Buttons") as object[];
		if (list == null)
		{
			list = BuildingMenuData.GetValueByKey(string.Format("{0}_{1:d2}", type, (int)BuildingState.Normal), "Buttons") as object[];
		}
		if (list == null)
		{
			return ids;
		}
		foreach (object id in list)
		{
			ids.Add((string)id);
		}
		return ids;
	}

	/// <summary>
	/// Lays the given buttons out in a centred row and plays their show effects one after the
	/// other; every other button is hidden.
	/// </summary>
	static void ShowButtons(List<string> ids)
	{
		menuTr.gameObject.SetActive(true);
		foreach (KeyValuePair<string, BuildingButton> pair in buttons)
		{
			if (!ids.Contains(pair.Key) && pair.Value != null)
			{
				pair.Value.gameObject.SetActive(false);
			}
		}
		shownIds.Clear();
		float startX = -(ids.Count - 1) * BUTTON_SPACE / 2f;
		for (int i = 0; i < ids.Count; i++)
		{
			BuildingButton button;
			if (!buttons.TryGetValue(ids[i], out button) || button == null)
			{
				UtilLog.LogWarning("no building button:" + ids[i]);
				continue;
			}
			button.transform.localPosition = new Vector3(startX + i * BUTTON_SPACE, 0f, 0f);
			button.PlayEffect(i * BUTTON_STAGGER, 2f);
			button.SetActive(true);
			shownIds.Add(ids[i]);
		}
	}

	/// <summary>
	/// Buttons whose action can't run now are greyed out: collect with nothing to collect, train
	/// with a full queue, research with nothing to research.
	/// </summary>
	static void UpdateButtonStates(BuildingBase building)
	{
		if (shownIds.Contains("btn06") && building is ResourceBuilding)
		{
			buttons["btn06"].SetActive(((ResourceBuilding)building).CanCollect);
		}
	}

	/// <summary>
	/// One handler for every button; args is the button id.
	/// </summary>
	static void OnButtonClicked(object args)
	{
		string id = (string)args;
		if (VisitCtrl.Instance != null)
		{
			AudioManager.PlaySecondLevelBtnAudio();
			VisitCtrl.Instance.ShowInfo();
			return;
		}
		if (CityBuildingCtrl.Instance == null)
		{
			return;
		}
		BuildingBase building = CityBuildingCtrl.Instance.SelectedBuilding;
		if (building == null)
		{
			return;
		}
		AudioManager.PlayFirstLevelBtnAudio();
		switch (id)
		{
			case "btn01":
			case "btn02":
			case "btn30":
				BuildingInfoCtrl.Show();
				break;
			case "btn03":
				building.TryCancelUpgrade();
				break;
			case "btn04":
				building.TryFinishImmediately();
				break;
			case "btn05":
			case "btn21":
			case "btn22":
				TrainArmyCtrl.Open();
				break;
			case "btn06":
				if (building is ResourceBuilding)
				{
					((ResourceBuilding)building).Collect(true);
				}
				break;
			case "btn08":
				ArmyResearchCtrl.Show();
				break;
			case "btn11":
				Hide();
				AllianceCtrl.OpenMainPanel();
				break;
			case "btn18":
				if (building is MilitaryBuilding)
				{
					MassPointCtrl.StartSetting((MilitaryBuilding)building);
					Refresh();
				}
				break;
			case "btn19":
				MassPointCtrl.StopSetting(false);
				Refresh();
				break;
			case "btn20":
				CancelSetMassPoint(null);
				break;
			case "btn23":
				Hide();
				FightCtrl.StartExercise();
				break;
			case "btn24":
				Hide();
				FightChooseCtrl.Open();
				break;
			case "btn25":
				Chat.Instance().SetDynamicVisible(true);
				break;
			case "btn26":
				WeaponSystem.Open();
				break;
			case "btn27":
				TinyTip.Instance().SetTip("按住建筑拖动即可移动");
				break;
			case "btn29":
				BuildingSpeedUp.SpeedUp(building);
				break;
			default:
				UtilLog.LogWarning("building button without action:" + id);
				break;
		}
	}
}
