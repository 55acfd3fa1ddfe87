namespace WeaponDataStructure
{
    #region Enums

    /// <summary>
    /// Implicit values run from White 1 to Orange 5. None is 0, the default.
    /// </summary>
    public enum Quality
    {
        None = 0,
        White,      //灰色
        Green,       //绿色
        Blue,        //蓝色
        Purple,      //紫色
        Orange       //橙色
    }


    public enum UseType
    {
        None = 0,
        Soldier,                      // 兵
        Mecha,                        // 机甲
        AirPlane,                     // 飞机
        Building                      // 建筑
    }

    public enum FuncType
    {
        None = 0,
        AttackRance,      //攻击范围
        Attack,      //攻击力
        Defense,      //防御
        Life,        //生命
        AttackSpeed, //攻速
        MoveSpeed,     //移速
        /// <summary>
        /// Implicit value 7; it is appended after MoveSpeed.
        /// </summary>
        AOEAttack 
    }
    #endregion
}
