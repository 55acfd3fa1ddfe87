/*
 * Holds one player's daily task state: the finished count, the refresh time, the manual-refresh
 * flag and the task entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyTaskEntity
{
	public int Finished{ get; set; }
	public int RefreshTime{ get; set; }
	public bool IsManuallyRefreshed{ get; set; }
	public List<DailyTaskEntityItem> Tasks{ get; set; }

	public DailyTaskEntity ()
	{
		
	}
}
