-- The game's entry point, in its plainest working form: the functions that the C# client (xClientProxy) calls.
-- GameLoop keeps what the client has asked of Lua so far.
GameLoop = { started = false, frames = 0, late_frames = 0, stopped = false }

function start()
    GameLoop.started = true
    print("[lua] start", OPEN_LUA_GC, OPEN_DEBUG_MODULE)
end

function update(deltaTime)
    GameLoop.frames = GameLoop.frames + 1
    if GameLoop.frames == 1 or GameLoop.frames % 60 == 0 then
        print("[lua] update", GameLoop.frames, deltaTime)
    end
end

function OnLateUpdate(deltaTime)
    GameLoop.late_frames = GameLoop.late_frames + 1
end

function Pause()
    print("[lua] Pause")
end

function Stop()
    GameLoop.stopped = true
    print("[lua] Stop after", GameLoop.frames, "frames")
end

function OnApplicationQuit()
    print("[lua] OnApplicationQuit")
    return true
end

function ReConnectSuccess()
    print("[lua] ReConnectSuccess")
end
