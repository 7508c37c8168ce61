/// <summary>
/// Fills scene layout records from an XReadStream, with one static helper class per record type
/// that reads each field in a fixed order. Every Read consumes the next stored value, so each
/// readFromStream must follow exactly the order the data was stored in; each returns the same
/// stream so reads can be chained. The writeToStream helpers read and write nothing: they only
/// assign a new default record to the out parameter and return the stream unchanged. The
/// fileHeadRead class itself has no members.
/// </summary>
public class fileHeadRead
{
}

class SceneInfo
{
	/// <summary>
	/// Sizes and counts come first, then the terrain texture list; reordering any line misreads
	/// every field after it.
	/// </summary>
	public static XReadStream	readFromStream( XReadStream src_stream, out SceneBase scene_info )
	{
		src_stream.Read( out scene_info.tile_size );
		src_stream.Read( out scene_info.tile_path );
		src_stream.Read( out scene_info.map_height );
		src_stream.Read( out scene_info.map_width );
		src_stream.Read( out scene_info.tile_level );
		
		src_stream.Read( out scene_info.tile_data_size );
		src_stream.Read( out scene_info.tile_sprite_data_size );
		src_stream.Read( out scene_info.tile_sprite_count );
		src_stream.Read( out scene_info.particle_count );
		src_stream.Read( out scene_info.mask_data_size );
		
		src_stream.Read( out scene_info.water_count );
		src_stream.Read( out scene_info.grid_count );
		src_stream.Read( out scene_info.terrain_texture_list );
		return src_stream;
	}
	
	/// <summary>
	/// Despite its name, writes nothing; scene_info just receives a fresh default SceneBase.
	/// </summary>
	public static XReadStream	writeToStream( XReadStream src_stream, out SceneBase scene_info )
	{
		scene_info = new SceneBase();
		return src_stream;
	}
}

class MiniMapInfo
{
	/// <summary>
	/// Same order as stored: height before width, then the image path.
	/// </summary>
	public static XReadStream	readFromStream( XReadStream src_stream, out MiniMapBase minimap_info )
	{
		src_stream.Read( out minimap_info.minimap_height );
		src_stream.Read( out minimap_info.minimap_width );
		src_stream.Read( out minimap_info.minimap_path );
		return src_stream;
	}
	
	public static XReadStream	writeToStream( XReadStream src_stream, out MiniMapBase minimap_info )
	{
		minimap_info = new MiniMapBase();
		return src_stream;
	}
}

class AirMapInfo
{
	public static XReadStream	readFromStream( XReadStream src_stream, out AirMapBase airmap_info )
	{
		src_stream.Read( out airmap_info.airmap_height );
		src_stream.Read( out airmap_info.airmap_width );
		src_stream.Read( out airmap_info.airmap_path );
		return src_stream;
	}
	
	public static XReadStream	writeToStream( XReadStream src_stream, out AirMapBase airmap_info )
	{
		airmap_info = new AirMapBase();
		return src_stream;
	}
}

class BackGroundInfo
{
	/// <summary>
	/// Reads the base map, then the camera position and ratio, then the base and original map
	/// sizes.
	/// </summary>
	public static XReadStream	readFromStream( XReadStream src_stream, out BackGroundBase back_info )
	{
		src_stream.Read( out back_info.base_map );
		src_stream.Read( out back_info.base_cam_x );
		src_stream.Read( out back_info.base_cam_y );
		src_stream.Read( out back_info.base_cam_ratio );
		src_stream.Read( out back_info.base_map_width );
		src_stream.Read( out back_info.base_map_height );
		src_stream.Read( out back_info.ori_map_width );
		src_stream.Read( out back_info.ori_map_height );
		return src_stream;
	}
	
	public static XReadStream	writeToStream( XReadStream src_stream, out BackGroundBase back_info )
	{
		back_info = new BackGroundBase();
		return src_stream;
	}
}

class TileSpriteInfo
{
	/// <summary>
	/// Thirteen fields in a fixed order; a new field must be inserted at its stored position or
	/// every later field shifts.
	/// </summary>
	public static XReadStream	readFromStream( XReadStream src_stream, out TileSpriteBase tile_sprite_info )
	{
		src_stream.Read( out tile_sprite_info.type );
		src_stream.Read( out tile_sprite_info.name );
		src_stream.Read( out tile_sprite_info.level );
		src_stream.Read( out tile_sprite_info.pos_x );
		src_stream.Read( out tile_sprite_info.pos_y );
		src_stream.Read( out tile_sprite_info.start_x );
		src_stream.Read( out tile_sprite_info.start_y );
		src_stream.Read( out tile_sprite_info.end_x );
		src_stream.Read( out tile_sprite_info.end_y );
		src_stream.Read( out tile_sprite_info.degree );
		src_stream.Read( out tile_sprite_info.scale_x );
		src_stream.Read( out tile_sprite_info.scale_y );
		src_stream.Read( out tile_sprite_info.shield_level );
		return src_stream;
	}
	
	public static XReadStream	writeToStream( XReadStream src_stream, out TileSpriteBase tile_sprite_info )
	{
		tile_sprite_info = new TileSpriteBase();
		return src_stream;
	}
}

/// <summary>
/// A struct, unlike the other helpers, but used the same way: a static read of one grid record's
/// offsets, textures and flags.
/// </summary>
public struct SGridInfo
{
    public static XReadStream readFromStream(XReadStream src_stream, out SGridBase grid_info)
    {
        src_stream.Read(out grid_info.xoffset);
        src_stream.Read(out grid_info.yoffset);
		src_stream.Read(out grid_info.textures);
		src_stream.Read(out grid_info.flags);
        return src_stream;
    }

    public static XReadStream writeToStream(XReadStream src_stream, out SGridBase grid_info)
    {
        grid_info = new SGridBase();
        return src_stream;
    }
}

class WaterObjectInfo
{
	/// <summary>
	/// Reads the texture name and alpha, then the grid list, with the speed last.
	/// </summary>
	public static XReadStream	readFromStream( XReadStream src_stream, out WaterObjectBase water_info )
	{
		src_stream.Read( out water_info.texture_name );
		src_stream.Read( out water_info.alpha );
		src_stream.Read( out water_info.water_grid_list );
		src_stream.Read( out water_info.water_speed );
		return src_stream;
	}
	
	public static XReadStream	writeToStream( XReadStream src_stream, out WaterObjectBase water_info )
	{
		water_info = new WaterObjectBase();
		return src_stream;
	}
}
