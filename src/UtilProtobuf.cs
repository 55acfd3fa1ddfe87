/*
 * Turns objects into gzip-compressed protobuf bytes and back. Serialize writes with protobuf-net
 * into a MemoryStream, copies out the written bytes and gzips them. Deserialize gunzips first and
 * then parses. Output of Serialize is therefore not raw protobuf and must go through Deserialize.
 */
using UnityEngine;
using System;
using System.IO;
using ProtoBuf;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

public class UtilProtobuf
{
    public static byte[] Serialize<T>(T obj)
    {
        byte[] rawBytes;
        
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize<T>(ms, obj);

            // GetBuffer exposes the whole internal buffer, which can be longer than the data
            // written, so only Position bytes are copied.
            rawBytes = new byte[ms.Position];
            Array.Copy(ms.GetBuffer(), rawBytes, rawBytes.Length);
        }
        
        byte[] compressedBytes = CompressInGzip(rawBytes);
        return compressedBytes;
    }
        
    public static T Deserialize<T>(byte[] bytes)
    {
        byte[] uncompressedBytes = DecompressFromGzip(bytes);
        MemoryStream ms = new MemoryStream(uncompressedBytes);

        T ret = Serializer.Deserialize<T>(ms);
        return (ret);
    }
    
    private static byte[] CompressInGzip(byte[] bytesToCompress)
    {
        byte[] bytesCompressed = null;
        MemoryStream msCompressed = new MemoryStream();
        GZipOutputStream compressionStream = new GZipOutputStream(msCompressed);
        compressionStream.Write(bytesToCompress, 0, bytesToCompress.Length);
        // Closing the gzip stream writes its trailer; ToArray still works afterward on the closed
        // MemoryStream and returns the complete archive.
        compressionStream.Close();
        bytesCompressed = msCompressed.ToArray();
        msCompressed.Close();

        return bytesCompressed;
    }

    private static byte[] DecompressFromGzip(byte[] bytesToDecompress)
    {
        // The 4096-byte array is only scratch space that StreamUtils.Copy uses for each read until
        // the gzip data ends.
        byte[] writeData = new byte[4096];
        byte[] decompressed;
        Stream s2 = new MemoryStream(bytesToDecompress);
        MemoryStream outStream = new MemoryStream();

        using (GZipInputStream compressionStream = new GZipInputStream(s2))
        {
            StreamUtils.Copy(compressionStream, outStream, writeData);
            decompressed = outStream.ToArray();
        }

        return decompressed;
    }
}
