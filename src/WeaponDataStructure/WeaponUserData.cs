/*
 * Keeps the client's copy of a user's weapon state: a points value, a capacity limit, stored
 * weapons keyed by server id, blueprint counts per Quality, and equipped weapons grouped by
 * UseType and then by server id. UpdateData rebuilds the three tables from a full server snapshot.
 * UpdatePicture replaces only the blueprint counts. ModifyData applies an incremental change and
 * reports what it touched in a ModifyResult. ParseOneWeapon builds every Weapon on both the full
 * and the incremental path, and the getters hand out the live dictionaries, so a caller that
 * mutates them changes this object's state.
 */
using System;
using System.Collections.Generic;

namespace WeaponDataStructure
{
    /// <summary>
    /// 用户武器系统所有数据
    /// </summary>
    public class WeaponUserData
    {
        /// <summary>
        /// Stored-weapon capacity, set only from "max_unused_weapon" in UpdateData; GetRestLibSize
        /// subtracts the stored count from it.
        /// </summary>
        private int maxLibSize;
        private int score;                                                                          // 积分
        private Dictionary<string, Weapon> libWeaponTable;                                          // 库存武器
        /// <summary>
        /// Keys come from server strings parsed as integers and cast, so an integer with no named
        /// Quality member is still stored as a key.
        /// </summary>
        private Dictionary<Quality, int> pictureTable;                                              // 图纸
        /// <summary>
        /// Inner dictionaries are created on demand when a category first appears, so a category
        /// the server never sent has no entry at all; GetArmedWeapons and FindWeaponByPos both
        /// handle that missing case.
        /// </summary>
        private Dictionary<UseType, Dictionary<string, Weapon>> armedWeaponTable;                   // 装备武器

        //=============================================================================================
        //公共方法
        //=============================================================================================

        public WeaponUserData()
        {
            // The tables must exist before any update runs, because UpdateData and ModifyData call
            // Clear on them or index into them directly.
            MakeDefault();
        }

        //=============================================================================================
        //数据更新方法
        //=============================================================================================
        /// <summary>
        /// 从服务器接受武器数据后更新本地数据
        /// </summary>
        /// <param name="allData">All data.</param>
        public void UpdateData(Dictionary<string, object> allData)
        {
            // Every top-level key is optional; an absent "max_unused_weapon" keeps the previous
            // capacity instead of resetting it to zero.
            if (allData.ContainsKey("max_unused_weapon"))
            {
                maxLibSize = Convert.ToInt32(allData["max_unused_weapon"]);
            }

            // Starts from the current points so that a snapshot without "credits" leaves the
            // points unchanged.
            int money = score;
            if (allData.ContainsKey("credits"))
            {
                money = Convert.ToInt32(allData["credits"]);
            }

            // Missing sections default to empty dictionaries, so the clear-and-refill steps below
            // still run and empty the matching local table; for example, a snapshot holding only
            // "credits" wipes all stored weapons, blueprints and equipped weapons.
            Dictionary<string, object> unusedData = new Dictionary<string, object>();
            Dictionary<string, object> pictureData = new Dictionary<string, object>();
            Dictionary<string, object> armedWeaponData = new Dictionary<string, object>();
            if (allData.ContainsKey("unused"))
            {
                // A section of a different type makes this cast throw, and by then only maxLibSize
                // has been changed.
                unusedData = (Dictionary<string, object>)(allData["unused"]);
            }
            if (allData.ContainsKey("picture"))
            {
                pictureData = (Dictionary<string, object>)(allData["picture"]);
            }
            if (allData.ContainsKey("used"))
            {
                armedWeaponData = (Dictionary<string, object>)(allData["used"]);
            }

            //更新积分
            score = money;

            //更新库存武器
            libWeaponTable.Clear();
            // Each value is that weapon's field dictionary; ParseOneWeapon indexes "id", "level"
            // and "exp" directly, so a missing field throws partway through the refill.
            foreach (KeyValuePair<string, object> idData in unusedData)
            {
                Dictionary<string, object> weaponData = (Dictionary<string, object>)idData.Value;
                libWeaponTable[idData.Key] = ParseOneWeapon(idData.Key, weaponData);
            }

            //更新图纸信息
            pictureTable.Clear();
            foreach (KeyValuePair<string, object> e in pictureData)
            {
                // Keys such as "3" are parsed with Convert.ToInt32 and cast to Quality; two keys
                // that parse to the same number, like "3" and "03", leave only the later count.
                Quality quality = (Quality)(Convert.ToInt32(e.Key));
                int cnt = Convert.ToInt32(e.Value);
                pictureTable[quality] = cnt;
            }

            //更新已装备武器
            armedWeaponTable.Clear();
            // The table was just cleared, so the else branch runs only when two string keys parse
            // to the same UseType, for example "1" and "01"; their weapons are then merged into
            // one inner dictionary.
            foreach (KeyValuePair<string, object> useTypeData in armedWeaponData)
            {
                UseType useType = (UseType)(Convert.ToInt32(useTypeData.Key));
                Dictionary<string, object> weaponIDData = (Dictionary<string, object>)(useTypeData.Value);
                Dictionary<string, Weapon> weaponDictionary;
                if (!armedWeaponTable.ContainsKey(useType))
                {
                    weaponDictionary = new Dictionary<string, Weapon>();
                    armedWeaponTable[useType] = weaponDictionary;
                }
                else
                {
                    weaponDictionary = armedWeaponTable[useType];
                }

                foreach (KeyValuePair<string, object> idData in weaponIDData)
                {
                    Dictionary<string, object> weaponData = (Dictionary<string, object>)idData.Value;
                    weaponDictionary[idData.Key] = ParseOneWeapon(idData.Key, weaponData);
                }
            }
        }
        /// <summary>
        /// 更新图纸信息
        /// </summary>
        /// <param name="pictureData"></param>
        public void UpdatePicture(Dictionary<string, object> pictureData)
        {
            // Replaces rather than merges: a quality missing from pictureData drops out of the
            // table, so HavePicture can turn false.
            pictureTable.Clear();
            foreach (KeyValuePair<string, Object> e in pictureData)
            {
                Quality quality = (Quality)(Convert.ToInt32(e.Key));
                int cnt = Convert.ToInt32(e.Value);
                pictureTable[quality] = cnt;
            }
        }
        /// <summary>
        /// 接受修改信息后更新本地数据
        /// </summary>
        /// <param name="modiData">Modi data.</param>
        public ModifyResult ModifyData(Dictionary<string, object> modiData)
        {
            // Each section defaults to empty so its loop below does nothing when the key is
            // absent; unlike UpdateData, nothing is cleared except the blueprint table, and that
            // only when "picture" is present.
            Dictionary<string, object> addUnused = new Dictionary<string, object>();
            Dictionary<string, object> addUsed = new Dictionary<string, object>();
            Dictionary<string, object> pictureData = new Dictionary<string, object>();
            List<object> subUnused = new List<object>();
            List<object> subUsed = new List<object>();
            // Its code comes from the "tips" key, which is read without a ContainsKey check, so a
            // message lacking it throws before any local state changes.
            ModifyResult result = new ModifyResult();

            //操作结果代码
            result.code = Convert.ToInt32(modiData["tips"]);

            //金币修改
            if (modiData.ContainsKey("credits"))
            {
                // The received value replaces the points outright; it is not added to them.
                score = Convert.ToInt32(modiData["credits"]);
            }

            //新增库存武器
            if (modiData.ContainsKey("add_unused_weapon"))
            {
                addUnused = (Dictionary<string, object>)(modiData["add_unused_weapon"]);
            }

            //从库存增加武器（get是这张表）
            foreach (KeyValuePair<string, object> e in addUnused)
            {
                // Each new stored weapon is added or overwritten by server id and also appended to
                // gotWeapons, the list that WeaponResearchResult displays.
                Dictionary<string, object> weaponData = (Dictionary<string, object>)(e.Value);
                Weapon weapon = ParseOneWeapon(e.Key, weaponData);
                libWeaponTable[e.Key] = weapon;
                result.gotWeapons.Add(weapon);
            }

            //新增已装备武器
            if (modiData.ContainsKey("add_used_weapon"))
            {
                addUsed = (Dictionary<string, object>)(modiData["add_used_weapon"]);
                foreach (KeyValuePair<string, object> e in addUsed)
                {
                    // Same on-demand creation of inner dictionaries as in UpdateData, but existing
                    // categories and their weapons are kept and extended.
                    UseType useType = (UseType)(Convert.ToInt32(e.Key));
                    Dictionary<string, Weapon> weaponDictionary;
                    if (!armedWeaponTable.ContainsKey(useType))
                    {
                        weaponDictionary = new Dictionary<string, Weapon>();
                        armedWeaponTable[useType] = weaponDictionary;
                    }
                    else
                    {
                        weaponDictionary = armedWeaponTable[useType];
                    }

                    Dictionary<string, object> weaponIDData = (Dictionary<string, object>)(e.Value);
                    foreach (KeyValuePair<string, object> idData in weaponIDData)
                    {
                        Dictionary<string, object> weaponData = (Dictionary<string, object>)(idData.Value);
                        Weapon weapon = ParseOneWeapon(idData.Key, weaponData);
                        weaponDictionary[idData.Key] = weapon;
                        // Only the last weapon parsed stays in putOnWeapon; if one message equips
                        // several, the earlier ones are not reported.
                        result.putOnWeapon = weapon;
                    }
                }
            }

            //库存武器消耗
            if (modiData.ContainsKey("sub_unused_weapon"))
            {
                subUnused = (List<object>)(modiData["sub_unused_weapon"]);
            }
            foreach (object e in subUnused)
            {
                string weaponID = (string)e;
                // TryGetValue writes takeOffWeapon for every id, setting it to the default Weapon
                // value when the id is unknown, so after the loop it reflects only the last id in
                // the list.
                libWeaponTable.TryGetValue(weaponID, out result.takeOffWeapon);
                libWeaponTable.Remove(weaponID);
            }

            //已装备武器的消耗
            if (modiData.ContainsKey("sub_used_weapon"))
            {
                subUsed = (List<object>)(modiData["sub_used_weapon"]);
            }
            foreach (object e in subUsed)
            {
                string weaponID = (string)e;
                // The message names no category, so the id is removed from every category; Remove
                // on an absent key just returns false.
                foreach (UseType useType in armedWeaponTable.Keys)
                {
                    Dictionary<string, Weapon> weaponDictionary = armedWeaponTable[useType];
                    weaponDictionary.Remove(weaponID);
                }
            }

            //武器图纸
            if (modiData.ContainsKey("picture"))
            {
                // The clear happens only when "picture" is sent, so counts survive a message
                // without it; when it is sent, each count is written both locally and into
                // result.pictureTable.
                pictureTable.Clear();
                pictureData = (Dictionary<string, object>)(modiData["picture"]);
            }
            foreach (KeyValuePair<string, Object> e in pictureData)
            {
                Quality quality = (Quality)(Convert.ToInt32(e.Key));
                int cnt = Convert.ToInt32(e.Value);
                pictureTable[quality] = cnt;
                result.pictureTable[quality] = cnt;
            }
            return result;
        }

        //=============================================================================================
        //get方法
        //=============================================================================================
        /// <summary>
        /// 武器积分
        /// </summary>
        /// <returns>The score.</returns>
        public int GetScore()
        {
            return score;
        }
        /// <summary>
        /// 库存武器哈希表
        /// </summary>
        public Dictionary<string, Weapon> GetLibWeaponTable()
        {
            // This is the live table: a caller's edits change this object and are discarded by the
            // next UpdateData.
            return libWeaponTable;
        }
        /// <summary>
        /// 图纸属性哈希表
        /// </summary>
        public Dictionary<Quality, int> GetPictureTable()
        {
            return pictureTable;
        }

        /// <summary>
        /// 装备位置的哈希表
        /// </summary>
        /// <returns>The armed weapon table.</returns>
        public Dictionary<UseType, Dictionary<string, Weapon>> GetArmedWeaponTable()
        {
            return armedWeaponTable;
        }
        /// <summary>
        /// 判断是否有图纸
        /// </summary>
        /// <returns><c>true</c>, if picture was haved, <c>false</c> otherwise.</returns>
        public bool HavePicture()
        {
            // Counts any entry, even one whose count is zero; HaveNonUsedPicture checks for a
            // positive count.
            return pictureTable.Count > 0;
        }
        /// <summary>
        /// 有非空图纸
        /// </summary>
        /// <returns><c>true</c>, if non used picture was haved, <c>false</c> otherwise.</returns>
        public bool HaveNonUsedPicture()
        {
            if (pictureTable.Count == 0)
            {
                return false;
            }
            foreach (int count in pictureTable.Values)
            {
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取图纸数量
        /// </summary>
        /// <returns>The picture count.</returns>
        /// <param name="quality">Quality.</param>
        public int GetPictureCount(Quality quality)
        {
            int num = 0;
            // TryGetValue sets num to 0 on a miss, so an unknown quality reports 0.
            pictureTable.TryGetValue(quality, out num);
            return num;
        }
        /// <summary>
        /// 库存武器数量
        /// </summary>
        /// <returns>The lib weapon count.</returns>
        public int GetLibWeaponCount()
        {
            return libWeaponTable.Count;
        }
        /// <summary>
        /// 指定装备类型的已装备武器
        /// </summary>
        public Dictionary<string, Weapon> GetArmedWeapons(UseType useType)
        {
            if (!armedWeaponTable.ContainsKey(useType))
            {
                // For a missing category the new empty dictionary is not stored, so adding to it
                // changes nothing here; an existing category returns its live inner table.
                return new Dictionary<string, Weapon>();
            }
            else
            {
                return armedWeaponTable[useType];
            }
        }
        /// <summary>
        /// Finds the armed weapon at the given position.
        /// </summary>
        /// <returns>The weapon at the position, or Weapon.Null.</returns>
        /// <param name="useType">Use type.</param>
        /// <param name="pos">Position.</param>
        public Weapon FindWeaponByPos(UseType useType, int pos)
        {
            // The null check covers a category with no entry; the first weapon in iteration order
            // whose pos matches is returned, and Weapon.Null when none does, so weapons parsed
            // without "pos" (pos 0) can match a lookup for 0.
            Dictionary<string, Weapon> tmp = UtilCollections.GetValueOrDefault<UseType, Dictionary<string, Weapon>>(armedWeaponTable, useType);
            if(tmp==null)
            {
                return Weapon.Null;
            }
            foreach(var kv in tmp)
            {
                Weapon weapon = kv.Value;
                if(weapon.pos==pos)
                {
                    return kv.Value;
                }
            }
            return Weapon.Null;
        }
        /// <summary>
        /// 最大库存武器数量
        /// </summary>
        /// <returns>The max lib size.</returns>
        public int GetMaxLibSize()
        {
            return maxLibSize;
        }
        /// <summary>
        /// 还可以装备的库存武器数量
        /// </summary>
        /// <returns>The rest lib size.</returns>
        public int GetRestLibSize()
        {
            // Not clamped: a capacity of 20 with 23 stored weapons gives -3.
            return GetMaxLibSize() - GetLibWeaponCount();
        }

        //=============================================================================================
        //私有方法
        //=============================================================================================
        /// <summary>
        /// 以data生成单个武器
        /// </summary>
        /// <returns>The one weapon.</returns>
        /// <param name="serverID">Server ID.</param>
        /// <param name="data">Data.</param>
        private Weapon ParseOneWeapon(string serverID, Dictionary<string, object> data)
        {
            Weapon weapon = new Weapon();
            weapon.serverID = serverID;
            // The level must be parsed before the id, because the stored id is built from the type
            // id string together with the level.
            string typeId = (string)(data["id"]);
            weapon.level = Convert.ToInt32(data["level"]);
            weapon.id = UtilString.GetIdFromTypeLevel(typeId, weapon.level);
            weapon.exp = Convert.ToInt32(data["exp"]);
            // "pos" is optional and falls back to 0.
            if (data.ContainsKey("pos"))
            {
                weapon.pos = Convert.ToInt32(data["pos"]);
            }
            else
            {
                weapon.pos = 0;
            }
            return weapon;
        }
        /// <summary>
        /// 清空
        /// </summary>
        private void MakeDefault()
        {
            // Builds fresh empty tables rather than clearing existing ones; the constructor is its
            // only caller.
            maxLibSize = 0;
            score = 0;
            libWeaponTable = new Dictionary<string, Weapon>();
            pictureTable = new Dictionary<Quality, int>();
            armedWeaponTable = new Dictionary<UseType, Dictionary<string, Weapon>>();
        }


    }
}
