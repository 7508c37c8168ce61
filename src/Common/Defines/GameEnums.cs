// Shared enums of the resource, download, map, model and effect parts (values as the callers and Lua use them).

// Download/load priority: a lower value is served first; 7 and above go to ResService's background queue.
public enum AssetPRI
{
    DownloadPRI_Superlative_Sync = 0,
    DownloadPRI_Superlative = 1,
    DownloadPRI_Necessary = 2,
    DownloadPRI_Layout = 3,
    DownloadPRI_High = 4,
    DownloadPRI_Common = 5,
    DownloadPRI_Low = 6,
    DownloadPRI_VeryLow = 7,
    DownloadPRI_Bottom = 8,
    MaxDownloadCount = 9,
    DefaultPRI_Value = 10,
}

// MobileJsonTable.zip_mode is cast to it.
public enum FileType
{
    NormalFile = 0,
    ZipFile = 1,
}

public enum DownloadResult
{
    SUCCESS = 0,
    FAILED = 1,
    UNHANDLE = 2,
    TIME_OUT = 3,
    MD5_NOT_MATCH = 4,
}

public enum LocalResourceStatus
{
    RESOURCE_NOT_FOUND = 0,
    READ_PERSISTENTDATA = 1,
    READ_STREAMINGASSETS = 2,
}

public enum AssetResult
{
    Result_Succeed = 0,
    Result_Error = 1,
}

// Lua passes these as numbers (ModelObjectManagerWrap.CreateModelObject).
public enum EntityType
{
    Invalid = 0,
    MainRole = 1,
    OtherRole = 2,
    Monster = 3,
    NPC = 4,
    Pet = 5,
    Mount = 6,
    Wing = 7,
    Item = 8,
    AnimItem = 9,
    Yujian = 10,
    Weapon = 11,
    Sprite = 12,
    God = 13,
}

// Aoi keeps one list per value (fewer than 24); Lua passes them as numbers.
public enum AoiType
{
    MainRole = 0,
    OtherRole = 1,
    Monster = 2,
    NPC = 3,
    Item = 4,
    Collect = 5,
    Trans = 6,
    Pet = 7,
}

// Lua's path tables carry move_type as a number.
public enum FWMoveType
{
    MOVE = 0,
    JUMP = 1,
    SPECIAL_JUMP = 2,
}

public enum FxWeight
{
    DestroyOnLoad = 0,
    UI = 1,
}

public enum FxHideStrategy
{
    NotHide = 0,
    HideMiddleLevel = 1,
    HideHighLevel = 2,
}

public enum EAnimCrossFadeType
{
    Default = 0,
    False = 1,
    True = 2,
}

// UpdateErrorState shows the number as the error code.
public enum LoadingError
{
    LS_FILE_RELEASE_FAILED = 1,
    LS_CONFIG_FILE_ERROR = 2,
    LS_SDK_ERROR = 3,
    LS_FILE_DOWNLOAD_ERROR = 4,
    LS_TIMEOUT = 5,
    LS_MD5_NOT_MATCH = 6,
    LS_EXTRACT_ERROR = 7,
    LS_PLATFORM_ERROR = 8,
    LS_NO_INTERNET_ERROR = 9,
    LS_SPACE_NOT_ENOUGH = 10,
    LS_SD_CARD_UNMOUNT = 11,
    LS_USER_CANCEL_UPDATE = 12,
    LS_SERVER_IS_UPDATING = 13,
    LS_CONFIG_PARAMTER_ERROR = 14,
    LS_CONFIG_DIFF_FILE_ERROR = 15,
}

public enum Platform
{
    WINDOWS = 0,
}
