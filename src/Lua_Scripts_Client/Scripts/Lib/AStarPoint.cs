// A cell of the obstacle grid (x, y), as MapInstance's paths and Lua hold it.
public struct AStarPoint
{
    public int x;
    public int y;

    public AStarPoint(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public override string ToString()
    {
        return string.Format("({0},{1})", x, y);
    }
}
