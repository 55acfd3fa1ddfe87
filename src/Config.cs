/*
 * Holds build-wide settings in static fields: a version number and string, channel, sub-channel
 * and game identifiers, and the service endpoints the client contacts.
 */
using UnityEngine;

public static class Config
{
    public static int versionCode = 20;
    public static string version = "1.2.0";

    public static ConfigDef.ChanelId      chanelId = ConfigDef.ChanelId.DuoKu;
    public static ConfigDef.SubChanelId   subChanelId = ConfigDef.SubChanelId.DuoKu;
    public static ConfigDef.GameId        gameId = ConfigDef.GameId.Starcraft3;
    public static string serverListURL      = "http://ums.example:7604/api/v1/c/get_server_list/";
    public static string umsURL             = "http://ums.example:7604/api/v1/seldenor/login/";
    public static string thirdPlatformURL   = "http://ums.example:7604/api/v1/c/auth/";

    /// <summary>
    /// Takes one integer through its {0:d} slot, so formatting 20 puts "20" into the page name.
    /// </summary>
    public static string versionURLFormat   = "http://download.example:10001/version/version_{0:d}.html";

    //设备统计
    public static string deviceStatsURL=	"http://download.example:10002/index.html";
}
