// Reads a scene's map file (the map_data TextAsset that the scene change hands to TerrainHelper) with XReadStream and fileHeadRead's
// section readers, and gives MapInstance its grids.
using System.IO;

public class TerrainLoader
{
    public SceneBase scene_info;
    public MiniMapBase minimap_info;
    public AirMapBase airmap_info;
    public BackGroundBase background_info;
    public TileSpriteBase[] tile_sprites = new TileSpriteBase[0];
    public WaterObjectBase[] waters = new WaterObjectBase[0];
    public SGridBase[] grids = new SGridBase[0];

    public int mask_width;
    public int mask_height;
    public byte[][] m_v = new byte[0][];
    public byte[][] m_area_no = new byte[0][];

    // Layout, little-endian, in XReadStream's encoding (strings: int32 length then ASCII):
    //   int32 SceneConfig.WINCLIENT_SCENE_FILE ("SMAP"), int32 SceneConfig.SCENE_FILE_VERSION,
    //   SceneInfo, MiniMapInfo, AirMapInfo, BackGroundInfo,
    //   tile_data_size bytes of tile data (skipped), tile_sprite_count TileSpriteInfo,
    //   mask_data_size bytes of masks: map_width*map_height zone bytes (column x after column x, y within), then as many area-number
    //   bytes when mask_data_size holds both,
    //   water_count WaterObjectInfo, grid_count SGridInfo.
    public bool loadMapFile(byte[] data)
    {
        if (data == null || data.Length < 8)
        {
            QLog.LogError("TerrainLoader.loadMapFile: no map data");
            return false;
        }
        try
        {
            return ReadMap(data);
        }
        catch (System.Exception e)
        {
            // XReadStream throws when a section runs past the end of a cut-short file.
            QLog.LogError("TerrainLoader.loadMapFile: map data of {0} bytes cut short: {1}", data.Length, e.Message);
            mask_width = 0;
            mask_height = 0;
            return false;
        }
    }

    private bool ReadMap(byte[] data)
    {
        XReadStream stream = new XReadStream(new MemoryStream(data), (uint)data.Length);
        int magic, version;
        stream.Read(out magic);
        stream.Read(out version);
        if (magic != SceneConfig.WINCLIENT_SCENE_FILE || version != SceneConfig.SCENE_FILE_VERSION)
        {
            QLog.LogError("TerrainLoader.loadMapFile: bad header {0:X} version {1}", magic, version);
            return false;
        }

        SceneInfo.readFromStream(stream, out scene_info);
        MiniMapInfo.readFromStream(stream, out minimap_info);
        AirMapInfo.readFromStream(stream, out airmap_info);
        BackGroundInfo.readFromStream(stream, out background_info);

        int width = scene_info.map_width;
        int height = scene_info.map_height;
        long cells = (long)width * height;
        if (width < 0 || height < 0 || scene_info.tile_data_size < 0 || scene_info.tile_data_size > stream.GetSpace())
        {
            QLog.LogError("TerrainLoader.loadMapFile: bad scene section {0}x{1}", width, height);
            return false;
        }
        stream.Seek((uint)scene_info.tile_data_size);

        tile_sprites = new TileSpriteBase[System.Math.Max(0, scene_info.tile_sprite_count)];
        for (int i = 0; i < tile_sprites.Length; i++)
        {
            TileSpriteInfo.readFromStream(stream, out tile_sprites[i]);
        }

        if (scene_info.mask_data_size < cells || scene_info.mask_data_size > stream.GetSpace())
        {
            QLog.LogError("TerrainLoader.loadMapFile: mask of {0} bytes for {1}x{2} cells", scene_info.mask_data_size, width, height);
            return false;
        }
        m_v = AllocMask(width, height);
        m_area_no = AllocMask(width, height);
        stream.Read(m_v, width, height);
        int rest = scene_info.mask_data_size - (int)cells;
        if (cells > 0 && rest >= cells)
        {
            stream.Read(m_area_no, width, height);
            rest -= (int)cells;
        }
        stream.Seek((uint)rest);

        waters = new WaterObjectBase[System.Math.Max(0, scene_info.water_count)];
        for (int i = 0; i < waters.Length; i++)
        {
            WaterObjectInfo.readFromStream(stream, out waters[i]);
        }
        grids = new SGridBase[System.Math.Max(0, scene_info.grid_count)];
        for (int i = 0; i < grids.Length; i++)
        {
            SGridInfo.readFromStream(stream, out grids[i]);
        }

        mask_width = width;
        mask_height = height;

        // MapInstance copies the area numbers into a grid that it only allocates on demand.
        MapInstance map = Singleton<MapInstance>.GetInstance();
        if (map.m_area_no_info == null || map.m_area_no_info.Length < width || (width > 0 && map.m_area_no_info[0].Length < height))
        {
            map.AllocNewArray(width, height);
        }
        return true;
    }

    private static byte[][] AllocMask(int width, int height)
    {
        byte[][] mask = new byte[width][];
        for (int i = 0; i < width; i++)
        {
            mask[i] = new byte[height];
        }
        return mask;
    }
}
