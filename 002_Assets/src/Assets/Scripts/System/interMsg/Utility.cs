/*
 * Implements ByteArray, a growable byte buffer with separate read (rpos) and write (wpos) cursors.
 * Writers store values low byte first by shifting, and reallocate the array when it is full.
 * Readers convert with BitConverter, and they move rpos only when enough bytes remain in the
 * array. Constructing from an existing array sets wpos to its length, so the whole array is
 * readable at once. The static helpers run byte ranges through ComponentAce zlib streams to
 * deflate or inflate them, and wrap bytes or strings in MemoryStreams.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using ComponentAce.Compression.Libs.zlib;

namespace InterMsg
{
    /// <summary>
    /// DataByteArray
    /// </summary>
    public class ByteArray
    {
        /// <summary>
        /// Selects the conversion in the private readers; a type with no case in a reader's switch
        /// yields 0 and leaves rpos unchanged.
        /// </summary>
        private enum ValueType
        {
            UNSIGNEDSHORT,
            SHORT,
            BYTE, 
            INT, 
            INT64
        }
        //字节数组的字节数据
        public byte[] bytes;
        //字节开始指针位置
        public int rpos;
        //字节结束指针位置
        public int wpos;

        /// <summary>
        /// DataByteArray
        /// </summary>
        public ByteArray()
        {
            // Default capacity is 128 bytes, with both cursors at 0.
            bytes = new byte[128];
        }

        public ByteArray(int length)
        {
            bytes = new byte[length];
        }
        /// <summary>
        /// DataByteArray
        /// </summary>
        /// <param name="bs">bytes</param>
        public ByteArray(byte[] bs)
        {
            // Keeps a reference to the caller's array rather than a copy, so in-place writes
            // change that array until a write grows the buffer and replaces it.
            bytes = bs;
            wpos = bs.Length;
        }
        #region ReadData
        //读取short字节
        public int readShort()
        {
            // Sign-extends the two bytes, so FF FF reads as -1; compare readUnsignedShort, which
            // reads the same bytes as 65535.
            return ReadData(2, ValueType.SHORT);
        }
        //读取int字节
        public int readInt()
        {
            return ReadData(4, ValueType.INT);
        }
        //读取byte字节（比较特殊）
        public int readByte()
        {
            // Yields 0..255, never negative.
            return ReadData(1, ValueType.BYTE);
        }
        //读取Int64字节
        public Int64 readInt64()
        {
            return ReadLongData(8, ValueType.INT64);
        }
        //读取byte数组
        public void readBytes(out byte[] _bytes, int length)
        {
            //读取长度= 当前读取位置+读取长度 > 写入长度
            //read length = rpos(current read position) + length ( wanted read length) 
            //if > wpos write length,
            length = (rpos + length > wpos) ? (wpos - rpos) : length;
            byte[] bs = new byte[length];
            Array.Copy(bytes, rpos, bs, 0, length);
            rpos += length;
            _bytes = bs;
        }
        //读取unsigned short
        public uint readUnsignedShort()
        {
            return UReadData(2, ValueType.SHORT);
        }
        //读取unsigned int
        public uint readUnsignedInt()
        {
            return UReadData(4, ValueType.INT);
        }
        //读取多字节
        public string readMultiByte(int length, string charSet)
        {
            byte[] bytes = this.bytes;
            // Clamps the length to wpos like readBytes; the local bytes shadows the field.
            length = (rpos + length > wpos) ? (wpos - rpos) : length;
            string result = Encoding.GetEncoding(charSet).GetString(bytes, rpos, length);
            // Advances one byte past the decoded text, so a 4-byte string at rpos 0 leaves rpos at
            // 5.
            rpos += length + 1;
            return result;
        }

        #endregion

        #region WriteData
        //写入byte
        public void writeByte(int num)
        {
            // A full buffer grows by 64 bytes, and the old contents are copied first.
            if (wpos < bytes.Length)
            {
                bytes[wpos++] = (byte)(num);
            }
            else
            {
                byte[] nb = new byte[bytes.Length + 64];
                Array.Copy(bytes, nb, bytes.Length);
                nb[wpos++] = (byte)(num);
                bytes = nb;
            }
        }
        //写入short
        public void writeShort(int num)
        {
            // Stores low byte first: 0x1234 becomes 34 12. A 64-byte growth always fits the 2
            // bytes because wpos never exceeds the array length.
            if (wpos + 2 <= bytes.Length)
            {
                bytes[wpos++] = (byte)(num);
                bytes[wpos++] = (byte)(num >> 8);
            }
            else
            {
                byte[] nb = new byte[bytes.Length + 64];
                Array.Copy(bytes, nb, bytes.Length);
                nb[wpos++] = (byte)(num);
                nb[wpos++] = (byte)(num >> 8);
                bytes = nb;
            }
        }
        //写入int
        public void writeInt(int num)
        {
            // Same growth rule as writeShort; bytes go out low to high, so 1 is written as 01 00
            // 00 00.
            if (wpos + 4 <= bytes.Length)
            {
                bytes[wpos++] = (byte)(num);
                bytes[wpos++] = (byte)(num >> 8);
                bytes[wpos++] = (byte)(num >> 16);
                bytes[wpos++] = (byte)(num >> 24);
            }
            else
            {
                byte[] nb = new byte[bytes.Length + 64];
                Array.Copy(bytes, nb, bytes.Length);
                nb[wpos++] = (byte)(num);
                nb[wpos++] = (byte)(num >> 8);
                nb[wpos++] = (byte)(num >> 16);
                nb[wpos++] = (byte)(num >> 24);
                bytes = nb;
            }
        }
        public void writeUnsignedInt(uint num)
        {
            if (wpos + 4 <= bytes.Length)
            {
                bytes[wpos++] = (byte)(num);
                bytes[wpos++] = (byte)(num >> 8);
                bytes[wpos++] = (byte)(num >> 16);
                bytes[wpos++] = (byte)(num >> 24);
            }
            else
            {
                byte[] nb = new byte[bytes.Length + 64];
                Array.Copy(bytes, nb, bytes.Length);
                nb[wpos++] = (byte)(num);
                nb[wpos++] = (byte)(num >> 8);
                nb[wpos++] = (byte)(num >> 16);
                nb[wpos++] = (byte)(num >> 24);
                bytes = nb;
            }
        }
        /// <summary>
        /// Eight bytes, low byte first; the 64-byte growth covers them in one step.
        /// </summary>
        public void writeInt64(Int64 num)
        {
            if (wpos + 8 <= bytes.Length)
            {
                bytes[wpos++] = (byte)(num);
                bytes[wpos++] = (byte)(num >> 8);
                bytes[wpos++] = (byte)(num >> 16);
                bytes[wpos++] = (byte)(num >> 24);
                bytes[wpos++] = (byte)(num >> 32);
                bytes[wpos++] = (byte)(num >> 40);
                bytes[wpos++] = (byte)(num >> 48);
                bytes[wpos++] = (byte)(num >> 56);
            }
            else
            {
                byte[] nb = new byte[bytes.Length + 64];
                Array.Copy(bytes, nb, bytes.Length);
                nb[wpos++] = (byte)(num);
                nb[wpos++] = (byte)(num >> 8);
                nb[wpos++] = (byte)(num >> 16);
                nb[wpos++] = (byte)(num >> 24);
                nb[wpos++] = (byte)(num >> 32);
                nb[wpos++] = (byte)(num >> 40);
                nb[wpos++] = (byte)(num >> 48);
                nb[wpos++] = (byte)(num >> 56);
                bytes = nb;
            }
        }
        //写入字节数据
        public void writeBytes(byte[] data)
        {
            writeBytes(data, 0, data.Length);
        }
        //写入部分字节数据
        public void writeBytes(byte[] data, int offset, int length)
        {
            // When there is no room, the new array is exactly wpos + length long and keeps only
            // the first wpos bytes of the old one.
            if (wpos + length <= bytes.Length)
            {
                Array.Copy(data, offset, bytes, wpos, length);
            }
            else
            {
                byte[] nb = new byte[wpos + length];
                Array.Copy(bytes, nb, wpos);
                Array.Copy(data, offset, nb, wpos, length);
                bytes = nb;
            }
            wpos += length;
        }

        /// <summary>
        /// Prepends data: the existing contents shift up by length and the new bytes go at index 0.
        /// For example, [A,B] with [X] becomes [X,A,B] and wpos goes from 2 to 3; rpos is not
        /// touched.
        /// </summary>
        public void writeBytesHead(byte[] data, int offset, int length)
        {
            if (wpos + length <= bytes.Length)
            {
                // The copy runs from the end backwards, so the overlapping shift never overwrites
                // a byte before it has been moved.
                for (int i = wpos - 1; i >= 0; --i)
                    bytes[i + length] = bytes[i];
                Array.Copy(data, offset, bytes, 0, length);
            }
            else
            {
                byte[] nb = new byte[wpos + length];
                Array.Copy(data, offset, nb, 0, length);
                Array.Copy(bytes, 0, nb, length, wpos);
                bytes = nb;
            }
            wpos += length;
        }

        //写入多字节数据
        public void writeMultiByte(string writeMultiByte, string charSet)
        {
            // Writes the encoded bytes only, with no length prefix or terminator, so the reader
            // must know the length.
            byte[] write = Encoding.GetEncoding(charSet).GetBytes(writeMultiByte);
            writeBytes(write, 0, write.Length);
        }
        #endregion

        #region ReadByte
        //确定内存数据位置
        Int64 ReadLongData(int offset, ValueType type)
        {
            Int64 re = 0;
            byte[] bytes = this.bytes;
            // Bounds are checked against the array length; when fewer than offset bytes remain,
            // the reader returns 0 and rpos stays put.
            if (rpos + offset <= bytes.Length)
            {
                switch (type)
                {
                    case ValueType.INT64:
                        //转换成int
                        re = BitConverter.ToInt64(bytes, rpos);
                        break;
                    default:
                        break;
                }
                //每次处理过后更换读取指针的位置
                rpos += offset;
            }
            return re;
        }
        int ReadData(int offset,ValueType type)
        {
            int re = 0;
            byte[] bytes = this.bytes;
            // Same bounds rule as ReadLongData: a short read returns 0 without moving rpos.
            if (rpos + offset <= bytes.Length)
            {
                switch (type)
                {
                    case ValueType.BYTE:
                        //强制转换成int
                        re = Convert.ToByte(bytes[rpos]);
                        break;
                    case ValueType.SHORT:
                        //转换成int
                        re = BitConverter.ToInt16(bytes, rpos);
                        break;
                    case ValueType.INT:
                        //转换成int
                        re = BitConverter.ToInt32(bytes, rpos);
                        break;
                    default:
                        return re;
                }
                //每次处理过后更换读取指针的位置
                rpos += offset;
            }
            return re;
        }
        uint UReadData(int offset, ValueType type)
        {
            uint re = 0;
            byte[] bytes = this.bytes;
            // Same bounds rule; the result is zero-extended instead of sign-extended.
            if (rpos + offset <= bytes.Length)
            {
                switch (type)
                {
                    case ValueType.BYTE:
                        //强制转换成int
                        re = Convert.ToByte(bytes[rpos]);
                        break;
                    case ValueType.SHORT:
                        //转换成int
                        re = BitConverter.ToUInt16(bytes, rpos);
                        break;
                    case ValueType.INT:
                        //转换成int
                        re = BitConverter.ToUInt32(bytes, rpos);
                        break;
                    default:
                        return re;
                }
                //每次处理过后更换读取指针的位置
                rpos += offset;
            }
            return re;
        }
        #endregion

        #region CompressionHandle
        //Stream转换成二进制
        public static byte[] ZOutput(byte[] _bytes, int offset, int count, bool compress)
        {
            // When compress is false, the one-argument ZOutputStream inflates the input; when it
            // is true, level -1 deflates at zlib's default level. The input range is wrapped, not
            // copied.
            using (MemoryStream stream = new MemoryStream(_bytes, offset, count))
            {
                MemoryStream stream2 = new MemoryStream();
                ZOutputStream stream3;

                if (!compress)
                    stream3 = new ZOutputStream(stream2);
                else
                    stream3 = new ZOutputStream(stream2, -1);

                CopyStream(stream, stream3);
                // Closing the zlib stream first flushes its final block into stream2; ToArray
                // still works after a MemoryStream is closed.
                stream3.Close();

                stream2.Close();
                // Returns a new array; the caller's input array is left unchanged.
                _bytes = stream2.ToArray();
            }
            return _bytes;
        }
        //Stream转换成String
        public static string ZOutput(byte[] _bytes, int offset, int count)
        {
            string re = string.Empty;
            using (MemoryStream StreamObj = new MemoryStream(_bytes, offset, count))
            {
                MemoryStream OutStream = new MemoryStream();
                ZOutputStream InflaterZOutputStreamObj = new ZOutputStream(OutStream);
                CopyStream(StreamObj, InflaterZOutputStreamObj);
                InflaterZOutputStreamObj.Close();
                OutStream.Close();

                re = System.Text.Encoding.UTF8.GetString(OutStream.GetBuffer(), 0, (int)InflaterZOutputStreamObj.Length);
            }
            return re;
        }
        /// <summary>
		/// 复制流
		/// </summary>
		/// <param name="input">input Stream.</param>
		/// <param name="output">out Stream.</param>
		static void CopyStream(Stream input, Stream output)
		{
            // Copies in chunks of up to 4096 bytes until Read returns 0; a new buffer is allocated
            // on each pass.
            while(true)
            {
			    byte[] buffer = new byte[4096];
			    int len = input.Read(buffer, 0, buffer.Length);
			    if (len <= 0)
				    return;
	            output.Write(buffer, 0, len);
            }
		}

		///<summary>
		///将 byte[] 转成 Stream
        ///pos 开始以byte为单位
		///</summary>
		public static Stream BytesToStream(byte[] data, int pos, int length)
		{
            // Wraps the range of data without copying; the stream has a fixed size and cannot
            // grow.
            Stream stream = new MemoryStream(data, pos, length);
			return stream;
		}

		///<summary>
        ///将字符串转成 Stream
		///</summary>
		public static Stream StringToStream(string str)
		{
            // Encodes the string as UTF-8 before wrapping it.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            return new MemoryStream(bytes); 
		}
        #endregion
    };

}
