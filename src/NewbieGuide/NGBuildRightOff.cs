/*
 * Toggles two object lists depending on whether a building of type "b1016" is upgrading on the
 * client. Start selects such a building and, if it is upgrading, shows the available set. Update
 * then watches the selected building. Once that building is no longer upgrading, Update flips the
 * sets back and deactivates this object, which ends the check.
 */
using UnityEngine;

namespace NewbieGuide
{
    /// <summary>
    /// if building is in up grading status then active avaiable , unactive uavativ, else opposite
    /// </summary>
    public class NGBuildRightOff : MonoBehaviour
    {
        public GameObject[] AvaToActive;
        public GameObject[] DisAvaToActive;

        void Start()
        {
            BuildingBase basic = CityBuildingCtrl.RandomSelectOneBuilding("b1016");
            if (basic != null)
            {
                if (basic.isClientUpgrading)
                {
                    for (int i = 0; i < DisAvaToActive.Length; i++)
                    {
                        DisAvaToActive[i].SetActive(false);
                    }

                    for (int i = 0; i < AvaToActive.Length; i++)
                    {
                        AvaToActive[i].SetActive(true);
                    }
                }
            }
        }

        void Update()
        {
            // While nothing is selected, a "b1016" building is selected again each frame, so a
            // later frame has one to check.
            BuildingBase basic = CityBuildingCtrl.Instance.SelectedBuilding;
            if (basic != null)
            {
                if (!basic.isClientUpgrading)
                {
                    for (int i = 0; i < DisAvaToActive.Length; i++)
                    {
                        DisAvaToActive[i].SetActive(true);
                    }

                    for (int i = 0; i < AvaToActive.Length; i++)
                    {
                        AvaToActive[i].SetActive(false);
                    }
                    // Deactivating stops further Update calls, so the flip happens once.
                    this.gameObject.SetActive(false);
                }
            }
            else
            {
                CityBuildingCtrl.RandomSelectOneBuilding("b1016");
            }
        }
    }
}
