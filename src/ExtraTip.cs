/*
 * Builds three pop-up tip panels: VIP level, rank level and home level. Each follows the same
 * pattern: an InitXByLevel method gathers display strings from the game's info tables and passes
 * them to InitX. InitX creates the panel prefab under the stretch panel on first use, rewrites its
 * labels and, when given a callback, registers a click handler on its CertainBtn child. The panel
 * Transforms are static fields shared across calls, so later Init calls reuse the same panel until
 * DestroyX or Clear destroys it and nulls the field. The XConfirm fields expose each panel's
 * CertainBtn to other code.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class ExtraTip : MonoBehaviour
{
    #region VipTip
    static string VipTip_UIPATH = "UI/Panels/VipTip";
    /// <summary>
    /// Holds the live VIP panel between calls; it is null or destroyed until InitVipTip creates it.
    /// </summary>
    static Transform VipTip;
    public static Transform VipConfirm;
    /// <summary>
    /// Formats each VIP perk as green NGUI-tagged text. The two free times go through
    /// UtilMath.FormatColourCdTime, the population bonus becomes a percentage, and the lottery and
    /// arena counts become plain numbers closed with "[-]".
    /// </summary>
    public static void InitVipTipByLevel(UIEventManager.UIEventCallback certainBtnCb, int VipLevel)
    {
        string freetrainTime=UtilMath.FormatColourCdTime(VipInfo.GetFreeTrainTime(VipLevel), "[00FF00]");
        string freebuildTime = UtilMath.FormatColourCdTime(VipInfo.GetFreeBuildTime(VipLevel), "[00FF00]");
        // The fraction from VipInfo is multiplied by 100, so a value of 0.1 is shown as "+10". The
        // "%" sits after the closing "[-]" tag, so it is drawn outside the green span.
        string populationUp = "[00FF00]+" + (VipInfo.GetFreePopulationPercent(VipLevel)*100).ToString()+"[-]%";
        string drawCnt = "[00FF00]" + VipInfo.GetFreeLotteryCnt(VipLevel).ToString()+"[-]";
        string fightCnt = "[00FF00]" + VipInfo.GetFreeArenaFightCnt(VipLevel).ToString() + "[-]";
        InitVipTip(certainBtnCb, VipLevel, freetrainTime, freebuildTime, populationUp, drawCnt, fightCnt);
    }
    public static void InitVipTip(UIEventManager.UIEventCallback certainBtnCb, int VipLevel, string freetrainTime, string freebuildTime, string populationUp, string drawCnt, string fightCnt)
    {
        // Unity's bool conversion treats a destroyed object as false, so a panel destroyed
        // elsewhere is rebuilt here instead of being reused.
        if (!VipTip)
        {
            VipTip = UIManager.InstantiateToParent(VipTip_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "VipTip");
        }
        // Children are looked up by fixed names. If a child is missing, Find returns null and the
        // GetComponent call that follows throws.
        VipConfirm = VipTip.Find("CertainBtn");
        UILabel levellabel = VipTip.Find("level").GetComponent<UILabel>();
        UILabel libao = VipTip.Find("libao").GetComponent<UILabel>();
        UILabel trainspeed = VipTip.Find("trainspeed").GetComponent<UILabel>();
        UILabel buildspeed = VipTip.Find("buildspeed").GetComponent<UILabel>();
        UILabel persona = VipTip.Find("psersonadd").GetComponent<UILabel>();
        UILabel choujiang = VipTip.Find("choujiangadd").GetComponent<UILabel>();
        UILabel arena = VipTip.Find("arenaadd").GetComponent<UILabel>();
        levellabel.text = VipLevel.ToString();
        libao.text = "[00FF00]VIP" + VipLevel.ToString();
        trainspeed.text = freetrainTime;
        buildspeed.text = freebuildTime;
        persona.text = populationUp;
        // A fixed suffix is appended to both counts here, so callers pass bare coloured numbers.
        choujiang.text = drawCnt+"次";
        arena.text = fightCnt + "次";
        // With a null callback no handler is registered here, and the button keeps whatever
        // handler it already had.
        if (certainBtnCb != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(VipTip.Find("CertainBtn")), certainBtnCb);
        }
        // A level equal to the number of VIP ids counts as the top level: the next-level label
        // gets a fixed text and the hint is cleared. For example, with 10 ids, level 10 is the
        // top, while level 9 shows "VIP10".
        if (VipLevel == VipInfo.GetVipIds().Count)
        {
            VipTip.Find("nextviplevel").GetComponent<UILabel>().text = "无";
            VipTip.Find("nexttip").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            VipTip.Find("nextviplevel").GetComponent<UILabel>().text = "VIP" + (VipLevel + 1).ToString();

            // Only levels 4 and 7 show a hint, which names VIP5 or VIP8. Every other level clears
            // the hint, which also wipes text left on the reused panel by an earlier call.
            if (VipLevel == 4)
            {
                VipTip.Find("nexttip").GetComponent<UILabel>().text = "达到VIP5可以购买生产队列";
            }
            else if (VipLevel == 7)
            {
                VipTip.Find("nexttip").GetComponent<UILabel>().text = "达到VIP8可以购买生产队列";
            }
            else
            {
            VipTip.Find("nexttip").GetComponent<UILabel>().text = string.Empty;  
            }
        }
    }
    /// <summary>
    /// Unity defers Destroy until the end of the frame. Nulling the field at once makes the next
    /// Init build a new panel rather than touch the one being destroyed.
    /// </summary>
    public static void DestroyVipTip()
    {
        if (VipTip)
        {
            GameObject.Destroy(VipTip.gameObject);
            VipTip = null;
        }
    }
    #endregion

    #region RankTip

    static string RankTip_UIPATH = "UI/Panels/RankTip";
    static Transform RankTip;
    public static Transform RankConfirm;
    /// <summary>
    /// Builds the rank strings. The PvP bonus is a fraction scaled to a percentage, as in the VIP
    /// tip. Rewards and the next rank name start from default texts that stay in place whenever a
    /// lookup is skipped.
    /// </summary>
    public static void InitRankTipByLevel(UIEventManager.UIEventCallback certainBtnCb, int rankLevel,bool cangetreward)
    {
        string pvpExtraReward = "[00FF00]" + (RankInfo.GetPvpExtraReward(rankLevel) * 100).ToString() + "[-]%";
        string firstreward = "[00FF00]无";
        string dailyreward = "[00FF00]无";
        string rankName = "[00FF00]";
        string nextrankName="无";

        // The first-time reward is looked up only when cangetreward is true. Otherwise it keeps
        // its default text, while the daily reward below is always looked up.
        if (cangetreward)
        {
            int firstreward_loginreward_id = RankRewardInfo.GetFirstRewardByLevel(rankLevel);
            // An id of 0 means no reward. Any other id indexes LoginRewardData, whose entry must
            // be a Dictionary<object, object> containing a "tips" key; a missing key makes the
            // Dictionary indexer throw KeyNotFoundException.
            if (firstreward_loginreward_id != 0)
            {

                var firsrtloginreward = (Dictionary<object, object>)LoginRewardData.GetData()[firstreward_loginreward_id];
                if (firsrtloginreward["tips"] != null)
                {
                     firstreward = "[00FF00]" + (string)firsrtloginreward["tips"];
                }

            }
        }
        int dailyreward_id = RankRewardInfo.GetDailyRewardByLevel(rankLevel);
        if (dailyreward_id != 0)
        {
            var dailyloginreward = (Dictionary<object, object>)LoginRewardData.GetData()[dailyreward_id];
            if (dailyloginreward["tips"] != null)
            {
                dailyreward = "[00FF00]" + (string)dailyloginreward["tips"];
            }
        }
        // The rank name is appended after the green colour tag already stored in rankName.
        rankName += RankInfo.GetNameByLevel(rankLevel);
        // The next rank name is filled in only below RankInfo.GetMax(), so the top rank keeps the
        // uncoloured default. With a max of 5, level 4 shows the name of level 5, while level 5
        // keeps the default.
        if (rankLevel < RankInfo.GetMax())
        {
            nextrankName = RankInfo.GetNameByLevel(rankLevel + 1);
        }
        InitRankTip(certainBtnCb, rankLevel, rankName, nextrankName, pvpExtraReward, firstreward, dailyreward);
    }

    public static void InitRankTip(UIEventManager.UIEventCallback certainBtnCb, int rankLevel,
       string rankName, string nextrankName, string pvpExtraReward, string firstreward, string dailyreward)
    {
        if (!RankTip)
        {
            RankTip = UIManager.InstantiateToParent(RankTip_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "RankTip");
        }
        // The panel is created and reused as in InitVipTip. Here the labels receive the strings
        // ready-made, with no suffixes added.
        RankConfirm = RankTip.Find("CertainBtn");
        UILabel levellabel = RankTip.Find("level").GetComponent<UILabel>();
        UILabel libao = RankTip.Find("dalayreward").GetComponent<UILabel>();
        UILabel firstreward2 = RankTip.Find("firstreward").GetComponent<UILabel>();
        UILabel nextrank = RankTip.Find("nextviplevel").GetComponent<UILabel>();
        UILabel persona = RankTip.Find("pvpadd").GetComponent<UILabel>();
        levellabel.text = rankName;
        libao.text = dailyreward;
        firstreward2.text = firstreward;
        nextrank.text = nextrankName;
        persona.text = pvpExtraReward;
        if (certainBtnCb != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(RankTip.Find("CertainBtn")), certainBtnCb);
        }
    }

    public static void DestroyRankTip()
    {
        if (RankTip)
        {
            GameObject.Destroy(RankTip.gameObject);
            RankTip = null;
        }
    }

    #endregion
    #region HomeTip

    static string HomeTip_UIPATH = "UI/Panels/HomeTip";
    static Transform HomeTip;
    public static Transform HomeConfirm;

    /// <summary>
    /// Level 1 returns before any panel is created, so no tip appears for it.
    /// </summary>
    public static void InitHomeTipByLevel(UIEventManager.UIEventCallback certainBtnCb, int HomeLevel)
    {
        if (HomeLevel == 1)
        {
            return;
        }
        // Building data for the home building at this level is found by combining the type id
        // "b1001" with HomeLevel.
        string dataid = UtilString.GetIdFromTypeLevel("b1001", HomeLevel);
        int hourprecash = BuildingInfo.GetCashProducity(dataid);
        string tipstext = string.Empty;
        int hourproduce = BuildingInfo.GetInterval(dataid);
        // Converts cash per production interval into cash per hour. The multiplication comes first
        // so that integer division does not truncate early: 10 cash every 60 seconds gives
        // 10*3600/60 = 600. The interval must be non-zero, since integer division by zero throws.
        hourprecash = hourprecash * 3600 / hourproduce;
        tipstext = "水晶矿产量   [00FF00]" + hourprecash.ToString() + "[-]水晶/小时";
        // Each entry adds one line of the form "name +count" below the crystal line, in the
        // dictionary's enumeration order.
        Dictionary<string, int> hashnameandcountmap = BuildingShop.GetCanBuildAdd(HomeLevel);
        foreach (string name in hashnameandcountmap.Keys)
        {
            tipstext += "\n";
            tipstext += name + "   [00FF00]+" + hashnameandcountmap[name] + "[-]";
        }
        InitHomeTip(certainBtnCb, HomeLevel, tipstext);
    }

    public static void InitHomeTip(UIEventManager.UIEventCallback certainBtnCb, int HomeLevel, string tipstr)
    {
        if (!HomeTip)
        {
            HomeTip = UIManager.InstantiateToParent(HomeTip_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "HomeTip");
        }
        HomeConfirm = HomeTip.Find("CertainBtn");
        UILabel levellabel = HomeTip.Find("level").GetComponent<UILabel>();
        UILabel tipslabel = HomeTip.Find("tip").GetComponent<UILabel>();
        levellabel.text = HomeLevel.ToString();
        tipslabel.text = tipstr;
        UILabel tips = HomeTip.Find("Tip").GetComponent<UILabel>();
        // Only level 3 shows the unlock line and the "tiao" child. Other levels clear the line and
        // hide that child, so a reused panel does not keep them from an earlier call.
        if (HomeLevel == 3)
        {
            tips.text = "银河竞技场,太空堡垒   解锁";
            HomeTip.Find("tiao").gameObject.SetActive(true);
        }
        else
        {
            tips.text = string.Empty;
            HomeTip.Find("tiao").gameObject.SetActive(false);
        }
        if (certainBtnCb != null)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(HomeTip.Find("CertainBtn")), certainBtnCb);
        }
    }

    public static void DestroyHomeTip()
    {
        if (HomeTip)
        {
            GameObject.Destroy(HomeTip.gameObject);
            HomeTip = null;
        }
    }

    #endregion
    /// <summary>
    /// Destroys all three panels; each Destroy method does nothing when its panel does not exist.
    /// </summary>
    public static void Clear()
    {
        DestroyVipTip();
        DestroyRankTip();
        DestroyHomeTip();
    }
}
