/*
 * Compresses and decompresses byte arrays in memory with the ComponentAce zlib port. It also zips
 * and unzips single files with SharpZipLib. Both file methods copy data through a 64 KB buffer, so
 * large files are never loaded whole.
 */
using System.IO;
using ComponentAce.Compression.Libs.zlib;
using ICSharpCode.SharpZipLib.Zip;

public static class UtilCompress
{
	// ------- other compress --------

	public static byte[] zlibCompress(byte[] inputBytes, int level = -1)
	{
		using (var inputStream = new MemoryStream())
		{
			using (var compressStream = new ZOutputStream(inputStream, level))
			{
				compressStream.Write(inputBytes, 0, inputBytes.Length);
				// finish() writes the remaining compressed data into the memory stream; without it
				// the returned array would be incomplete.
				compressStream.finish();

				return inputStream.ToArray();
			}
		}
	}

	public static byte[] zlibDecompress(byte[] inputBytes)
	{
		using (var inputStream = new MemoryStream())
		{
			// A ZOutputStream built without a level inflates what is written to it, so the
			// decompressed bytes land in inputStream.
			using (var decompressStream = new ZOutputStream(inputStream))
			{
				decompressStream.Write(inputBytes, 0, inputBytes.Length);
				decompressStream.finish();
				return inputStream.ToArray();
			}
		}
	}

	// ------- sharpzip (for large file) --------
	
	public static void ZipCompressFile(string srcFile, string dstFile)
	{
		int FILE_BUFFER_SIZE = 65536;

		using (var srcStream = new FileStream(srcFile, FileMode.Open, FileAccess.Read))
		{
			using (var dstFileStream = new FileStream(dstFile, FileMode.Create, FileAccess.Write))
			{
				using (var dstStream = new ZipOutputStream(dstFileStream))
				{
					byte[] fileBuf = new byte[FILE_BUFFER_SIZE];
					
					// The archive holds one entry, named after the source file without its
					// directory.
					var entry = new ZipEntry(Path.GetFileName(srcFile));
					dstStream.PutNextEntry(entry);
					
					int byteNums = 0;
					do
					{
						byteNums = srcStream.Read(fileBuf, 0, fileBuf.Length);
						dstStream.Write(fileBuf, 0, byteNums);
					}
					while(byteNums > 0);

					dstStream.Flush();
				}
			}
		}
	}

	public static void ZipDecompressFile(string srcFile, string dstFile)
	{
		UtilLog.LogDebug("DECOMPRESS:" + srcFile + ","
			+ dstFile + "," + File.Exists(srcFile) + "," + File.Exists(dstFile));

		int FILE_BUFFER_SIZE = 65536;
		
		using (var srcStream = new FileStream(srcFile, FileMode.Open, FileAccess.Read))
		{
			using (var dstStream = new ZipInputStream(srcStream))
			{
				// Only the first entry is read, and its bytes go to dstFile whatever name the
				// entry has.
				var entry = dstStream.GetNextEntry();

				using (var unpackStream = new FileStream(dstFile, FileMode.Create, FileAccess.Write))
				{
					byte[] fileBuf = new byte[FILE_BUFFER_SIZE];

					int byteNums = 0;
					do
					{
						byteNums = dstStream.Read(fileBuf, 0, fileBuf.Length);
						unpackStream.Write(fileBuf, 0, byteNums);
					}
					while(byteNums > 0);

					unpackStream.Flush();
				}
			}
		}
	}
}
