LoadingModule = { enter_game = "entering", first_enter_game = "first time" }
PlatformTable = { common = { remote_level = 50 } }
