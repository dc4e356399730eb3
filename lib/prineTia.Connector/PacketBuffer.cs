/*
 * Serializes wire messages into a growable byte array and reads them back. Writes always append at
 * Length and grow the array as needed. Reads copy bytes out starting at Position and advance it,
 * throwing EndOfStreamException when too few bytes remain. Strings and byte arrays carry an Int32
 * length prefix with -1 for null. For example, WriteString("ab") appends the Int32 2 and then two
 * bytes, 6 bytes in all.
 */
using System;
using System.IO;
using System.Text;

namespace prineTia.Framework
{
    /// <summary>Text encoding of the strings inside wire messages.</summary>
    public static class PacketEncoding
    {
        /// <summary>
        /// UTF-8 without a byte order mark; every string written or read goes through this one
        /// encoding.
        /// </summary>
        public static readonly Encoding StringEncoding = new UTF8Encoding(false);
    }

    /// <summary>
    /// A growable byte buffer that serializers write to (at its end) and read from (at
    /// Position). Numbers are little-endian; strings and byte arrays carry an Int32 length, -1 for
    /// null.
    /// </summary>
    public class PacketBuffer
    {
        private byte[] m_data;

        public int Length { get; private set; }

        /// <summary>Where the next Read starts.</summary>
        public int Position { get; set; }

        public PacketBuffer()
        {
            // Starts with 256 bytes of capacity and a Length of 0.
            m_data = new byte[256];
        }

        /// <summary>Holds all of data_; reading starts at position_.</summary>
        public PacketBuffer(byte[] data_, int position_, bool copy_)
            : this(data_, 0, data_.Length, copy_)
        {
            // Runs after the chained constructor, so reading can start partway into data_.
            Position = position_;
        }

        /// <summary>Holds length_ bytes of data_ from offset_; reading starts at their first byte.</summary>
        public PacketBuffer(byte[] data_, int offset_, int length_, bool copy_)
        {
            // A non-zero offset always forces a copy, so index 0 of m_data is the first held byte.
            // Without a copy, the buffer shares the caller's array, and later changes to it show
            // here.
            if (copy_ || offset_ != 0)
            {
                m_data = new byte[length_];
                Buffer.BlockCopy(data_, offset_, m_data, 0, length_);
            }
            else
                m_data = data_;
            Length = length_;
        }

        public byte[] GetRangeCopy(int offset_, int count_)
        {
            byte[] copy = new byte[count_];
            Buffer.BlockCopy(m_data, offset_, copy, 0, count_);
            return copy;
        }

        public void Append(byte[] bytes_, int offset_, int count_)
        {
            // Grows to at least double the capacity, or more if one append needs it. For example,
            // at capacity 256 with Length 250, appending 10 bytes gives 512; appending 600 bytes
            // to an empty 256-byte buffer gives 600.
            if (Length + count_ > m_data.Length)
                Array.Resize(ref m_data, Math.Max(m_data.Length * 2, Length + count_));
            Buffer.BlockCopy(bytes_, offset_, m_data, Length, count_);
            Length += count_;
        }

        public void WriteByte(byte value_) { Append(new[] { value_ }, 0, 1); }
        public void WriteInt32(int value_) { Append(BitConverter.GetBytes(value_), 0, 4); }
        public void WriteInt64(long value_) { Append(BitConverter.GetBytes(value_), 0, 8); }
        public void WriteGuid(Guid value_) { Append(value_.ToByteArray(), 0, 16); }

        public void WriteBytes(byte[] value_)
        {
            // Null writes only the prefix -1, and an empty array writes only 0, so the two can be
            // told apart on read.
            WriteInt32(value_ == null ? -1 : value_.Length);
            if (value_ != null) Append(value_, 0, value_.Length);
        }

        public void WriteString(string value_)
        {
            WriteBytes(value_ == null ? null : PacketEncoding.StringEncoding.GetBytes(value_));
        }

        public byte ReadByte() { return Take(1)[0]; }
        public int ReadInt32() { return BitConverter.ToInt32(Take(4), 0); }
        public long ReadInt64() { return BitConverter.ToInt64(Take(8), 0); }
        public Guid ReadGuid() { return new Guid(Take(16)); }

        public byte[] ReadBytes()
        {
            int count = ReadInt32();
            // A negative prefix reads as null, and no bytes follow it.
            return count < 0 ? null : Take(count);
        }

        public string ReadString()
        {
            byte[] bytes = ReadBytes();
            return bytes == null ? null : PacketEncoding.StringEncoding.GetString(bytes);
        }

        private byte[] Take(int count_)
        {
            // Checked before Position moves, so a failed read leaves Position where it was.
            if (Position + count_ > Length)
                throw new EndOfStreamException("Packet ends before its data");
            byte[] bytes = GetRangeCopy(Position, count_);
            Position += count_;
            return bytes;
        }
    }
}
