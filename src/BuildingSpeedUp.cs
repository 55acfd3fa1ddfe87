using System;
using System.Collections.Generic;

/// <summary>
/// Building speed-ups: items bought in the shop that cut a running upgrade short. The server
/// pushes how many the player holds (RPC_CLIENT_BUILDING_SPEED_UP, [count]); the speed-up button
/// of an upgrading building spends one (RPC_SERVER_BUILDING_SPEED_UP_USED, [uid]) and the
/// building's new upgrade times come back with the building update.
/// </summary>
public class BuildingSpeedUp
{
	static int speedUpCount = 0;

	public static int SpeedUpCount
	{
		get { return speedUpCount; }
	}

	public static void ClientGetBuildingSpeedMessage(object json)
	{
		List<object> args = (List<object>)json;
		speedUpCount = Convert.ToInt32(args[0]);
		BuildingMenu.Refresh();
	}

	/// <summary>
	/// Spends one speed-up on the upgrading building; without any the player is sent to the shop.
	/// </summary>
	public static void SpeedUp(BuildingBase building)
	{
		if (building == null || building.State != BuildingState.Upgrading || string.IsNullOrEmpty(building.Uid))
		{
			return;
		}
		if (speedUpCount <= 0)
		{
			AudioManager.PlayWarningAudio();
			TinyTip.Instance().SetTip("没有建筑加速道具，请前往商城购买");
			return;
		}
		List<object> args = new List<object>() { building.Uid };
		TcpRpc.Call(RpcDispatch.RPC_SERVER_BUILDING_SPEED_UP_USED, args);
		speedUpCount--;
	}

	public static void Clear()
	{
		speedUpCount = 0;
	}
}
