/*
 * Closes the activity hub on click and opens the sub-screen given by rewardType, which is set per
 * instance in the inspector.
 */
using UnityEngine;

//登录活动的一个活动

public class LoginActivityItem : MonoBehaviour
{
    public LoginActivity.ActivityType rewardType = LoginActivity.ActivityType.LoginReward;
    private void OnClick()
    {
        LoginActivity.OnClose();
        LoginActivity.OpenActivityByType(rewardType);
    }
}
