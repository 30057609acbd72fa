// Stand-in for LuaInterface's LuaTable: no Lua runs here, so a table holds nothing.
namespace LuaInterface
{
	public class LuaTable
	{
	}
}
