// Stand-in for the zlib stream ComponentAce.Compression.Libs.zlib.ZOutputStream: built with a level
// it deflates what is written into the inner stream, built without one it inflates it; finish()
// ends the data. The work is handed to System.IO.Compression.ZLibStream.
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    public class ZOutputStream : Stream
    {
        private readonly Stream output;
        private readonly ZLibStream deflater;
        private readonly MemoryStream pending;
        private bool finished;

        public ZOutputStream(Stream output, int level)
        {
            this.output = output;
            // Levels 1 to 5 all map to Fastest and 6 to 8 to Optimal, where the library keeps each
            // level distinct.
            CompressionLevel compression = level == 0 ? CompressionLevel.NoCompression
                : level > 0 && level < 6 ? CompressionLevel.Fastest
                : level == 9 ? CompressionLevel.SmallestSize : CompressionLevel.Optimal;
            deflater = new ZLibStream(output, compression, true);
        }

        public ZOutputStream(Stream output)
        {
            this.output = output;
            pending = new MemoryStream();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (deflater != null)
                deflater.Write(buffer, offset, count);
            else
                pending.Write(buffer, offset, count);
        }

        public void finish()
        {
            if (finished)
                return;
            finished = true;
            if (deflater != null)
            {
                deflater.Dispose();
                return;
            }
            pending.Position = 0;
            using (ZLibStream inflater = new ZLibStream(pending, CompressionMode.Decompress, true))
                inflater.CopyTo(output);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                finish();
            base.Dispose(disposing);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { return output.Length; } }
        public override long Position { get { return output.Position; } set { throw new System.NotSupportedException(); } }
        public override void Flush() { output.Flush(); }
        public override int Read(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new System.NotSupportedException(); }
        public override void SetLength(long value) { throw new System.NotSupportedException(); }
    }
}
