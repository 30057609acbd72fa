/// <summary>
/// Declares ILuaWrap with a single Register method, plus TestProtol, which holds one static,
/// process-wide LuaStringBuffer.
/// </summary>
public interface ILuaWrap
{
    void Register();
}

public static class TestProtol
{
    public static LuaStringBuffer data;
}
