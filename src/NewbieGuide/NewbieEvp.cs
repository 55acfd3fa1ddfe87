/*
 * Builds a defense snapshot of the current city and soldiers and starts the newbie fight with it.
 * On enable, the main scene is initialised first. StartNewbieEvp then stores the snapshot in the
 * static defensedata and hands it to FightCtrl together with NewbieFight.zergSoldierTable. The
 * snapshot is a dictionary holding a name, zero resource fields, buildingList and soldierList.
 * Numbers in it are boxed as long, and positions are two-element lists.
 */
using System.Collections.Generic;

using UnityEngine;

namespace NewbieGuide
{
    public class NewbieEvp : MonoBehaviour
    {
        /// <summary>
        /// Shared static, overwritten by every GetDefenseData call.
        /// </summary>
        public static object defensedata = null;
        void OnEnable()
        {
            // Runs before StartNewbieEvp, which reads CityBuildingCtrl.Instance and
            // SoldierUtil.soldierMap.
            Main.InitSceneMain();
            StartNewbieEvp();
        }

        public static void StartNewbieEvp()
        {
            GetDefenseData();
            FightCtrl.StartNewbieEvp(NewbieFight.zergSoldierTable, defensedata);
        }

        public static void GetDefenseData()
        {
            defensedata = GetEvpDefenseData();
        }

        public static object GetEvpDefenseData()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["name"] = "指挥官";
            result["maxCash"] = 0L;
            result["cash"] = 0L;
            result["maxMine"] = 0L;
            result["mine"] = 0L;

            // 获取建筑信息
            List<object> buildingList = new List<object>();
            foreach (string key in CityBuildingCtrl.Instance.TypedBuildings.Keys)
            {
                List<BuildingBase> buidingsBytype = CityBuildingCtrl.Instance.TypedBuildings[key];
                if (buidingsBytype.Count > 0)
                {
                    foreach (BuildingBase buildx in buidingsBytype)
                    {
                        Dictionary<string, object> build = new Dictionary<string, object>();
                        // Widened to long to match the numeric type the snapshot uses for every
                        // number.
                        build["level"] = (long)buildx.Level;
                        build["type"] = buildx.Type;
                        List<object> pos = new List<object>();
                        pos.Add((long)buildx.Coordinate.x);
                        pos.Add((long)buildx.Coordinate.y);
                        build["pos"] = pos;
                        build["id"] = buildx.Uid;
                        buildingList.Add(build);
                    }
                }
            }
            result["buildingList"] = buildingList;

            // 获取士兵信息
            List<object> soldierList = new List<object>();
            foreach (int key in SoldierUtil.soldierMap.Keys)
            {
                Soldier mso = SoldierUtil.soldierMap[key];
                Dictionary<string, object> soldier = new Dictionary<string, object>();
                soldier["level"] = (long)mso.Level;
                soldier["hp"] = (long)mso.Hp;
                soldier["type"] = mso.Type;
                soldier["state"] = (long)(int)mso.commandState;
                List<object> pos = new List<object>();
                // Soldier positions are scaled by 10 and truncated, so (3.25, 1.5) becomes [32,
                // 15]; building coordinates are stored unscaled.
                pos.Add((long)(mso.GetV2Pos().x * 10));
                pos.Add((long)(mso.GetV2Pos().y * 10));
                soldier["pos"] = pos;
                soldier["id"] = mso.ServerId;
                soldierList.Add(soldier);
            }

            result["soldierList"] = soldierList;
            return result;
        }
    }
}
