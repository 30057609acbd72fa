// Stand-in for the game server: the byte layout that the client's NetWriteBuf and NetReadBuf use.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// Values in the machine's byte order as BitConverter gives them; a string is a UInt16 count
    /// of UTF-8 bytes, the bytes, then one spare byte.
    /// </summary>
    public class Writer
    {
        private readonly List<byte> mData = new List<byte>();

        public Writer U8(int v) { mData.Add((byte)v); return this; }
        public Writer U16(int v) { mData.AddRange(BitConverter.GetBytes((ushort)v)); return this; }
        public Writer I32(int v) { mData.AddRange(BitConverter.GetBytes(v)); return this; }
        public Writer U32(uint v) { mData.AddRange(BitConverter.GetBytes(v)); return this; }
        public Writer U64(ulong v) { mData.AddRange(BitConverter.GetBytes(v)); return this; }
        public Writer F32(float v) { mData.AddRange(BitConverter.GetBytes(v)); return this; }

        public Writer Str(string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s ?? string.Empty);
            U16(b.Length);
            mData.AddRange(b);
            mData.Add(0);
            return this;
        }

        public byte[] ToArray() { return mData.ToArray(); }

        /// <summary>
        /// A packet: UInt16 total length (header included), group byte, message byte, body.
        /// </summary>
        public static byte[] Packet(int group, int type, Writer body)
        {
            byte[] b = body != null ? body.ToArray() : new byte[0];
            byte[] p = new byte[4 + b.Length];
            BitConverter.GetBytes((ushort)p.Length).CopyTo(p, 0);
            p[2] = (byte)group;
            p[3] = (byte)type;
            b.CopyTo(p, 4);
            return p;
        }
    }

    public class Reader
    {
        private readonly byte[] mData;
        private int mPos;

        public Reader(byte[] data) { mData = data; }

        private void Need(int n)
        {
            if (mPos + n > mData.Length) throw new FormatException("message too short");
        }

        public int U8() { Need(1); return mData[mPos++]; }
        public int I8() { return (sbyte)U8(); }
        public int U16() { Need(2); int v = BitConverter.ToUInt16(mData, mPos); mPos += 2; return v; }
        public int I32() { Need(4); int v = BitConverter.ToInt32(mData, mPos); mPos += 4; return v; }

        public string Str()
        {
            int len = U16();
            Need(len);
            string s = Encoding.UTF8.GetString(mData, mPos, len);
            mPos += len + 1;
            return s;
        }
    }
}
