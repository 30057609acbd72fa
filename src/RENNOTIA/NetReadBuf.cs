/*
 * Reads fixed-size numbers, length-prefixed UTF-8 strings and raw byte runs from a byte array,
 * moving one shared cursor forward by each value's size so that consecutive calls decode
 * consecutive fields. Every read first passes checkRead, which throws instead of returning an
 * error code, so the methods here only ever return PS_NO_ERROR. Multi-byte values go through
 * BitConverter and so use the platform's byte order, the same convention NetWriteBuf writes with.
 */
using System;

using System.Text;

namespace RENNOTIA
{
    public class NetReadBuf
    {
        /// <summary>
        /// Index of the next byte to read; each read advances it by the size it consumed.
        /// </summary>
        public int pos;
        /// <summary>
        /// Exclusive end of the readable window, set to index plus len: index 4 with len 10 gives
        /// 14.
        /// </summary>
        public int maxpos;
        public byte[] beginPtr;
        public NetReadBuf(byte[] data, int index, int len)
        {
            beginPtr = data;
            this.pos = index;
            this.maxpos = len + this.pos;
        }

        private void checkRead(int size)
        {
            // Rejects a read that would pass maxpos or the array's end. Written as pos > maxpos -
            // size so the check never adds size to pos. Example: pos 10, maxpos 12, size 4 throws
            // because 10 > 8.
            if (beginPtr == null || size < 0 || pos < 0 || maxpos > beginPtr.Length || pos > maxpos - size)
            {
                throw new IndexOutOfRangeException();
            }
        }

        public BufErrorType readUInt8(out byte dest)
        {

            sbyte _ret;
            BufErrorType _br = readInt8(out _ret);
            // Reinterprets the bits rather than converting the value: byte 0xFF, read as sbyte -1,
            // comes back as 255.
            dest = unchecked((byte)_ret);
            return _br;
        }

        public BufErrorType readInt8(out sbyte dest)
        {
            checkRead(1);
            dest = unchecked((sbyte)beginPtr[pos]);
            pos++;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType readUInt16(out UInt16 dest)
        {
            Int16 _ret;
            BufErrorType _br = readInt16(out _ret);
            dest = unchecked((UInt16)_ret);
            return _br;
        }

        public BufErrorType readInt16(out Int16 dest)
        {
            checkRead(2);
            dest = BitConverter.ToInt16(beginPtr, pos);
            pos += 2;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType readUInt32(out uint dest)
        {
            int _ret;
            BufErrorType _br = readInt32(out _ret);
            dest = unchecked((uint)_ret);
            return _br;
        }

        public BufErrorType readInt32(out int dest)
        {
            checkRead(4);
            dest = System.BitConverter.ToInt32(beginPtr, pos);
            pos += 4;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType readUInt64(out ulong dest)
        {
            Int64 _ret;
            BufErrorType _br = readInt64(out _ret);
            dest = unchecked((ulong)_ret);
            return _br;
        }

        public BufErrorType readInt64(out Int64 dest)
        {

            checkRead(8);
            dest = System.BitConverter.ToInt64(beginPtr, pos);

            pos += 8;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType readFloat(out float dest)
        {
            checkRead(4);
            dest = (float)System.BitConverter.ToSingle(beginPtr, pos);
            pos += 4;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType readDouble(out double dest)
        {
            checkRead(8);
            dest = System.BitConverter.ToDouble(beginPtr, pos);
            pos += 8;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType readString(out string dest)
        {
            UInt16 _len;
            // A string is a 16-bit byte count followed by that many UTF-8 bytes; a count of 0
            // yields an empty string.
            readUInt16(out _len);
            checkRead(_len);
            dest = System.Text.Encoding.UTF8.GetString(beginPtr, pos, _len);
            // Moves one byte past the text, matching NetWriteBuf.writeString, which also advances
            // len + 1; "ab" therefore consumes 2 + 2 + 1 = 5 bytes.
            pos += _len + 1;
            return BufErrorType.PS_NO_ERROR;
        }
        public BufErrorType readBytes(byte[] dest)
        {
            // Fills the whole caller-supplied array, so its length sets how many bytes are read.
            checkRead(dest.Length);
            for (int i = 0; i < dest.Length; i++)
            {
                dest[i] = beginPtr[pos + i];
            }
            pos += dest.Length;
            return BufErrorType.PS_NO_ERROR;
        }
    }
}
