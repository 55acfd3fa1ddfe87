/// <summary>
/// Wraps TcpRpc for the space feature. C2S methods send a request with a numeric command and an
/// optional star ID or count. S2C methods hand the server payload to SpaceDataManager or
/// SpaceSystem. The maintenance reply shows a notice and re-enables fight requests.
/// </summary>
public class SpaceRpc {
	public SpaceRpc() {}

	public static void C2SGetSpaceData() {
		TcpRpc.Call(2090, null);
	}

	public static void S2CGetSpaceData(object data) {
		SpaceDataManager.GetInstance().OnRefreshStars(data);
	}

	public static void C2SGetTransmitPoint() {
		TcpRpc.Call(2091, null);
	}

	public static void C2SCollect(int starID) {
		TcpRpc.Call(2093, starID);
	} 

	public static void S2CGetTransmitPoint(object data) {
		SpaceDataManager.GetInstance().OnRefreshPoint(data);
	}

	public static void C2SBuyTransmitPoint(int cnt) {
		TcpRpc.Call(2094, cnt);
	}

	public static void C2SGiveUpStar(int starID) {
		TcpRpc.Call(2092, starID);
	}

	public static void S2CUpdateStar(object data) {
		SpaceSystem.OnUpdateStar(data);
	}

	public static void S2CKuangzhanMaintain(object data) {
		AlertDialog.ShowDialog(
			null, null,
			"星系系统", "星球正在维护中",
			new string[]{"确定"},
			AlertDialog.Style.Welcome
		);
		SpaceSystem.SetCanReqFight(true);
	}
}
