/*
 * Carries a server-sent entity id and map id; Reset zeroes both.
 */
using RenneFen;

// 服务器下发的实体信息
public struct EntitySpawnData
{
    public int mId;             // 实体ID
    public ushort mMapID;       // 地图ID

    public void Reset()
    {
        mId = 0;
        mMapID = 0;
    }
}
