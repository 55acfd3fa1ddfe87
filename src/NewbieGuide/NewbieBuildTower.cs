/*
 * Provides guide commands to open the building shop, place a fixed building, confirm it, finish
 * the selected building at once, and deselect. SendCommand dispatches a method name by SendMessage
 * to the instance last set in Awake, and only while the guide state is Run.
 */
using System.Collections;
using UnityEngine;

namespace NewbieGuide
{
    public class NewbieBuildTower : MonoBehaviour
    {
        static NewbieBuildTower mInstance = null;
        void Awake()
        {
            mInstance = this;
        }
        public static void SendCommand(string CmdName)
        {
            if (!NewbieGuideCtrl.IsRunningGuide())
            {
                return;
            }
            // SendMessage finds the method by name on this object's scripts, so CmdName must match
            // one of the Cmd methods exactly.
            mInstance.SendMessage(CmdName);
        }
        public void CmdOpenBuildShop()
        {
            BuildingShop.Open();
            BuildingShop.DisDraggableshop();
        }

        public void CmdOpenDefBuildShop()
        {
            BuildingShop.OpenDefendBuildingShop();
        }

        public void CmdCreateNewBuilding()
        {
            ArrayList args = new ArrayList();
            string buildingID = "s3001";
            Transform goods = BuildingShop.GetItemTransformByGoodId(buildingID);
            // CreatNewBuilding receives the id first and the shop item transform second in this
            // list.
            args.Add(buildingID);
            args.Add(goods);
            BuildingShop.CreatNewBuilding(args);
        }


        public void CmdConfirmBuilding()
        {
            CityBuildingCtrl.ConfirmCreateBuilding(null);
            // 引导确认建筑之后在选择主基地
            CityBuildingCtrl.RandomSelectOneBuilding("b1016");
        }

        public void CmdRightOffBuild()
        {
            // Makes sure something is selected before the selected building is finished
            // immediately.
            if (CityBuildingCtrl.GetSelectedBuilding() == null)
            {
                CityBuildingCtrl.RandomSelectOneBuilding("b1016");
            }
            AudioManager.PlayFirstLevelBtnAudio();
            CityBuildingCtrl.Instance.SelectedBuilding.TryFinishImmediately();
        }

        public void CmdDeselectBuild()
        {
            if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null)
                CityBuildingCtrl.Instance.SelectedBuilding.Deselect();
        }

    }
}
