/*
 * Lazily builds a single fight-tip panel from a prefab and caches its label and alpha tween in
 * Awake. ShowTipsOnce sets the text and colour, then fades the label out. The static myui and
 * instance are shared by every caller. Clear destroys the panel and resets both fields, so the
 * next Instance() call builds a fresh panel; Hide only deactivates it.
 */
using UnityEngine;

public class FightTips : MonoBehaviour {

    protected FightTips()
    {
    }

    public static FightTips Instance()
    {
        if (instance == null)
        {
            // myui must be assigned before AddComponent, because Awake runs inside AddComponent
            // and reads myui to find the label.
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "FightTips").gameObject;

			instance = myui.GetComponent<FightTips>();
			if (!instance)
			{
				instance = myui.AddComponent<FightTips>();
			}
        }

        return instance;
    }

    private static string MAIN_UI_PATH = "UI/Panels/FightTips";

    static GameObject myui;

    UILabel FightTipsLabel;
    TweenAlpha twAlpha;

    /// <summary>
    /// Runs once per panel; if lb_FightTips has no TweenAlpha, one is added, so twAlpha is set
    /// before any ShowTipsOnce.
    /// </summary>
    void Awake()
    {
        FightTipsLabel = UtilUnity.FindChild(myui.transform, "lb_FightTips").GetComponent<UILabel>();
        twAlpha = FightTipsLabel.gameObject.GetComponent<TweenAlpha>();
        if (twAlpha == null)
        {
            twAlpha = FightTipsLabel.gameObject.AddComponent<TweenAlpha>();
        }
    }

    public void ShowTipsOnce(string tip,Color c,float duration)
    {
        FightTipsLabel.text = tip;
        FightTipsLabel.color = c;
        FightTipsLabel.alpha = 0f;
        
        twAlpha.style = UITweener.Style.Once;
        twAlpha.from = 1f;
        twAlpha.to = 0;
        twAlpha.duration = duration;

        // Resetting before Play means a new call restarts the fade from 1 to 0 over duration
        // seconds instead of continuing a running one.
        twAlpha.ResetToBeginning();
        twAlpha.Play(true);
    }

    public static void Clear()
    {
        if (myui != null)
        {
            GameObject.Destroy(myui);
            myui = null;
            instance = null;
        }
    }

    public static void Hide()
    {
		if (myui) {
			myui.gameObject.SetActive (false);
		}
    }

    /// <summary>
    /// false destroys the panel, as Clear does, rather than hiding it; true requires an existing
    /// myui.
    /// </summary>
    public void SetVisible(bool visible)
    {
        if (!visible)
        {
            Clear();
        }
        else
        {
            myui.SetActive(true);
        }
    }

    static FightTips instance;
}
