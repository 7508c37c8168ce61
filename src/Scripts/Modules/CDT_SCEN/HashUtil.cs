// Combines values into a hash code that is the same on every run (cache keys, template keys).
public static class HashUtil
{
    public static int InitHashValue()
    {
        return 17;
    }

    public static void HashCode(ref int hash, string value)
    {
        int h = 0;
        if (value != null)
        {
            for (int i = 0; i < value.Length; i++)
            {
                h = unchecked(h * 31 + value[i]);
            }
        }
        hash = unchecked(hash * 31 + h);
    }

    public static void HashCode(ref int hash, ModelResourceManager.ResCacheType value)
    {
        hash = unchecked(hash * 31 + (int)value);
    }
}
