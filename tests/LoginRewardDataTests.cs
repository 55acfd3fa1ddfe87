/*
 * Checks two reward lookups: GetRewardValue turns a reward id into a list with the reward kind
 * first and the id second, and the discount's final reward id resolves to UI entries that each
 * carry an icon and an asset name.
 */
using System.Collections.Generic;

/// The rewards as the login wheel and the discount gift read them.
public class LoginRewardDataTests
{
    [Fact]
    public void LoginWheelSlotsShowTheFirstRewardKindOfEachRewardOfTheDay()
    {
        List<object> percent = LoginReward.GetRewardValue(53);
        Assert.Equal(LoginReward.RewardType.Percent, percent[0]);
        Assert.Equal("qikuang", percent[2]);
        // Index 3 of a Percent reward holds a double, which getRewardResourceValue formats as
        // text; here it yields 5%.
        Assert.Equal("5%", LoginReward.getRewardResourceValue((double)percent[3]));

        List<object> soldiers = LoginReward.GetRewardValue(54);
        Assert.Equal(new List<object> { LoginReward.RewardType.Soldier, 54, "s001", 1, 10, "Atlas/_IconAtlas01.prefab" }, soldiers);

        List<object> speedUp = LoginReward.GetRewardValue(55);
        Assert.Equal(new List<object> { LoginReward.RewardType.CdTime, 55, "CdTime", 1800, "Atlas/_IconAtlas01.prefab" }, speedUp);
    }

    [Fact]
    public void DiscountFinalGiftShowsOneIcon()
    {
        List<RewardUIInfo> final = RewardInfo.GetRewardUIInfo(DiscountInfo.GetFinalRewardId());
        Assert.Single(final);
        Assert.Equal("parade_tubiao", final[0].iconName);
        Assert.Equal("建造队列", final[0].assetName);
    }
}
