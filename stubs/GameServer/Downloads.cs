// Download part of the game server stand-in: the newest client's package that the version file
// names (download: /download/sc_<version code>.apk, the name CheckVersion gives the file it
// writes), served as FileDownloader fetches it: a request for a byte range ("Range: bytes=0-1")
// answered 206 with "Content-Range: bytes <from>-<to>/<total>" and those bytes, a request without
// one with the whole file. No client build is served: the package is filler (each byte its
// offset modulo 251, so that a piece written in the wrong place shows), of a size that takes
// FileDownloader two of its 8 MiB ranges.
using System;
using System.Globalization;

public static class Downloads
{
    internal const string Path = "/download/";
    /// <summary>Bytes of the package: 8 MiB and one more MiB.</summary>
    public const int PackageSize = 9 * 1024 * 1024;

    /// <summary>The package's byte at an offset.</summary>
    public static byte PackageByte(long offset)
    {
        return (byte)(offset % 251);
    }

    /// <summary>Where the version file sends a client to get the newest one.</summary>
    internal static string PackageUrl(GameServer server)
    {
        return "http://127.0.0.1:" + server.Port + Path + PackageName(server.ClientVersionCode);
    }

    static string PackageName(int versionCode)
    {
        return string.Format("sc_{0}.apk", versionCode);
    }

    /// <summary>The package's bytes, or a range of them ("bytes=from-to", to inclusive and cut at
    /// the end); 404 for another file, 416 for a range that starts past the end.</summary>
    internal static byte[] Answer(GameServer server, string path, string range, out int status, out string contentRange)
    {
        contentRange = null;
        if (path != Path + PackageName(server.ClientVersionCode))
        {
            status = 404;
            return new byte[0];
        }
        long from = 0, to = PackageSize - 1;
        if (range != null && range.StartsWith("bytes=", StringComparison.OrdinalIgnoreCase))
        {
            string[] ends = range.Substring(6).Split('-');
            from = long.Parse(ends[0], CultureInfo.InvariantCulture);
            if (ends.Length > 1 && ends[1].Length > 0)
                to = Math.Min(to, long.Parse(ends[1], CultureInfo.InvariantCulture));
            if (from > to)
            {
                status = 416;
                contentRange = "bytes */" + PackageSize;
                return new byte[0];
            }
            status = 206;
            contentRange = string.Format("bytes {0}-{1}/{2}", from, to, PackageSize);
        }
        else
            status = 200;
        byte[] bytes = new byte[to - from + 1];
        for (long i = 0; i < bytes.Length; i++)
            bytes[i] = PackageByte(from + i);
        return bytes;
    }
}
