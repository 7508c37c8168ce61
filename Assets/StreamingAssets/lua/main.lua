local n = 0
function start() print("main.lua start", OPEN_LUA_GC, ConfigTable and ConfigTable["EngineModule.download_store_count"]) end
function update(dt) n = n + 1 if n % 20 == 1 then print("lua update", n, dt) end end
function OnLateUpdate(dt) end
