using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One slot of the golden compass: the reward it holds (its id, icon title "Title" and amount
/// "Num"). In the ten-draw show a slot starts as a closed box, shakes while it opens and then shows
/// its reward.
/// </summary>
public class GoldenCompassItem : MonoBehaviour
{
    public const string BOX_SPRITE = "baoxiang";

    public int rewardId;

    private TweenScale shakeTween;

    public static GoldenCompassItem Get(GameObject go)
    {
        GoldenCompassItem item = go.GetComponent<GoldenCompassItem>();
        if (item == null)
        {
            item = go.AddComponent<GoldenCompassItem>();
        }
        return item;
    }

    /// <summary>
    /// iconInfo is LoginReward.GetRewardValue's [reward type, reward id, icon, amount, ...].
    /// </summary>
    public void SetItemValue(List<object> iconInfo, string title)
    {
        StopShake();
        SetLabel("Title", title);
        if (iconInfo == null)
        {
            SetLabel("Num", string.Empty);
            return;
        }
        rewardId = Convert.ToInt32(iconInfo[1]);
        SetLabel("Num", LoginReward.getRewardResourceValue(Convert.ToDouble(iconInfo[3])));
    }

    /// <summary>
    /// Back to a closed box with no reward shown.
    /// </summary>
    public void ResetItemValueToBox()
    {
        StopShake();
        rewardId = 0;
        SetLabel("Title", string.Empty);
        SetLabel("Num", string.Empty);
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.spriteName = BOX_SPRITE;
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The box swells and shrinks until SetItemValue shows what was in it.
    /// </summary>
    public void ShowTenBuyEffect()
    {
        shakeTween = TweenScale.Begin(gameObject, 0.15f, new Vector3(1.15f, 1.15f, 1f));
        shakeTween.style = UITweener.Style.PingPong;
        shakeTween.method = UITweener.Method.EaseInOut;
    }

    private void StopShake()
    {
        if (shakeTween != null)
        {
            shakeTween.enabled = false;
            shakeTween = null;
        }
        transform.localScale = Vector3.one;
    }

    private void SetLabel(string childName, string text)
    {
        Transform labelTr = transform.Find(childName);
        if (labelTr != null)
        {
            labelTr.GetComponent<UILabel>().text = text;
        }
    }
}
