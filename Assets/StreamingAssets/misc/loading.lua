-- Texts of the loading screen and the platform settings that the update flow reads before main.lua runs.
LoadingModule = {
    loading_tips_defalut = "Loading...",
    loading_CURRENT_LOAING_PROCCESS = "Progress",
    one_key_clear_cache = "Clear cache",
    tips_clear_cache = "Clear the downloaded files and restart?",
    tips_restart = "The update is done: restart the game.",
    tips_update_content1 = "An update of ",
    tips_update_content2 = " is ready. Download it now?",
    confirm_update = "Update",
    cancel_update = "Cancel",
    request_mobile_config = "Checking for updates...",
    resource_check = "Checking resources...",
    downing_files = "Downloading",
    downloading_tips1 = "Downloading the update",
    downloading_tips2 = "Downloaded",
    downloading_tips3 = "Speed",
    downloading_tips4 = "Please keep the network on",
    extracting_file = "Extracting",
    enter_game = "Entering the game",
    first_enter_game = "Preparing the first start",
    error_code = "Error code",
}

PlatformTable = { common = { remote_level = 50 } }
