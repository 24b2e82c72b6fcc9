using Core.Manager;
using LuaInterface;

// Base of tests that reach the game's classes from a bare Lua state with the wraps bound, as the game's scripts do.
public class LuaStateFixture : EngineFixture
{
    protected readonly LuaState lua = new LuaState();

    public LuaStateFixture()
    {
        LuaBinder.Bind(lua);
    }

    public override void Dispose()
    {
        EventManager.instance.Init();
        lua.Dispose();
        base.Dispose();
    }
}
