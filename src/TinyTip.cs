/*
 * Shows a short text popup under /TopUIRoot that destroys itself three seconds after it is
 * created. The static myui keeps a single popup, and asking for a new one destroys the current one
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TinyTip : MonoBehaviour
{
	static GameObject myui;

	protected TinyTip()
	{

	}
	
	static string MAIN_UI_PATH = "UI/Panels/TinyTip";
	
	IEnumerator End()
	{
		yield return new WaitForSeconds(3);
		Destroy(myui);
	}
	
	void Awake()
	{
		StartCoroutine(End());
	}
	
	public void SetTip(string tip)
	{
		myui.transform.Find("Label").gameObject.GetComponent<UILabel>().text = tip;
	}
	
	public static TinyTip Instance()
	{
		if (myui != null)
		{
			Destroy(myui);
		}

		myui = UIManager.InstantiateToAnyParent(MAIN_UI_PATH, "/TopUIRoot", typeof(TinyTip).Name.ToString()).gameObject;
		return myui.GetComponent<TinyTip>();
	}
	
	public static void ShowTips(string tips)
	{
		Instance().SetTip(tips);
	}

	public static void OnServerShowTips(object rpcData)
	{
		// rpcData must be a List<object> whose first element is the tip text; null or empty text
		// is logged and ignored.
		List<object> args = (List<object>)rpcData;
		var tips = (string)args[0];
		if(string.IsNullOrEmpty(tips))
		{
			UtilLog.LogNormal("server show bad tiny tips");
			return;
		}

		ShowTips(tips);
	}
}
