/*
 * Shows the activation code panel and sends the typed code to the server. Active reuses the cached
 * panel, or finds or creates it under UIRoot. GetCDKReward reads the code from the CdkInput field
 * and sends it with RPC 1048, and AnalyzeServerCtrCDKData shows the message from the reply. Clear
 * destroys the panel, and IsCanOpen decides from the activity bean stored under key 3.
 */
using UnityEngine;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace

public class LoginCDKReward : MonoBehaviour
{
    public static Transform ckdRewardTr = null;
	/// <summary>
	/// The setter ignores the value and always stores 0, and nothing else here writes _newCount, so
	/// NewCount stays 0.
	/// </summary>
	public static int NewCount
	{
		get
		{
			return _newCount;
		}
		set
		{
			_newCount = 0;
		}
	}

	private static int _newCount = 0;

	public static void Open()
	{
		Active(true);
	}

	public static void Active(bool active)
	{
        if (ckdRewardTr != null)
        {
            ckdRewardTr.gameObject.SetActive(active);
            return;
        }

        ckdRewardTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward");
        if (ckdRewardTr == null)
        {
            string name = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward");
            ckdRewardTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward"), name, LoginReward.GetLoginRewardPrefabPath(name));
        }

        if (ckdRewardTr != null)
        {
            ckdRewardTr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            ckdRewardTr.gameObject.SetActive(active);
        }
        else
        {
            UtilLog.LogError("can't find LoginReward panel!");
        }
	}

    /// <summary>
    /// When the panel is missing, GetInputCDKValue returns null, which the empty check treats like
    /// an empty code.
    /// </summary>
    public static void GetCDKReward()
    {
        string cdk = GetInputCDKValue();
		if (string.IsNullOrEmpty(cdk))
		{
            AlertDialog.ShowDialog(null, null, "提示", "[ff0000]激活码不能为空[-]", new string[] { "确定" }, AlertDialog.Style.Error);
			return;
		}
        List<object> rpcArgs;
        List<object> pargs = new List<object>();
        pargs.Add(cdk);
        rpcArgs = pargs;
        TcpRpc.Call(1048, rpcArgs);
    }

    /// <summary>
    /// Expects a list whose first item is a dictionary holding a msg string; the dialog appears
    /// only for a non-empty msg.
    /// </summary>
    public static void AnalyzeServerCtrCDKData(object json)
    {
        List<object> retObj = (List<object>)json;
        Dictionary<string, object> objData = (Dictionary<string, object>)retObj[0];
        string msg = (string)objData["msg"];
        if (!string.IsNullOrEmpty(msg))
        {
            AlertDialog.ShowDialog(null, null, "提示", msg, new string[] { "确定" }, AlertDialog.Style.Welcome);
        }
    }

    public static void AnalyzeCdkRewardS2CData(Dictionary<string, object> rwData)
    {
    }

    public static void OnCdkSuccessSure(bool isOk, object obj)
    {
        Clear();
    }

    /// <summary>
    /// True only when the bean for key 3 exists, passes isCanOpen, and has a data status of 0. The
    /// data dictionary must contain a status entry.
    /// </summary>
    public static bool IsCanOpen()
    {
        if (GetCdkRewardBean() == null)
        {
            return false;
        }
        int status = System.Convert.ToInt32(GetCdkRewardBean().data["status"]);
        if (GetCdkRewardBean().isCanOpen() && status == 0)
        {
            return true;
        }
        return false;
    }
    static LoginActivityBean GetCdkRewardBean()
    {
        if (LoginActivity.activityBeans.ContainsKey(string.Empty + getCdkRewardKey()))
        {
            return LoginActivity.activityBeans[string.Empty + getCdkRewardKey()];
        }
        return null;
    }
    public static int getCdkRewardKey()
    {
        return 3;
    }


    public static void OnRewardClick(UIEventSender sender)
    {
        UtilLog.LogNormal("OnRewardClick");
         GetCDKReward();
    }

    public static void OnCloseClick(UIEventSender sender)
    {
        UtilLog.LogNormal("OnCloseClick");
        Clear();
        MainInfo.JustActive();
    }
    
    public static string GetInputCDKValue()
    {
        if (ckdRewardTr == null)
        {
            return null;
        }
        UIInput input = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/CdkInput").GetComponent<UIInput>();
        return input.value;
    }

    /// <summary>
    /// The static reference stays set, but Unity's null check treats the destroyed panel as null,
    /// so the next Active finds or creates it again.
    /// </summary>
    public static void Clear()
    {
        if (ckdRewardTr)
        {
        	Destroy(ckdRewardTr.gameObject);
        }
    }


}
