using UnityEngine;

/// <summary>
/// 引导进入任务指定的副本：主界面战斗按钮 → 翻到副本所在的章 → 选中副本 → 再点一次开战。
/// Guides into the mission's stage: the fight button, the page arrows to the stage's chapter (ten
/// stages a chapter), then the stage twice: the first tap selects it, the second starts the
/// fight, which ends the guide.
/// </summary>
public class FightFubenGuide : UiMissionGuide
{
	const int STAGES_PER_PAGE = 10;

	private int fubenId;
	private bool isStageSelected;

	public FightFubenGuide(string missionId, BaseMissionGuide parent, bool isDaily, int step)
		: base(missionId, parent, isDaily, step)
	{
	}

	protected override void Init()
	{
		base.Init();
		fubenId = IsDaily ? 0 : MissionInfo.GetFubenId(MissionId);
		isStageSelected = false;
		Execute();
	}

	string StagePath
	{
		get { return UIFightChoose.PATH_FIGHTCHOOSE_CONTENT + "/fuben" + ((fubenId - 1) % STAGES_PER_PAGE); }
	}

	public override void Execute()
	{
		FightChoose panel = FightChoose.GetInstance();
		Transform panelTr = UIManager.GetUITransform(UIFightChoose.PATH_FIGHTCHOOSE_PANEL);
		if (panel == null || panelTr == null || !panelTr.gameObject.activeInHierarchy)
		{
			PointAtUiPath(UIMainInfo.PATH_MAIN_FIGHT_BTN);
			return;
		}
		// Without a stage of its own the guide stops at the panel.
		if (fubenId <= 0)
		{
			Finish();
			return;
		}
		int page = (fubenId - 1) / STAGES_PER_PAGE + 1;
		if (panel.curye < page)
		{
			PointAtUiPath(UIFightChoose.PATH_FIGHTCHOOSE_RIGHT);
			return;
		}
		if (panel.curye > page)
		{
			PointAtUiPath(UIFightChoose.PATH_FIGHTCHOOSE_LEFT);
			return;
		}
		PointAtUiPath(StagePath);
	}

	protected override void OnWaitedClick(Transform transform)
	{
		if (fubenId > 0 && UtilUnity.GetFullPath(transform) == StagePath)
		{
			if (isStageSelected)
			{
				Finish();
				return;
			}
			isStageSelected = true;
		}
		ExecuteLater();
	}
}
