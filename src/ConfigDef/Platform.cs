/*
 * Identifier sets for game, asset platform, internal server, channel and sub-channel, each as a
 * plain enum. Every member has an explicit value, so reordering members does not change the stored
 * numbers. ChanelId and SubChanelId list the same member names with the same values from 1000 to
 * 1037, so casting one to the other keeps the name.
 */
namespace ConfigDef
{
    public enum GameId
    {
        Starcraft3 = 1000,
    }

    public enum AssetPlatform
    {
        /// <summary>
        /// Android is the zero value, so an unassigned AssetPlatform field reads as Android.
        /// </summary>
        Android = 0,
        IPhone = 1,
        IPad = 2,
        Test = 3,
    }

    // 内部服务器ID
    public enum InternalServerId
    {
        /// <summary>
        /// These values from 10000 to 10003 overlap the ExternalServerId values from 10000 to
        /// 10002, so only the enum type tells the two apart.
        /// </summary>
        NeiFu = 10000,
        CalvoNor = 10001,
        TorveDex = 10002,
        TordeNo = 10003,
    }

    // 渠道编号
    public enum ChanelId
    {
        WanDouJia = 1000,
        KuaiYong = 1001,
        TongRen = 1002,
        XiaoMi = 1003,
        JiFeng = 1004,
        PP = 1005,
        DuoKu = 1006,
        UC = 1007,
        QiHoo = 1008,
        Muzhiwan = 1009,
        Lenovo = 1010,
        AiBei = 1011,
        JiYouWang = 1012,
        YouKu = 1013,
        MoJiChina = 1014,
        NDuo = 1015,
        JinLi = 1016,
        YingYongHui = 1017,
        AnZhi = 1018,
        NineOneIOS = 1019,
        NineOneAndroid = 1020,
        Itools = 1021,  
        KooHoo = 1022, 
        Tongbutui = 1023,  
        Haima = 1024,
        AppleOfficial = 1025, 
        HuaWei = 1026,
        Vivo = 1027,
        MeiZu = 1028,
        Mt17173 = 1029,
        HaoDong = 1030,
        DangLe = 1031,
        YouYi = 1032,
        SolsaVo = 1033,

        AiSi = 1034,//爱思
        CoolPad = 1035,

        GuoMei = 1036,//国美
        YouLeYuan = 1037,//游乐园
    }

    // 子渠道编号
    public enum SubChanelId
    {
        /// <summary>
        /// Each member matches a ChanelId member by name and value; a new channel added in only one
        /// enum would break the name-preserving cast.
        /// </summary>
        WanDouJia = 1000,
        KuaiYong = 1001,
        TongRen = 1002,
        XiaoMi = 1003,
        JiFeng = 1004,
        PP = 1005,
        DuoKu = 1006,
        UC = 1007,
        QiHoo = 1008,
        Muzhiwan = 1009,
        Lenovo = 1010,
        AiBei = 1011,
        JiYouWang = 1012,
        YouKu = 1013,
        MoJiChina = 1014,
        NDuo = 1015,
        JinLi = 1016,
        YingYongHui = 1017,
        AnZhi = 1018,
        NineOneIOS = 1019,
        NineOneAndroid = 1020,
        Itools = 1021,
        KooHoo = 1022,
        Tongbutui = 1023,
        Haima = 1024,
        AppleOfficial = 1025,
        HuaWei = 1026,
        Vivo = 1027,
        MeiZu = 1028,
        Mt17173 = 1029,//17173
        HaoDong = 1030,
        DangLe = 1031,
        YouYi = 1032,
        SolsaVo = 1033,

        AiSi = 1034,//爱思
        CoolPad = 1035,

        GuoMei = 1036,
        YouLeYuan = 1037,
    }
}
