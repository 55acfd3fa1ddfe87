/*
 * Panel that trades the player's score for an item of a chosen quality. Open shows the current
 * score, binds one button per qualityTable entry, and labels each button with its cost from
 * TablePicture, in red when the score is short. A click checks the cost against the score on the
 * client; if the score is enough, it sends the exchange request. The reply arrives through
 * OnOperateResult, which refreshes the score and cost labels and shows a success tip.
 */
using UnityEngine;
using System.Collections.Generic;
using WeaponDataStructure;

public class WeaponExchange : WeaponSubSystem
{
    public WeaponExchange()
    {
    }

    /// <summary>
    /// Maps each quality to a child name. The name is used for its button under Exchange and its
    /// cost label under Static.
    /// </summary>
    private static Dictionary<Quality, string> qualityTable = new Dictionary<Quality, string>
    {
        {Quality.White , "White"},
        {Quality.Green , "Green"},
        {Quality.Blue , "Blue"},
        {Quality.Purple , "Purple"},
        {Quality.Orange , "Orange"},
    };

    public override string GetPrefabPath()
    {
        return "UI/Weapon/WeaponExchange";
    }

    public override string GetName()
    {
        return "WeaponExchange";
    }

    public override void Open()
    {
        base.Open();
        var data = WeaponSystem.GetWeaponData();
        int score = data.GetScore();
        SetScore(score);
        RegisterEvents();
        UpdateNeedScore();
    }

    public override void RegisterEvents()
    {
        string root = "/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/WeaponExchange";
        var exchangeRoot = root + "/Exchange";
        foreach (var pair in qualityTable)
        {
            var path = string.Format("{0}/{1}", exchangeRoot, pair.Value);
            // The quality key is boxed as the click parameter and read back in OnClickExchange.
            UIEventManager.RegisterClickEvent(path, OnClickExchange, pair.Key);
        }
    }

    private void OnClickExchange(object param)
    {
        // The TablePicture row key is the quality's integer value written as text. The score check
        // only stops the request on the client; a sufficient score goes straight to C2SExchange.
        var quality = (Quality)(int)param;
        UtilLog.LogDebug("WEAPON EXCHANGE:" + quality);

        var id = string.Empty + (int) quality;
        var tablePicture = DataManager.GetTable<TablePicture>();
        int needScore = tablePicture.GetCell<int>(id, "needCredits");
        int score = WeaponSystem.GetWeaponData().GetScore();
        if (score < needScore)
        {
            ShowTips("积分不足");
            return;
        }

        WeaponRpc.C2SExchange((int)quality);
    }

    private void UpdateNeedScore()
    {
        // Does nothing when there is no panel.
        if (panelTr == null)
        {
            return;
        }

        // Rebuilds every cost label against the current score. A cost above the score is wrapped
        // by FormatRed.
        int score = WeaponSystem.GetWeaponData().GetScore();
        var tablePicture = DataManager.GetTable<TablePicture>();
        foreach (var pair in qualityTable)
        {
            var id = string.Empty + (int)pair.Key;
            int needScore = tablePicture.GetCell<int>(id, "needCredits");
            var path = string.Format("Static/{0}/Need", pair.Value);
            var need = panelTr.Find(path);
            string costText = string.Format("{0}积分", needScore);
            if (score < needScore)
            {
                costText = UtilString.FormatRed(costText);
            }

            need.gameObject.GetComponent<UILabel>().text = costText;
        }
    }

    private void SetScore(int score)
    {
        if (panelTr == null)
        {
            return;
        }

        var capacity = panelTr.Find("Score/score");
        capacity.gameObject.GetComponent<UILabel>().text = string.Empty + score;
    }

    public override void OnRefresh()
    {
        // Re-reads the score after a change and updates both the score and cost labels, then the
        // main scene's weapon display.
        var data = WeaponSystem.GetWeaponData();
        int score = data.GetScore();
        SetScore(score);
        UpdateNeedScore();
        MainSceneAccesories.UpdateWeapon();
    }

    public override void OnOperateResult(WeaponDataStructure.ModifyResult result)
    {
        OnRefresh();
        ShowTips("兑换图纸成功");
    }
}
