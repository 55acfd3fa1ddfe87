/// <summary>
/// Points TableBase at the fight_building table, keyed by upper-case ID, and names the combat,
/// audio, effect and position columns that callers read through the inherited GetCell.
/// </summary>
public class TableFightBuilding : TableBase {
    public const string TABLE_NAME = "fight_building";

    /// <summary>
    /// GetRow and GetCell compare this column against the id as a quoted string, so
    /// GetCell&lt;int&gt;(3, COL_HP) queries where ID='3'.
    /// </summary>
    public const string COL_ID = "ID";
    public const string COL_NAME = "Name";
    public const string COL_HP = "HP";
    public const string COL_RANGE = "range";
    public const string COL_TARGET_TYPE = "Target_Type";
    public const string COL_AOE_ATTENUATION = "aoe_attenuation";
    public const string COL_DAMAGE_TARGET_RANGE = "DamageTargetRange";
    public const string COL_ATTACK_SPEED = "AttackSpeed";
    /// <summary>
    /// Damage is kept in separate ground and air columns, and each is read on its own through
    /// GetCell.
    /// </summary>
    public const string COL_GROUND_DAMAGE = "ground_damage";
    public const string COL_AIR_DAMAGE = "air_damage";
    public const string COL_CANNON_SPEED = "CannonSpeed";
    public const string COL_BUILDING_TYPE = "BuildingType";
    public const string COL_SHOT_EFFECT = "ShotEffect";
    public const string COL_SHOT_AUDIO = "ShotAudio";
    public const string COL_HIT_AUDIO = "HitAudio";
    public const string COL_DAMAGE_AUDIO = "DamageAudio";
    public const string COL_ROTATE_PART_NAME = "RotatePartName";
    public const string COL_BULLET = "Bullet";
    /// <summary>
    /// hpPos, shotPos and hitpos differ in case, so each string must match its column exactly as
    /// written.
    /// </summary>
    public const string COL_HP_POS = "hpPos";
    public const string COL_SHOT_POS = "shotPos";
    public const string COL_SHAKE_OBJECT = "ShakeObject";
    public const string COL_EFFECT_TARGET = "EffectTarget";
    public const string COL_BULLET_MOVE_WAY = "BulletMoveWay";
    public const string COL_HIT_POS = "hitpos";
    public const string COL_WAIT_ATTACK_ANI_TIME = "waitAttackAniTime";
    public const string COL_DESTROY_EFFECT = "DestroyEffect";

    public TableFightBuilding() {
    }
    public override string GetTableName() {
        return TABLE_NAME;
    }
    public override string GetIDColumnName() {
        return COL_ID;
    }
}
