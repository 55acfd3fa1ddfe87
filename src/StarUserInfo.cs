/*
 * Shows the info panel for a player tapped on the star map and starts a fight from it. Show
 * activates the panel, finding or loading it once and caching it statically. SetValue then fills
 * the labels through the Instance set in Awake, and hides the attack button for the player's own
 * uid. The attack button checks for troops, closes both panels and requests a fight with the
 * stored uid.
 */
using System;
using UnityEngine;

public class StarUserInfo : MonoBehaviour
{
	public static StarUserInfo Instance;

	private static Transform starSysTr;

	public UILabel JobL;

	public UILabel LevelL;

	public UILabel LianMengL;

	public UILabel NameL;

	public UILabel PosL;

	public UILabel RankL;

	public UILabel StatusL;

	public int uid;

	public Vector2 userPos;

	public static void Show(int uid, Vector2 userPos)
	{
		StarUserInfo.Active(true);
		StarUserInfo.SetValue(uid, userPos);
	}

	/// <summary>
	/// Only toggles the panel; uid is not applied.
	/// </summary>
	public static void Show(bool active, int uid)
	{
		StarUserInfo.Active(active);
	}

	public static void Active(bool active)
	{
		if (StarUserInfo.starSysTr != null)
		{
			StarUserInfo.starSysTr.gameObject.SetActive(active);
			return;
		}
		StarUserInfo.starSysTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo");
		if (StarUserInfo.starSysTr == null)
		{
			StarUserInfo.starSysTr = StarSystem.LoadStarSSPrefab("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo").transform;
		}
		if (StarUserInfo.starSysTr != null)
		{
			StarUserInfo.starSysTr.localScale = new Vector3(1f, 1f, 1f);
			StarUserInfo.starSysTr.gameObject.SetActive(active);
		}
		else
		{
			UtilLog.LogError("can't find BattleResultPanel");
		}
	}

	/// <summary>
	/// Instance stays null until the panel object has run Awake, and until then the labels are left
	/// as they were. The uid is compared with the stored user id as a string.
	/// </summary>
	private static void SetValue(int uid, Vector2 userPos)
	{
		if (StarUserInfo.Instance != null)
		{
			StarUserInfo.Instance.setData(uid, userPos);
		}
		Transform uITransform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type/AttackBt");
		if (uid + string.Empty == ClientStore.GetUserId())
		{
			uITransform.gameObject.SetActive(false);
		}
		else
		{
			uITransform.gameObject.SetActive(true);
		}
	}

	public static void Attack()
	{
	}

	private void Awake()
	{
		StarUserInfo.Instance = this;
	}

	public void setData(int uid, Vector2 userPos)
	{
		this.uid = uid;
		this.userPos = userPos;
		if (this.NameL)
		{
			// The name label shows the uid.
			this.NameL.text = uid + string.Empty;
		}
		if (this.PosL)
		{
			this.PosL.text = string.Concat(new object[]
			{
				"(",
				userPos.x,
				", ",
				userPos.y,
				")"
			});
		}
		if (this.JobL)
		{
			// Shows the viewer's own level from UserData, not the tapped player's level.
			this.JobL.text = ExpInfo.GetLevelByExp(UserData.Instance.Exp) + string.Empty;
		}
	}

	public static void AttackBtOnClick(UIEventSender sender)
	{
		if (StarUserInfo.IsCanFight())
		{
			StarUserInfo.Close();
			StarSystem.Close();
			// Close only deactivates the panel, so Instance still holds the uid read here.
			UtilLog.LogNormal(StarUserInfo.Instance.uid + string.Empty);
			TcpRpc.ReqStartPVP(StarUserInfo.Instance.uid + string.Empty);
		}
	}

	public static void OnClick(UIEventSender sender)
	{
		StarUserInfo.Close();
	}

	public static bool IsCanFight()
	{
		UtilLog.LogNormal("OnFightSquareBtnClicked");
		AudioManager.PlayFirstLevelBtnAudio();
		// With no soldiers, having none of the three building types gives one tip; otherwise the
		// soldier guide opens with a different tip. Both paths return false.
		if (SoldierUtil.soldierMap.Count == 0)
		{
			if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1013") && !CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1012") && !CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1007"))
			{
				TinyTip.Instance().SetTip("请建造兵营！");
				return false;
			}
			TrainSoldierTip.CreateSoldierGuide();
			TinyTip.Instance().SetTip("您没有任何兵力，无法进行战斗！");
			return false;
		}
		return true;
	}

	public static void Close()
	{
		StarUserInfo.Active(false);
	}

	public static void Clear()
	{
		if (StarUserInfo.starSysTr)
		{
			UnityEngine.Object.Destroy(StarUserInfo.starSysTr.gameObject);
		}
	}
}
