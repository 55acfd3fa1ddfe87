/*
 * Shows one lottery slot: each item takes its slot index from its GameObject name and reads its
 * entry from a static list that LoginReward.GetRewardIconValue builds on first use and all items
 * share. The entry's first element picks how it is drawn: resources and percents as formatted
 * values, counted rewards as "x" plus a number, cooldowns as formatted time behind a CDTime
 * object, and weapons and pictures from a second atlas. The item also records the rewardId that
 * LoginRewardCtr compares against the server result. The showcase item turns off isAuto and gets
 * its index from EnableBaoCangPanel instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NewbieGuide;

public class LoginRewardItem : MonoBehaviour
{
    /// <summary>
    /// Filled from the entry by setIconName; stays 0 until then.
    /// </summary>
    public int rewardId = 0;//单个的 辨别哪个UI格子是有发光的
    public int index = 0;//全局的
    /// <summary>
    /// Built once and then reused by every item; it is not rebuilt when the day changes.
    /// </summary>
    public static List<List<object>> loginRwData = null;
    public bool isAuto = true;

    void Awake()
    {
        if (isAuto)
        {
            InitData();
        }
    }

    public void InitData()
    {
        // The GameObject name must be numeric: a name of "3" gives index 3, and any other name
        // throws.
        index = Convert.ToInt32(this.transform.name);
        setUiInfo();
    }

    public void setUiInfo()
    {
        if (loginRwData == null)
        {
            loginRwData = LoginReward.GetRewardIconValue();
        }
        setIconName(loginRwData[index], index);
    }

    public void setIconName(List<object> value, int index)
    {
        // The entry is always read from loginRwData[index], replacing whatever value was passed
        // in.
        value = loginRwData[index];
        UISprite icon = transform.GetComponent<UISprite>();
        GameObject cdTime = this.transform.FindChild("CDTime").gameObject;
        cdTime.SetActive(false);
        UILabel info = this.transform.FindChild("Info").GetComponent<UILabel>();
        UILabel level = this.transform.FindChild("Level").GetComponent<UILabel>();
        level.gameObject.SetActive(false);

        // Entry layout: type, reward id, icon name, then the value fields; soldiers carry a level
        // and then a count.
        LoginReward.RewardType rewardType = (LoginReward.RewardType)(int)value[0];
        rewardId = Convert.ToInt32(value[1]);
        string iconName = (string)value[2];
        string infoValueStr = string.Empty;
        if (rewardType == LoginReward.RewardType.Resource || rewardType == LoginReward.RewardType.Percent)
        {
            double tempValue = Convert.ToDouble(value[3]);
            icon.enabled = true;
            cdTime.SetActive(false);
            infoValueStr = LoginReward.getRewardResourceValue(tempValue);
        }
        else if (rewardType == LoginReward.RewardType.Soldier)
        {
            int level_ = Convert.ToInt32(value[3]);
            int num = Convert.ToInt32(value[4]);
            infoValueStr = "x" + num;
            level.gameObject.SetActive(true);
            level.text = UtilString.GetLevelString(level_);
        }
        else if (rewardType == LoginReward.RewardType.Weanpon)
        {
            // Weapon and picture icons come from the second atlas; other types keep the sprite's
            // current atlas.
            ChangeAtlas("Atlas/_IconAtlas02.prefab", icon);
            int num = Convert.ToInt32(value[3]);
            infoValueStr = "x" + num;
        }
        else if (rewardType == LoginReward.RewardType.Picture)
        {
            ChangeAtlas("Atlas/_IconAtlas02.prefab", icon);
            int num = Convert.ToInt32(value[3]);
            infoValueStr = "x" + num;
        }
        else if (rewardType == LoginReward.RewardType.CdTime)
        {
            // Cooldown values are shown as formatted time, and the icon sprite is hidden in favour
            // of the CDTime object.
            double tempValue = Convert.ToDouble(value[3]);
            icon.enabled = false;
            cdTime.SetActive(true);
            infoValueStr = UtilMath.FormatCdTime((int)tempValue);
        }
        else if (rewardType == LoginReward.RewardType.ArenaTimes)
        {
            int num = Convert.ToInt32(value[3]);
            infoValueStr = "x" + num;
        }
        else if (rewardType == LoginReward.RewardType.YuanBingTimes)
        {
            int num = Convert.ToInt32(value[3]);
            infoValueStr = "x" + num;
        }
        else if (rewardType == LoginReward.RewardType.BuilderAmount)
        {
            int num = Convert.ToInt32(value[3]);
            infoValueStr = "x" + num;
        }
        icon.spriteName = iconName;
        info.text = infoValueStr;
    }

    public static void ChangeAtlas(string path, UISprite sprite)
    {
        // Requires the asset to load and to carry a UIAtlas; otherwise the next lines throw.
        GameObject go = AssetManager.GetAsset(path) as GameObject;
        UIAtlas ui = go.GetComponent<UIAtlas>();
        sprite.atlas = ui;

    }
}
