/// <summary>
/// Holds one grid cell's x and y, the integers g and h, a block flag, a dir byte and a Parent link;
/// reset zeroes g and h, clears block and Parent, sets dir to 255 and keeps x and y.
/// </summary>
public class PointInfo
{
    public int x;
    public int y;
    public int g;
    public int h;
    public bool block;
    public byte dir;
    private PointInfo m_parent;
    public PointInfo Parent
    {
        set
        {
            m_parent = value;
        }
        get
        {
            return m_parent;
        }
    }
    public PointInfo(int i, int j)
    {
        x = i;
        y = j;
    }
    public void reset()
    {
        block = false;
        g = 0;
        h = 0;
        m_parent = null;
        dir = 255;
    }
}
