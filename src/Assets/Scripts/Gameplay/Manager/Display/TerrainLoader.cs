// Reads a scene's obstacle map (the map_data TextAsset): "SMAP" magic, version, mask width and height, the zone mask, then the area numbers.
using System.IO;

public class TerrainLoader
{
    public int mask_width;
    public int mask_height;
    public byte[][] m_v;
    public byte[][] m_area_no;

    // Layout, little-endian: int32 SceneConfig.WINCLIENT_SCENE_FILE, int32 SceneConfig.SCENE_FILE_VERSION, int32 width, int32 height,
    // width*height zone bytes (column x after column x, y within), then optionally width*height area-number bytes in the same order.
    public bool loadMapFile(byte[] data)
    {
        mask_width = 0;
        mask_height = 0;
        m_v = new byte[0][];
        m_area_no = null;
        if (data == null || data.Length < 16)
        {
            QLog.LogError("TerrainLoader.loadMapFile: no map data");
            return false;
        }

        XReadStream stream = new XReadStream(new MemoryStream(data), (uint)data.Length);
        int magic, version, width, height;
        stream.Read(out magic);
        stream.Read(out version);
        stream.Read(out width);
        stream.Read(out height);
        if (magic != SceneConfig.WINCLIENT_SCENE_FILE || version != SceneConfig.SCENE_FILE_VERSION)
        {
            QLog.LogError("TerrainLoader.loadMapFile: bad header {0:X} version {1}", magic, version);
            return false;
        }
        long cells = (long)width * height;
        if (width <= 0 || height <= 0 || cells > stream.GetSpace())
        {
            QLog.LogError("TerrainLoader.loadMapFile: bad size {0}x{1} for {2} bytes", width, height, data.Length);
            return false;
        }

        m_v = AllocMask(width, height);
        stream.Read(m_v, width, height);
        if (cells <= stream.GetSpace())
        {
            m_area_no = AllocMask(width, height);
            stream.Read(m_area_no, width, height);
        }
        mask_width = width;
        mask_height = height;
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
