/*
 * Shared types for the Lua bridge: delegates for C# functions called from Lua, chunk and file
 * reading and extracting values at a stack position, thread status codes, and small records for
 * method arguments and reader state.
 */
using System;
using System.Runtime.InteropServices;

namespace LuaInterface
{
    internal delegate object ExtractValue(IntPtr luaState, int stackPos);

    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }

    /// <summary>
    /// Cdecl is set so that the delegate can be marshalled as a native function pointer with that
    /// calling convention.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);

    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }

    public delegate int LuaFunctionCallback(IntPtr luaState);

    /// <summary>
    /// No member is 0, so a successful status has no name in this enum.
    /// </summary>
    public enum LuaThreadStatus
    {
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5,
    }

    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }

    public delegate byte[] ReadLuaFile(string name);

    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }
}
