/// <summary>
/// Holds scene constants: a scene file value and version number, and zone flags that are single
/// bits of a cell byte, from block at bit 0 up to bit 6, tested with &amp; so one cell can carry
/// several. It also holds object types, a shield-level range, tile and object records, and a 60,000
/// ms minimap lifetime, which is an instance field, not a static.
/// </summary>
public class SceneConfig
{
	public static int WINCLIENT_SCENE_FILE = 0x534D4150;
	public static int SCENE_FILE_VERSION = 11;

	public static byte ZONE_TYPE_NONE       = 0;
	public static byte ZONE_TYPE_BLOCK      = 1;
	public static byte ZONE_TYPE_WAY        = (1 << 1);
	public static byte ZONE_TYPE_SAFE       = (1 << 2);
	public static byte ZONE_TYPE_SHADOW     = (1 << 3);
	public static byte ZONE_TYPE_JUMP       = (1 << 4);
	public static byte ZONE_TYPE_SWIM	    = (1 << 5);
	public static byte ZONE_TYPE_FLY	    = (1 << 6);
	public static byte ZONE_TYPE_OBSTRUCTION = (1 << 6);//与飞行区域使用同一数值

	public class TileBase
	{
		public string tile_name;
		public int type;
	}

    //////obj相关/////////////////////////////////////////////////////

    //类型
    public enum SceneObjectType
	{
		OBJECT_TYPE_NONE		= -1,
		OBJECT_TYPE_MONSTER		= 0,
		OBJECT_TYPE_NPC			= 1,
		OBJECT_TYPE_COLLECT		= 2,
		OBJECT_TYPE_TRANS		= 3,
	}

    //同一屏蔽等级,枚举仅用于判断是否超出区间
    public enum ShieldLevel
    {
        SHIELD_LEVEL_BEGIN = 1, //屏蔽等级起始值
        SHIELD_LEVEL_MAX = 10   //屏蔽等级个数
    }

	public class ObjectInfoBase
	{
		public uint id;
		public int type;//对象类型

		//dot坐标 (枚举中的左下角坐标,左上角坐标,右下角坐标,右上角坐标,中心坐标都可以用这个表示)
		public int pos_x;
		public int pos_y;
        
		public int width;	//宽度
		public int height;	//高度

	}

	public int MINIMAP_RES_LIFE_TIME = 60 * 1000;//毫秒,1分钟

}
