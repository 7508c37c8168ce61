// The sections of a 2D scene file that fileHeadRead's readers fill from an XReadStream (fields in the order and types they are read).

public struct SceneBase
{
    /// <summary>
    /// In a default SceneBase both strings are null and every count and size is zero until a reader
    /// assigns them.
    /// </summary>
    public int tile_size;
    public string tile_path;
    public int map_height;
    public int map_width;
    public int tile_level;
    public int tile_data_size;
    public int tile_sprite_data_size;
    public int tile_sprite_count;
    public int particle_count;
    public int mask_data_size;
    public int water_count;
    public int grid_count;
    public string terrain_texture_list;
}

/// <summary>
/// As with the other sections, a default value here has zero sizes and a null path.
/// </summary>
public struct MiniMapBase
{
    public int minimap_height;
    public int minimap_width;
    public string minimap_path;
}

public struct AirMapBase
{
    public int airmap_height;
    public int airmap_width;
    public string airmap_path;
}

public struct BackGroundBase
{
    public string base_map;
    public float base_cam_x;
    public float base_cam_y;
    public float base_cam_ratio;
    public int base_map_width;
    public int base_map_height;
    public int ori_map_width;
    public int ori_map_height;
}

public struct TileSpriteBase
{
    public int type;
    public string name;
    public int level;
    public float pos_x;
    public float pos_y;
    public int start_x;
    public int start_y;
    public int end_x;
    public int end_y;
    public float degree;
    public float scale_x;
    public float scale_y;
    public int shield_level;
}

public struct SGridBase
{
    public int xoffset;
    public int yoffset;
    /// <summary>
    /// Stays null until a reader assigns it, so a default SGridBase has no texture array to index.
    /// </summary>
    public ushort[] textures;
    public uint flags;
}

public struct WaterObjectBase
{
    public string texture_name;
    public float alpha;
    /// <summary>
    /// Null in a default WaterObjectBase, like texture_name, until a reader fills it.
    /// </summary>
    public ushort[] water_grid_list;
    public float water_speed;
}
