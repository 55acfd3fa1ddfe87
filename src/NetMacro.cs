/// <summary>
/// Shared constants: chat channel ids 0 to 3, the success string for UMS returns, cookie header
/// names with their separator, and chat send result codes, where 1 is success and each negative
/// value names a failure.
/// </summary>
public static class NetMacro
{
    public const  int CHAT_CHANNEL_WORLD = 0;
    public const  int CHAT_CHANNEL_ALLIANCE = 1;
    public const  int CHAT_CHANNEL_SPEAKER = 2;
    public const  int CHAT_CHANNEL_SYSTEM = 3;


    public static string UMS_RETURN_SUCCESS = "success";
    public static string RESPONSE_COOKIE = "SET-COOKIE";
    public static string RESPONSE_COOKIE_SEP = ";";
    public static string REQUEST_COOKIE = "COOKIE";

    //聊天发送结果
    public static int CHAT_RESULT_OK = 1;
    public static int CHAT_RESULT_UNKNOWN = -1;
    public static int CHAT_RESULT_UNKNOWN_CHANNEL = -2;
    public static int CHAT_RESULT_TOO_LONG = -3;
    public static int CHAT_RESULT_TIME_LIMIT = -4;
    public static int CHAT_RESULT_RESOURCE_LACK = -5;
}
