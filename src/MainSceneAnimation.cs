using UnityEngine;

public class MainSceneAnimation : MonoBehaviour
{
    //退出战斗 动画结束后的 响应         
    public void OnAnimationDone()
    {
        // 重置从出征map回来造成的parent的改变   
        CityBuildingCtrl.ResetBuildingsParent();
        // 显示miss point 上的士兵   
        MassPointCtrl.ShowAllSoldier();
        FarmerCrystal.ShowAllFarmers();
        FightCtrl.IsExitingFight = false;
    }
}
