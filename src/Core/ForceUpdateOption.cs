// What the update server's force_update asks for (MobileTable.force_update: 0, 1 or 2).
public enum ForceUpdateOption
{
    NO_UPDATE = 0,
    NEED_CONFIRM_UPDATE = 1,
    FORCE_UPDATE = 2,
}
