/*
 * Shared constants for the weapon feature, plus the two data types that carry weapon state. Weapon
 * is a value record that counts as empty when it has no server ID. ModifyResult reports one
 * operation's outcome as a RESULT_* code, together with the weapons and picture counts that
 * operation touched.
 */
using System.Collections.Generic;

public class WeaponConst {
    public const int SCORE_MAX = 88888;
    public const int MAX_WEAPON_LEVEL = 10;
    public const string KEY_SCORE = "credits"; //当前积分
    public const string KEY_USED = "used"; //已使用的配件
    public const string KEY_UNUSED = "unused"; //未使用的配件
    public const string KEY_PICTURE = "picture";

    public const string KEY_ID = "id"; //配件ID
    public const string KEY_LEVEL = "level"; //配件等级
    public const string KEY_EXP = "exp"; //配件经验
    public const string KEY_POS = "pos"; //配件位置

    public const string KEY_ADD_USED = "add_used_weapon";
    public const string KEY_ADD_UNUSED = "add_unused_weapon";
    public const string KEY_SUB_USED = "sub_used_weapon";
    public const string KEY_SUB_UNUSED = "sub_unused_weapon";

    public const string KEY_TIPS = "tips";
    public const string KEY_LIB_SIZE = "max_unused_weapon";

    /// <summary>
    /// Values carried in ModifyResult.code; WeaponResearch reacts only to 5, 6 and 7, the three
    /// research results.
    /// </summary>
    public const int RESULT_PUTON = 1;
    public const int RESULT_TAKEOFF = 2;
    public const int RESULT_MERGE = 3;
    public const int RESULT_EXCHANGE = 4;
    public const int RESULT_PICTURE_RESEARCH = 5;
    public const int RESULT_GOLD_RESEARCH = 6;
    public const int RESULT_PICTURE_RESEARCH_ALL = 7;

    public const string NULL_WEAPON_NAME = "_NULL_WEAPON";
}

namespace WeaponDataStructure {
    public struct Weapon {
        public string serverID;
        public string id;
        public int level;
        public int exp;
        public int pos;

        /// <summary>
        /// A weapon counts as absent when serverID is null or empty, so default(Weapon), whose
        /// serverID is null, is also absent.
        /// </summary>
        public static bool IsNull(Weapon weapon) {
            return string.IsNullOrEmpty(weapon.serverID);
        }
        public static Weapon Null {
            get {
                Weapon weapon = new Weapon();
                weapon.serverID = null;
                return weapon;
            }
        }
    }

    public class ModifyResult {
        public int code;
        /// <summary>
        /// Defaults are the absent weapon and empty collections, so readers can check IsNull or
        /// Count without a null check.
        /// </summary>
        public Weapon putOnWeapon = Weapon.Null;
        public Weapon takeOffWeapon = Weapon.Null;
        public List<Weapon> gotWeapons = new List<Weapon>();
        public Dictionary<Quality, int> pictureTable = new Dictionary<Quality, int>();
    }
}
