/*
 * Serialises values into a fixed 1024-byte array at a moving cursor, using the layouts NetReadBuf
 * decodes, and getBuf copies out the bytes written so far. The array never grows, so any write
 * that would reach past its end makes CopyTo throw. Every write here returns PS_NO_ERROR.
 */
using System;
using System.Collections.Generic;

using System.Text;

namespace RENNOTIA
{
    public class NetWriteBuf
    {
        public NetWriteBuf()
        {
            length = 1024;
            beginPtr = new byte[1024];
            pos = 0;
        }
        public byte[] getBuf()
        {
            // Copies only the first pos bytes; if nothing has been written, the result is an empty
            // array.
            byte[] _data = new byte[pos];
            for (int i = 0; i < pos; i++)
            {
                _data[i] = beginPtr[i];
            }
            return _data;
        }
        public BufErrorType writeUInt8(byte src)
        {
            BitConverter.GetBytes((Int16)src).CopyTo(beginPtr, pos);
            pos++;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType writeInt8(sbyte src)
        {
            // Reinterprets the bits, so -1 is stored as 255.
            return writeUInt8(unchecked((byte)src));
        }

        public BufErrorType writeUInt16(UInt16 src)
        {
            BitConverter.GetBytes(src).CopyTo(beginPtr, pos);
            pos += 2;
            return BufErrorType.PS_NO_ERROR;

        }

        public BufErrorType writeInt16(Int16 src)
        {
            return writeUInt16(unchecked((UInt16)src));
        }

        public BufErrorType writeUInt32(uint src)
        {
            BitConverter.GetBytes(src).CopyTo(beginPtr, pos);
            pos += 4;
            return BufErrorType.PS_NO_ERROR;

        }

        public BufErrorType writeInt32(int src)
        {
            return writeUInt32(unchecked((uint)src));
        }

        public BufErrorType writeUInt64(UInt64 src)
        {
            BitConverter.GetBytes(src).CopyTo(beginPtr, pos);
            pos += 8;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType writeInt64(int src)
        {
            // The int is sign-extended to 64 bits, so -1 writes the same eight 0xFF bytes as
            // writeInt64(-1L).
            return writeUInt64(unchecked((UInt64)src));
        }

        public BufErrorType writeInt64(Int64 src)
        {
            return writeUInt64(unchecked((UInt64)src));
        }

        public BufErrorType writeFloat(float src)
        {
            BitConverter.GetBytes(src).CopyTo(beginPtr, pos);
            pos += 4;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType writeDouble(double src)
        {
            BitConverter.GetBytes(src).CopyTo(beginPtr, pos);
            pos += 8;
            return BufErrorType.PS_NO_ERROR;
        }
        public BufErrorType writeString(string src)
        {
            byte[] _data = System.Text.Encoding.UTF8.GetBytes(src);
            // The prefix is the UTF-8 byte count, not the character count: "é" is one character
            // but gets a prefix of 2.
            UInt16 _len = unchecked((UInt16)_data.Length);
            writeUInt16(_len);
            _data.CopyTo(beginPtr, pos);
            // Skips one byte after the text, which NetReadBuf.readString skips as well.
            pos += _len + 1;
            return BufErrorType.PS_NO_ERROR;
        }

        public BufErrorType writeBytes(byte[] src)
        {
            src.CopyTo(beginPtr, pos);
            pos += src.Length;
            return BufErrorType.PS_NO_ERROR;
        }

        /// <summary>
        /// Backing array; pos is the next free index and also the byte count that getBuf returns.
        /// </summary>
        public byte[] beginPtr;
        public int pos;
        public int length;

    }
}
