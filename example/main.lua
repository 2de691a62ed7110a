-- The game's Lua side for the example: it uses each binding and hears the cutscene's messages.
function sendMsg(...)
  print("sendMsg", ...)
  if ... == "DOOR_OPEN" then
    camera:SetShake(0.5, 0.25, 30)
  end
end

print("spawn point", tostring(spawn), "points", spawn:GetPointsCount(), "doors", spawn.openDoor, spawn.closeDoor)
spawn.index = 2
spawn.openDoorIdx = spawn.index - 1
spawn.points = spawn.points
print("spawn index", spawn.index, "open door index", spawn.openDoorIdx)

print("configs", tostring(objectConfig), tostring(startConfig), "equal:", objectConfig == startConfig)

camera.target = spawn:GetPointChild(1)
print("camera", tostring(camera), "follows", camera.target, camera.startFollow, "configs", camera.cameraConfigs)
camera:SetT(0)
camera:SetIndex(0)
camera:SetT(2)
camera:SetBlur(0, 1)
camera:SetIndex(1)

local ok, err = pcall(camera.SetShake, camera, "hard")
print("harmless mistake caught:", err)
