// Game server stand-in: the notice board (Notice.InitNoticeData): the notices that the server's
// operators post, sent as a list of {"title", "content"} for call 1047, which the client makes at
// the login (Login.GetNoticeAndActivityData).
using System.Collections.Generic;

internal sealed partial class GameSession
{
    /// <summary>The notices posted on this server, newest first: title and text.</summary>
    static readonly string[][] PostedNotices =
    {
        new[] { "欢迎来到星际3", "指挥官，欢迎来到星际3！建设你的基地，训练你的军队，与盟友一起征服星域。" },
        new[] { "服务器公告", "本服为测试服务器，服务器重启后数据将清空。" },
    };

    [Call(1047)]
    void PushNotices(List<object> args, int now)
    {
        List<object> notices = new List<object>();
        foreach (string[] n in PostedNotices)
            notices.Add(new Dictionary<string, object> { { "title", n[0] }, { "content", n[1] } });
        Push(1011, notices);
    }
}
