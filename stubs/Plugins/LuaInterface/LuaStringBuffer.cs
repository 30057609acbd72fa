// Stand-in for LuaInterface's LuaStringBuffer: no Lua runs here, and nothing reads a buffer.
public class LuaStringBuffer
{
}
