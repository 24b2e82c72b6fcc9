-- The game's entry: LuaClientMTJ calls Main(debugFlg) once the update is done.

function Main(debug)
    isDebug = debug
    -- Events that C# dispatches (the socket's among them) reach their Lua listeners each frame.
    UpdateBeat:Add(function() Core.Manager.EventManager.instance:Update() end)
    Log("Main: the game's Lua is running, debug " .. tostring(debug))
end

-- LuaClientMTJ.Destroy calls it before the Lua state closes.
function DisposeGame()
end
