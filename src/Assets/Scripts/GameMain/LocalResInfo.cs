/// <summary>
/// Holds a resource's hash as a uint together with its version and size.
/// </summary>
public class LocalResInfo
{
    public uint md5;
    public int version;
    public int size;
}
