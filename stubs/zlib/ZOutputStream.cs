// Stand-in for the ComponentAce zlib library (ZOutputStream); the work is handed on to System.IO.Compression.
// Written to with no level, it inflates zlib data into the stream under it; with a level, it deflates.
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    public class ZOutputStream : Stream
    {
        readonly Stream m_Out;
        readonly bool m_Compress;
        readonly MemoryStream m_Pending = new MemoryStream();
        readonly ZLibStream m_Deflater;
        long m_Written;
        bool m_Closed;

        /// <summary>Inflates what is written to it into <paramref name="output"/>.</summary>
        public ZOutputStream(Stream output)
        {
            m_Out = output;
        }

        /// <summary>Deflates what is written to it into <paramref name="output"/> (level -1: the default).</summary>
        public ZOutputStream(Stream output, int level)
        {
            m_Out = output;
            m_Compress = true;
            // zlib levels 0 to 9 become three System.IO.Compression levels: 0 gives NoCompression,
            // 1 to 5 Fastest, and -1 or 6 to 9 Optimal, so output may differ from ComponentAce's
            // for the same level.
            CompressionLevel l = level == 0 ? CompressionLevel.NoCompression : level > 0 && level < 6 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
            m_Deflater = new ZLibStream(new CountingStream(this, output), l, true);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return !m_Closed; } }
        /// <summary>The bytes written out so far.</summary>
        public override long Length { get { return m_Written; } }
        public override long Position { get { return m_Written; } set { throw new System.NotSupportedException(); } }

        /// <summary>
        /// When inflating, bytes are only buffered and reach the underlying stream at Close, unlike
        /// ComponentAce, which inflates on each write.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (m_Compress) m_Deflater.Write(buffer, offset, count);
            else m_Pending.Write(buffer, offset, count);
        }

        public override void Flush() { }

        public override void Close()
        {
            if (m_Closed) return;
            m_Closed = true;
            if (m_Compress)
            {
                m_Deflater.Dispose();
            }
            else
            {
                m_Pending.Position = 0;
                using (var inflater = new ZLibStream(m_Pending, CompressionMode.Decompress))
                {
                    byte[] buffer = new byte[4096];
                    int n;
                    while ((n = inflater.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        m_Out.Write(buffer, 0, n);
                        m_Written += n;
                    }
                }
            }
            m_Out.Flush();
            base.Close();
        }

        public override int Read(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new System.NotSupportedException(); }
        public override void SetLength(long value) { throw new System.NotSupportedException(); }

        sealed class CountingStream : Stream
        {
            readonly ZOutputStream m_Owner;
            readonly Stream m_Inner;
            public CountingStream(ZOutputStream owner, Stream inner) { m_Owner = owner; m_Inner = inner; }
            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { return m_Owner.m_Written; } }
            public override long Position { get { return m_Owner.m_Written; } set { } }
            public override void Write(byte[] buffer, int offset, int count) { m_Inner.Write(buffer, offset, count); m_Owner.m_Written += count; }
            public override void Flush() { m_Inner.Flush(); }
            public override int Read(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) { throw new System.NotSupportedException(); }
            public override void SetLength(long value) { }
        }
    }
}
