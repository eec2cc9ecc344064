// Part of the stand-in device program: the device's end of a pty pair, opened once for reading and
// once for writing. Mono's FileStream keeps a buffer of at least 8 bytes, and one stream used both
// ways can send back bytes it has just read ahead of a short write.
using System;
using System.IO;

namespace Stubs.Devices
{
    public class PtyStream : Stream
    {
        private readonly FileStream reader;
        private readonly FileStream writer;

        public PtyStream(string path)
        {
            reader = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 4096);
            writer = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 4096);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return reader.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            writer.Write(buffer, offset, count);
            writer.Flush();
        }

        public override void Flush()
        {
            writer.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                reader.Dispose();
                writer.Dispose();
            }
            base.Dispose(disposing);
        }

        public override bool CanRead { get { return true; } }
        public override bool CanWrite { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
