/*
 * Wraps the fight guide's text label and background sprite. Init must run first to look up both
 * children and route background clicks to FightGuide; the other methods then change or move the
 * text and toggle visibility.
 */
using UnityEngine;

public class FightGuidePanel : MonoBehaviour
{
    public UILabel Text;
    public UISprite Bg;
    public void Init()
    {
        Text = transform.Find("Text").GetComponent<UILabel>();
        Bg = transform.Find("Bg").GetComponent<UISprite>();
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(Bg.transform), OnBgClicked, null, -1);
    }

    void OnBgClicked(System.Object args)
    {
        FightGuide.OnFightGuideBgClicked();
    }

    public void SetText(string str)
    {
        Text.text = str;
    }

    public void SetTextPos(Vector3 pos)
    {
        Text.transform.localPosition = pos;
    }

    public void Hide(bool isHide)
    {
        // Passing true shows the panel, and false deactivates it.
        transform.gameObject.SetActive(isHide);
    }

    public void HideBg(bool isHide)
    {
        Bg.enabled = isHide;
    }
}
