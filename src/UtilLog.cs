/*
 * Static logging helpers that send a message to Unity's Debug log according to its level.
 * Normal-level messages are dropped without output. Exception and Error both go to Debug.LogError,
 * so the two are indistinguishable in the console.
 */
using UnityEngine;

public class UtilLog : MonoBehaviour
{
	public enum SCLogType : byte
	{
		Normal	= 0, 
		Debug	= 1, 
		Warning = 2, 
		Exception = 3, 
		Error   = 4,
	}
	
	static void Log(System.Object oLog, SCLogType logType)
	{
		// ToString runs before the level is checked, so oLog must be non-null even for a Normal
		// message that is then discarded.
		string log = oLog.ToString();
		if (SCLogType.Normal == logType)
		{
			return;
		}
		else if (SCLogType.Debug == logType)
		{
			Debug.Log(log);
		}
		else if (SCLogType.Warning == logType)
		{
			Debug.LogWarning(log);
		}
		else if (SCLogType.Exception == logType)
		{
			Debug.LogError(log);
		}
		else if (SCLogType.Error == logType)
		{
			Debug.LogError(log);
		}
	}
	
	public static void LogNormal(System.Object oLog)
	{
		Log(oLog, SCLogType.Normal);
	}

	public static void LogDebug(System.Object oLog)
	{
		Log(oLog, SCLogType.Debug);
	}
	
	public static void LogWarning(System.Object oLog)
	{
		Log(oLog, SCLogType.Warning);
	}
	
	public static void LogException(System.Object oLog)
	{
		Log(oLog, SCLogType.Exception);
	}
	
	public static void LogError(System.Object oLog)
	{
		Log(oLog, SCLogType.Error);
	}
}
