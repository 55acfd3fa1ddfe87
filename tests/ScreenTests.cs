/*
 * Drives the client's screens in a bare scene. StretchPanel resets the player and builds the UI
 * root chain that screens open under. Each test then feeds data in the shape the server sends and
 * reads the built widgets back. The mail tests share OpenMailbox and the Mail dictionary, the
 * alliance test fills UserData and AllianceDataStore, and the rich text test sets up its own
 * cameras. The last test builds bsdiff patches by hand and feeds them to the update patcher.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.BZip2;
using UnityEngine;

public class ScreenTests
{
    /// <summary>The UI root down to the stretch panel the screens open under.</summary>
    static Transform StretchPanel()
    {
        Player.Reset();
        Transform t = new GameObject("UIRoot").transform;
        // Each name becomes a child of the previous one, so the chain is
        // UIRoot/Camera/Stretch/StretchPanel and the deepest transform is returned.
        foreach (string name in new[] { "Camera", "Stretch", "StretchPanel" })
        {
            Transform child = new GameObject(name).transform;
            child.parent = t;
            t = child;
        }
        return t;
    }

    /// <summary>The mail panel opened from the main screen, its first (empty) inbox built.</summary>
    static void OpenMailbox()
    {
        StretchPanel();
        Email.ReLoginClear();
        Email.ShowEmail(Email.EmailType.Email);
        Player.Frames(5);
    }

    /// <summary>
    /// Builds one mail as the server sends it: numbers are longs, expire_time is one day (86400 s)
    /// after create_time, status is 0, and the body, resources and attachments are nested
    /// dictionaries.
    /// </summary>
    static Dictionary<string, object> Mail(string key, long createTime, int type)
    {
        return new Dictionary<string, object>
        {
            {"mailKey", key}, {"create_time", createTime}, {"expire_time", createTime + 86400},
            {"status", 0L}, {"type", (long)type}, {"title", key},
            {"details", new Dictionary<string, object> {{"content", key}}},
            {"resource", new Dictionary<string, object>()}, {"accessory", new Dictionary<string, object>()},
        };
    }

    [Fact]
    public void InboxListsSystemMailsNewestFirstAndKeepsBattleReportsApart()
    {
        OpenMailbox();

        // Four mails arrive at once and in no order; going by the asserts, types 0 and 1 reach the
        // inbox list and type 2 is kept in EmailsBattle instead.
        Email.OnReceiveMessage(new List<object> { Mail("old", 100, 0), Mail("new", 300, 1), Mail("report", 250, 2), Mail("mid", 200, 0) });
        Player.Frames(10);

        Transform list = UIManager.GetUITransform(UIEmail.PATH_EMAILINBOX_LIST_PARENT);
        string[] shown = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i))
            .OrderBy(t => int.Parse(t.name)).Select(t => t.GetComponent<EmailItemValue>().mailKey).ToArray();
        // Newest first by create_time: new (300), mid (200), old (100); report (250) is not among
        // them.
        Assert.Equal(new[] { "new", "mid", "old" }, shown);
        Assert.Equal(new[] { "report" }, Email.GetSortMailList(Email.EmailsBattle).Select(m => (string)m["mailKey"]));
    }

    [Fact]
    public void NewMailCountFollowsReadsAndStopsAtZero()
    {
        OpenMailbox();

        // Going by the asserts below, the three counts are mail 2, Junqing 1 and total 7.
        EmailInbox.S2CNewNum(new List<object> { 2L, 1L, 7L });
        Transform badge = UIManager.GetUITransform(UIEmail.PATH_EMAIL_INBOX_BT + "/NewCount");
        Assert.Equal("2", badge.Find("Label").GetComponent<UILabel>().text);

        Email.OnReadEmail();
        Assert.Equal(1, NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Email));
        Assert.True(badge.gameObject.activeSelf);
        Email.OnReadEmail();
        // The third read would take the count to -1, but it stays at 0 and the badge hides;
        // Junqing and the total are untouched.
        Email.OnReadEmail();
        Assert.Equal(0, NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Email));
        Assert.False(badge.gameObject.activeSelf);
        Assert.Equal(1, NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Junqing));
        Assert.Equal(7, Email.totalEmailCount);
    }

    [Fact]
    public void AllianceMemberListShowsOnlineMembersByTitleThenOfflineOnes()
    {
        StretchPanel();
        new GameObject("UserData").AddComponent<UserData>();
        UserData.Instance.LeagueId = 1;
        UserData.Instance.Title = AllianceConsts.AllianceTitle.Member;
        AllianceCtrl.Clear();
        AllianceCtrl.OpenMainPanel();

        // rows: [uid, name, title, level, rank, exp, [?, offline seconds]]
        List<object> members = new List<object>
        {
            new List<object> { 1L, "member", 0L, 10L, 5L, 0L },
            new List<object> { 2L, "president", 64L, 10L, 9L, 0L },
            new List<object> { 3L, "advisor", 16L, 10L, 1L, 0L },
            new List<object> { 4L, "vice", 32L, 10L, 2L, 0L },
            new List<object> { 5L, "away", 64L, 10L, 3L, 0L, new List<object> { 0L, 3600L } },
        };
        Dictionary<string, object> alliance = new Dictionary<string, object>
        {
            {"id", 7L}, {"max_amount", 50L}, {"need_jungong", 0L}, {"title", "hi"},
            {"quarks", new Dictionary<string, object> {{"battle", 1L}, {"donate", 2L}}},
            {"next_level_quarks", 10L}, {"need_approve", false}, {"accept_join", true}, {"level", 1L},
            {"name", "A"}, {"members", members},
        };
        AllianceDataStore.UpdateAllianceInfo(new List<object> { 2023L, alliance });
        Player.Frames(2);

        Transform list = UIManager.GetUITransform(UIAlliance.PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_LIST);
        string[] names = Enumerable.Range(0, 5)
            .Select(i => list.Find("Alliance Member Item " + i + "/Name").GetComponent<UILabel>().text).ToArray();
        // Online members sort by title, highest first: president 64, vice 32, advisor 16, member
        // 0. away also has title 64 but comes last, because its row carries 3600 offline seconds.
        Assert.Equal(new[] { "president", "vice", "advisor", "member", "away" },
            names.Select(n => n.Substring(8, n.Length - 11)));
        Assert.Contains(AllianceConsts.AllianceTitleMap[AllianceConsts.AllianceTitle.President],
            list.Find("Alliance Member Item 0/Title").GetComponent<UILabel>().text);
        AllianceCtrl.Clear();
    }

    [Fact]
    public void RichTextBreaksLinesAtTheViewWidthAndWrapsAButtonThatDoesNotFit()
    {
        Player.Reset();
        new GameObject("Camera").AddComponent<Camera>();
        Transform chat = new GameObject("Chat").transform;
        GameObject cam = new GameObject("ScrollCamera");
        cam.transform.parent = chat;
        cam.AddComponent<Camera>();
        cam.AddComponent<UIDraggableCamera>();
        cam.AddComponent<UIViewport>();
        GameObject content = new GameObject("Content");
        content.transform.parent = chat;
        RichText richText = content.AddComponent<RichText>();
        richText.viewSize = new Vector2(100f, 180f);

        // 22 px per CJK character: four fit in 100 px, so ten take three lines of 28 px
        int id = richText.AddText("[ff0000]一二三四五六七八九十[-]", "12:00");
        RichTextItem item = content.transform.Find("RichTextItem" + id).GetComponent<RichTextItem>();
        // Three lines of 28 px give 84.
        Assert.Equal(84, item.GetHeight());
        Assert.Equal("[ff0000]五六七八[-]", item.transform.Find("Line2_0").GetComponent<UILabel>().text);
        // Lines sit 28 px apart from 0 downward, so Line3 starts at -2 × 28 = -56.
        Assert.Equal(new Vector3(0, -56, 0), item.transform.Find("Line3_0").localPosition);

        // 66 px of text leaves no room for the 72 px button: it opens a 32 px line of its own
        id = richText.AddText("一二三#<RichtextBtnTwo;访问|42>#", "12:01");
        item = content.transform.Find("RichTextItem" + id).GetComponent<RichTextItem>();
        Transform button = item.transform.Find("RichtextBtnTwo");
        // Three characters take 66 px and 66 + 72 > 100, so the button goes to the second row at
        // -28 instead of beside the text.
        Assert.Equal(new Vector3(0, -28, 0), button.localPosition);
        Assert.Equal("访问|42", button.GetComponent<RichTextParam>().GetClickParam());
        // One 28 px text line plus the 32 px button line gives 60.
        Assert.Equal(60, item.GetHeight());
        // GetRealContent works on the raw string alone, and its result keeps no # or button name
        // from the #<...># markup.
        Assert.Equal("一二三访问", RichTextItem.GetRealContent("一二三#<RichtextBtnTwo;访问|42>#访问"));
    }

    /// <summary>
    /// Encodes an offset as bsdiff does: the magnitude goes in 8 little-endian bytes and the sign
    /// in the top bit of the last byte, so 3 becomes 03 00 00 00 00 00 00 00 and -3 ends in 80
    /// instead.
    /// </summary>
    static byte[] Offt(long v)
    {
        byte[] b = new byte[8];
        long m = v < 0 ? -v : v;
        for (int i = 0; i < 8; i++) { b[i] = (byte)(m & 0xFF); m >>= 8; }
        if (v < 0) b[7] |= 0x80;
        return b;
    }

    static byte[] Bz(byte[] data)
    {
        MemoryStream ms = new MemoryStream();
        // With IsStreamOwner false, disposing the bzip2 stream leaves ms usable; disposing also
        // writes out the compressed data before ToArray reads it.
        using (BZip2OutputStream bz = new BZip2OutputStream(ms)) { bz.IsStreamOwner = false; bz.Write(data, 0, data.Length); }
        return ms.ToArray();
    }

    /// <summary>A bsdiff 4.0 patch: header, then the bzip2 control, diff and extra blocks.</summary>
    static byte[] Patch(long[] control, byte[] diff, byte[] extra, long newSize, string magic = "BSDIFF40")
    {
        byte[] ctrl = Bz(control.SelectMany(Offt).ToArray()), d = Bz(diff), e = Bz(extra);
        // The header is 32 bytes: the 8-byte magic, then the compressed control length, the
        // compressed diff length and the new file size, each as an 8-byte offset.
        return Encoding.ASCII.GetBytes(magic).Concat(Offt(ctrl.Length)).Concat(Offt(d.Length)).Concat(Offt(newSize))
            .Concat(ctrl).Concat(d).Concat(e).ToArray();
    }

    [Fact]
    public void UpdatePatchRebuildsTheNewPackageFromTheOldOne()
    {
        // add 4 bytes (the first one raised by 1), insert "XYZ", skip 2 old bytes, add "gh", insert "!"
        byte[] patch = Patch(new long[] { 4, 3, 2, 2, 1, 0 }, new byte[] { 1, 0, 0, 0, 0, 0 }, Encoding.ASCII.GetBytes("XYZ!"), 10);
        MemoryStream output = new MemoryStream();
        // The triple (4,3,2) adds the diff bytes 1,0,0,0 to abcd, giving bbcd, copies XYZ from
        // extra and moves the old position from 4 to 6. The triple (2,1,0) adds 0,0 to gh and
        // copies !, giving 4+3+2+1 = 10 bytes.
        SELDENORDiffPatch.Apply(new MemoryStream(Encoding.ASCII.GetBytes("abcdefgh")), () => new MemoryStream(patch), output);
        Assert.Equal("bbcdXYZgh!", Encoding.ASCII.GetString(output.ToArray()));

        // The layout is the same but the magic differs, so only the header check can reject it.
        byte[] notAPatch = Patch(new long[] { 4, 0, 0 }, new byte[4], new byte[0], 4, "BSDIFF39");
        Assert.Throws<InvalidDataException>(() =>
            SELDENORDiffPatch.Apply(new MemoryStream(new byte[4]), () => new MemoryStream(notAPatch), new MemoryStream()));
    }
}
