/*
 * Shows short floating messages stacked in a column. ShowMsg makes sure the hint panel exists,
 * creates a label with a HintText component, appends it to the shared static list and lays the
 * list out again. Each HintText fades over its lifetime and then calls OnTextDie, which removes
 * and destroys it and closes the gap.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class HintMsg
{
    public const string HINT_PANEL_PREFAB_PATH = "UI/Panels/HintPanel";
    public const string HINT_LABEL_PREFAB_PATH = "UI/HintMsg/HintLabel";

    public const string HINT_PANEL_NAME        = "HintPanel";
    public const string HINT_PANEL_PATH        = "/UIRoot/Camera/Stretch/StretchPanel/HintPanel";
    public const int MAX_TEXT_CNT              = 5;

    private static HintMsg mInstance = null;
    /// <summary>
    /// Oldest message first; a label's position in this list decides its vertical slot.
    /// </summary>
    private static List<HintText> textList = new List<HintText>();

	public HintMsg()
	{

	}

    private static void RefreshPos()
    {
        // Entry n sits at y = 160 - 20n, so the third entry (index 2) is at y = 120.
        int posY = 160;
        int offY = 20;
        int index = 0;
        foreach (HintText ht in textList)
        {
            ht.SetTextPos (0, posY - offY * index++);
        }
    }

    public static void OnTextDie(HintText ht)
    {
        textList.Remove (ht);
        UnityEngine.Object.Destroy(ht.gameObject);
        RefreshPos();
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name='msg'>
    /// 提示信息
    /// </param>
	public static void ShowMsg(string msg)
	{
		// 获取或创建HintMsgPanel
        UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel", HINT_PANEL_NAME, HINT_PANEL_PREFAB_PATH);
		
		// 创建并初始化提示信息控件
		Transform textTr = UIManager.InstantiateToParent(HINT_LABEL_PREFAB_PATH,HINT_PANEL_PATH, "HintText");
        HintText ht = textTr.gameObject.AddComponent<HintText>();
        
        // 显示特效
        ht.SetText(msg);
        textList.Add (ht);
        // Trimming right after adding keeps at most four labels: adding a fifth drops the oldest.
        if(textList.Count >= MAX_TEXT_CNT)
        {
            HintText oldht = textList[0];
            textList.RemoveAt(0);
            UnityEngine.Object.Destroy(oldht.gameObject);
        }
        RefreshPos();
	}

    public static void Clear()
    {
        if (textList == null)
        {
            return ;
        }

        // Every label is destroyed before the list is emptied.
        foreach (HintText ht in textList)
        {
            UnityEngine.Object.Destroy(ht.gameObject);
        }
        textList.Clear();
    }

	/// <summary>
	/// 提示红色信息
	/// </summary>
	public static void ShowRedMsg(string msg)
	{
        string temp = UtilString.FormatRed(msg);
		ShowMsg(temp);
	}
	
	/// <summary>
	/// 提示绿色信息
	/// </summary>
	public static void ShowGreenMsg(string msg)
	{
        string temp = UtilString.FormatGreen(msg);
        ShowMsg(temp);
	}
	
	/// <summary>
	/// 提示蓝色信息
	/// </summary>
	public static void ShowBlueMsg(string msg)
	{
        string temp = UtilString.FormatBlue(msg);
        ShowMsg(temp);
	}
}

public class HintText : MonoBehaviour
{
    public const float LIFE_TIME = 5.0f;

    private float restLifeTime;
    private UILabel labelLogic;

    // Use this for initialization
    void Awake()
    {
        restLifeTime = LIFE_TIME;
        labelLogic = gameObject.GetComponent<UILabel>();
        // ResizeFreely lets the label grow to fit any message length.
        labelLogic.overflowMethod = UILabel.Overflow.ResizeFreely;
    }

    public void SetText(string text)
    {
        labelLogic.text = text;
    }

    public void SetTextPos(int x, int y)
    {
        Vector3 pos = new Vector3 (x, y, 0);
        transform.localPosition = pos;
    }

    // Update is called once per frame
    void Update()
    {
        restLifeTime -= Time.deltaTime;
        // Removal goes through HintMsg so that the list and the positions stay in step; the return
        // skips the alpha update on the destroyed label.
        if (restLifeTime <= 0)
        {
            HintMsg.OnTextDie (this);
            return;
        }

        // Alpha falls linearly from 1 to 0: with 2.5 of 5 seconds left it is 0.5.
        labelLogic.alpha = restLifeTime / HintText.LIFE_TIME;
    }
}
