// The program's own window size setting, read from screen.txt ({"Width":int,"Height":int}).
public class ScreenSize
{
    public int Width;
    public int Height;
}
