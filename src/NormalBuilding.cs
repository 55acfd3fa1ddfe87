/*
 * Runs the research countdown for an ordinary building every frame. While researching, and until
 * the client has asked for the result, it computes remaining time from the research start and
 * duration and sends it to the research window, the countdown label and the slider. When the time
 * is up it sends one result request and clears isClientDetermineResearching. BeginResearch sets
 * that flag again when the server starts a round, and both it and DoneResearch refresh the menu
 * and show or hide the countdown.
 */
using UnityEngine;

/// <summary>
/// 普通建筑
/// </summary>
public class NormalBuilding:BuildingBase
{
	/// <summary>
	/// 客户端是否认为正在研究，用来防止多电源切换时倒计时的跳变。
	/// 因为服务器发晚上线消息时，先发电源变化的消息，电源变化时会
	/// 检测是否研究完成，由于还没收到计时的消息，服务器就会认为
	/// 研究完成了，然后再发研究消息（有研究计时信息），就会看到
	/// 进度调跳变到一半后才正常。
	/// </summary>
	private bool isClientDetermineResearching = true;
	
	/// <summary>
	/// <see cref="BuildingBase.CustomUpdate()">
	/// </see>
	/// </summary>
	protected override void CustomUpdate()
	{
		base.CustomUpdate();
		if (State == BuildingState.Upgrading)
		{
			//建筑控件处于升级状态。
			if (HudTips != null)
			{
				HudTips.gameObject.SetActive(false);
			}
			return;
		}
		//判断是否正在研究
		if (State != BuildingState.Researching || !isClientDetermineResearching)
		{
			//研究实验室
			if ("b1014" == Type && HudTips != null) HudTips.gameObject.SetActive(true);
			// Also reached while a result is awaited, since the flag is then false; the b1014 type
			// shows its HUD tip in that case.
			return;
		}
		
		//设置气泡和进度条
		if( HudTips != null )
		{
			HudTips.gameObject.SetActive(false);
		}
		//研究剩余时间
		int remainTime = ResearchStartTime + ResearchDuration - TimeManager.GetServerTime();
		//格式化为时间字符串
		string remainTimeFormat = UtilMath.FormatCdTime(remainTime);
		if (ArmyResearchCtrl.Instance && ArmyResearchCtrl.Instance.CurrentProcessingItem)
		{
			//保存研究时间到研究记录类中
			ArmyResearchCtrl.Instance.RefleshProgressBar(remainTimeFormat);
			if (MainSceneAccesories.Instance != null)
			{
				MainSceneAccesories.Instance.OnResearchUpdated();
			}
		}
		//设置研究时间显示值
		countDownLabel.text  = remainTimeFormat;
		//设置进度条value值
		countDownSlider.value =  (ResearchDuration - remainTime) / (ResearchDuration * 1.0f);
		// Slider example: duration 100 and 25 left give 0.75. The request goes out once remainTime
		// reaches -1, one second after the end, and clearing the flag keeps it from going out
		// every frame.
		if (remainTime > -1)
		{
			//还没完成研究。
			return;
		}
		//发送获取研究结果请求
		System.Collections.Generic.List<object> req = new System.Collections.Generic.List<object>();
		req.Add(this.Uid);
		TcpRpc.Call(1016, req);
		//不再认为在研究
		isClientDetermineResearching = false;
	}
	
	/// <summary>
	/// 开始下一轮研究。
	/// 该方法在收到服务端返回的研究开始协议时被调用
	/// </summary>
	public void BeginResearch()
	{
		// Re-arms the per-frame countdown and the single result request.
		isClientDetermineResearching = true;
		if (ArmyResearchCtrl.Instance)
		{
			ArmyResearchCtrl.Instance.BeginResearch(ResearchTarget);
		}
		//刷新建筑菜单
		if (CityBuildingCtrl.Instance.SelectedBuilding == this && !ArmyResearchCtrl.Instance.IsWindowOpening) {
			BuildingMenu.Refresh();
		}
		CountDown.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 研究完成。
	/// 该方法在收到服务端返回的研究结束协议时被调用
	/// </summary>
	public void DoneResearch()
	{
		if (ArmyResearchCtrl.Instance)
		{
			ArmyResearchCtrl.Instance.DoneResearch();
		}
		//刷新建筑菜单
		if (CityBuildingCtrl.Instance.SelectedBuilding == this && !ArmyResearchCtrl.Instance.IsWindowOpening) {
			BuildingMenu.Refresh();
		}
		CountDown.gameObject.SetActive(false);
	}
}
