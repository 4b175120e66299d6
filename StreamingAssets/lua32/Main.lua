-- The game's main script: the functions LuaModule binds.
local started = false

function Update(deltaTime, unscaledDeltaTime, time, realtime)
    if not started then
        started = true
        print("game started")
    end
end

function LateUpdate() end
function FixedUpdate(fixedDeltaTime) end
function OnApplicationFocus() end
function OnApplicationLostFocus() end
