using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

/// <summary>
/// Applies a client update patch in the bsdiff 4.0 format: the new package is rebuilt from the
/// installed one. A patch is a 32-byte header ("BSDIFF40", then the compressed lengths of the
/// control and diff blocks and the new file's length, each a 64-bit sign-magnitude little-endian
/// number) followed by three bzip2 blocks: control, diff and extra. The control block is a run of
/// triples (x, y, z): add x diff bytes to x old bytes, copy y extra bytes, then move the old
/// position by z. The patch is opened once per block, since each block is read on its own.
/// </summary>
public class SELDENORDiffPatch
{
    private const long FILE_SIGNATURE = 0x3034464649445342L; // "BSDIFF40"
    private const int HEADER_SIZE = 32;

    public static void Apply(Stream input, Func<Stream> openPatchStream, Stream output)
    {
        if (input == null)
            throw new ArgumentNullException("input");
        if (openPatchStream == null)
            throw new ArgumentNullException("openPatchStream");
        if (output == null)
            throw new ArgumentNullException("output");

        long controlLength, diffLength, newSize;
        using (Stream patchStream = openPatchStream())
        {
            byte[] header = ReadExactly(patchStream, HEADER_SIZE);
            long signature = ReadInt64(header, 0);
            controlLength = ReadInt64(header, 8);
            diffLength = ReadInt64(header, 16);
            newSize = ReadInt64(header, 24);
            if (signature != FILE_SIGNATURE || controlLength < 0 || diffLength < 0 || newSize < 0)
                throw new InvalidDataException("Corrupt patch.");
        }

        byte[] oldData = ReadAll(input);
        byte[] newData = new byte[newSize];

        using (Stream controlStream = OpenBlock(openPatchStream, HEADER_SIZE))
        using (Stream diffStream = OpenBlock(openPatchStream, HEADER_SIZE + controlLength))
        using (Stream extraStream = OpenBlock(openPatchStream, HEADER_SIZE + controlLength + diffLength))
        {
            long oldPosition = 0;
            long newPosition = 0;
            byte[] control = new byte[8];
            while (newPosition < newSize)
            {
                FillExactly(controlStream, control);
                long addLength = ReadInt64(control, 0);
                FillExactly(controlStream, control);
                long copyLength = ReadInt64(control, 0);
                FillExactly(controlStream, control);
                long seek = ReadInt64(control, 0);

                if (addLength < 0 || copyLength < 0 || newPosition + addLength + copyLength > newSize)
                    throw new InvalidDataException("Corrupt patch.");

                byte[] diff = ReadExactly(diffStream, (int)addLength);
                for (long i = 0; i < addLength; i++)
                {
                    long oldIndex = oldPosition + i;
                    byte oldByte = oldIndex >= 0 && oldIndex < oldData.Length ? oldData[oldIndex] : (byte)0;
                    newData[newPosition + i] = (byte)(oldByte + diff[i]);
                }
                newPosition += addLength;
                oldPosition += addLength;

                byte[] extra = ReadExactly(extraStream, (int)copyLength);
                Array.Copy(extra, 0, newData, newPosition, copyLength);
                newPosition += copyLength;
                oldPosition += seek;
            }
        }

        output.Write(newData, 0, newData.Length);
        output.Flush();
    }

    private static Stream OpenBlock(Func<Stream> openPatchStream, long offset)
    {
        Stream patchStream = openPatchStream();
        patchStream.Seek(offset, SeekOrigin.Begin);
        return new BZip2InputStream(patchStream);
    }

    /// <summary>
    /// bsdiff's offtin: 63 bits of magnitude, the top bit of the last byte is the sign.
    /// </summary>
    private static long ReadInt64(byte[] buffer, int offset)
    {
        long value = buffer[offset + 7] & 0x7F;
        for (int i = 6; i >= 0; i--)
        {
            value = (value << 8) | buffer[offset + i];
        }
        return (buffer[offset + 7] & 0x80) != 0 ? -value : value;
    }

    private static byte[] ReadExactly(Stream stream, int count)
    {
        byte[] buffer = new byte[count];
        FillExactly(stream, buffer);
        return buffer;
    }

    private static void FillExactly(Stream stream, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n <= 0)
                throw new EndOfStreamException("Corrupt patch.");
            read += n;
        }
    }

    private static byte[] ReadAll(Stream stream)
    {
        using (MemoryStream memory = new MemoryStream())
        {
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }
}
