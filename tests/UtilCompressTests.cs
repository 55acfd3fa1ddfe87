/*
 * Round-trips data through UtilCompress's zlib byte helpers and its zip file helpers, checking
 * that the output equals the input.
 */
using System.IO;
using System.Text;

public class UtilCompressTests
{
    [Fact]
    public void ZlibRoundTripRestoresTheBytes()
    {
        byte[] input = Encoding.UTF8.GetBytes(new string('a', 500) + "[1,\"x\",{\"k\":2}]");
        byte[] packed = UtilCompress.zlibCompress(input);
        Assert.True(packed.Length < input.Length);
        // 0x78 is the first zlib header byte for deflate with a 32 KB window; the 500 repeated
        // bytes make the packed form shorter than the input.
        Assert.Equal(0x78, packed[0]);
        Assert.Equal(input, UtilCompress.zlibDecompress(packed));
    }

    [Fact]
    public void ZipFileRoundTripRestoresTheFile()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string src = Path.Combine(dir, "data.txt"), zip = Path.Combine(dir, "data.zip"), back = Path.Combine(dir, "back.txt");
        // 70000 repeated characters make a large, compressible file; the temporary folder is
        // deleted at the end.
        File.WriteAllText(src, new string('z', 70000));
        UtilCompress.ZipCompressFile(src, zip);
        UtilCompress.ZipDecompressFile(zip, back);
        Assert.Equal(File.ReadAllText(src), File.ReadAllText(back));
        Directory.Delete(dir, true);
    }
}
