/*
 * Fills one achievement row from a key/value entry, taking its status, progress and total from the
 * entry and its star count, name, description and reward ids from the achievement table. Awake
 * caches the child transforms that UpdateUI and its helpers write into, so Awake must run before
 * UpdateUI. Each reward id is looked up and drawn into one of the prize slots, with a count label
 * and an atlas icon.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AchievementItem : MonoBehaviour
{
    public Transform starTr;
    public Transform prizeTr;
    public Transform pickBtnTr;

    public Transform achiNameTr;
    public Transform descTr;
    public Transform progressTr;
    public Transform progressBarTr;

    static object data;


    void Awake()
    {
        starTr = transform.Find("Icon/Stars");
        prizeTr = transform.Find("Prize");
        pickBtnTr = transform.Find("PickBtn");

        achiNameTr = transform.Find("Name");
        descTr = transform.Find("Desc");
        progressTr = transform.Find("Progress");
        progressBarTr = transform.Find("ProgressBar");
    }

    public void UpdateUI(object data)
    {
        if (data == null)
        {
            UtilLog.LogError("Achieve data is null!");
            return;
        }
        // The argument must be a boxed KeyValuePair whose value list holds status at index 0,
        // current progress at 1 and total at 2.
        KeyValuePair<string, object> achiData = (KeyValuePair<string, object>)data;
        List<object> achiDetail = (List<object>)achiData.Value;
        string id = achiData.Key;
        int status = UtilMath.GetJsonInt(achiDetail[0]);
        int curProgress = UtilMath.GetJsonInt(achiDetail[1]);
        int total = UtilMath.GetJsonInt(achiDetail[2]);

        gameObject.name = id;
        UpdateStars(Convert.ToInt32(GetAchieveTableData(id, "star")));
        UpdateBtn(id, status);
        progressTr.GetComponent<UILabel>().text = string.Format("{0} / {1}", curProgress, total);
        // The bar is filled to curProgress divided by total as a float, e.g. 3 of 10 gives 0.3.
        progressBarTr.GetComponent<UISlider>().value = (float)curProgress / total;
        achiNameTr.GetComponent<UILabel>().text = UtilMath.GetJsonString(GetAchieveTableData(id, "name"));
        descTr.GetComponent<UILabel>().text = UtilMath.GetJsonString(GetAchieveTableData(id, "desc"));

        List<object> rewardIds = TableBase.ParseValue<List<object>>(GetAchieveTableData(id, "reward_id"));
        UpdatePrizeUI(rewardIds);
    }

    void UpdatePrizeUI(List<object> rewardIds)
    {
        // There are five slots, Info0 to Info4; slots beyond the reward count are hidden.
        int totalCount = 5;
        Transform item = null;
        for (int i = 0; i < totalCount; i++)
        {
            item = prizeTr.Find(string.Format("Info{0}", i));
            item.gameObject.SetActive(i < rewardIds.Count);
            if (i >= rewardIds.Count)
            {
                continue;
            }
            int id = Convert.ToInt32(rewardIds[i]);

            List<object> rewardInfo = LoginReward.GetRewardValue(id);
            UpdatePrizeItem(item, rewardInfo);
        }
    }

    //显示节点内ui
    void UpdatePrizeItem(Transform itemTr, List<object> rewardInfo)
    {
        // Reward entries are read by position: index 3 is the amount, shown as e.g. "x20";
        // UpdateIcon reads the sprite name at index 2 and the atlas asset path at index 4.
        itemTr.GetComponent<UILabel>().text = string.Format("x{0}",Convert.ToInt32(rewardInfo[3]));
        UpdateIcon(itemTr, rewardInfo);
    }

    void UpdateIcon(Transform itemTr, List<object> rewardInfo)
    {
        UISprite icon = itemTr.Find("Icon").GetComponent<UISprite>();
        icon.spriteName = (string)rewardInfo[2];
        // The junfei sprite is sized 40x50; every other reward icon is 80x80.
        if (icon.spriteName == "junfei")
        {
            icon.width = 40;
            icon.height = 50;
        }
        else
        {
            icon.width = 80;
            icon.height = 80;
        }
        icon.atlas = (AssetManager.GetAsset((string)rewardInfo[4]) as GameObject).GetComponent<UIAtlas>();

    }

    void UpdateStars(int level)
    {
        for (int i = 0; i < starTr.childCount; i++)
        {
            // Shows the first level stars: with level 3 and five children, Star0 to Star2 are
            // shown and Star3, Star4 are hidden.
            starTr.Find(string.Format("Star{0}", i)).gameObject.SetActive(i < level);
        }
    }

    void UpdateBtn(string id, int status)
    {
        // Status 1 shows only the pick button, status 0 shows only the progress label and bar, and
        // any other status hides all three.
        pickBtnTr.gameObject.SetActive(status == 1);
        progressTr.gameObject.SetActive(status == 0);
        progressBarTr.gameObject.SetActive(status == 0);
        if (status == 1)
        {
            // The achievement id becomes the click argument; PickReward wraps it in a one-item
            // list for the task controller.
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(pickBtnTr), PickReward, id);
        }
    }

    void PickReward(object args)
    {
        List<object> pargstemp = new List<object>();
        pargstemp.Add(args);
        TaskCtrl.PickReward(pargstemp);
    }

    static object GetAchieveTableData(string id, string col)
    {
        return DataManager.GetTable<TableAchievement>().GetCell<object>(id, col);
    }

}
