-- The globals of the game's scripts; LuaClientMTJ runs this before Main.lua.

function Log(...)
    print(...)
end
