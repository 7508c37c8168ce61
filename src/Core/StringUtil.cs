// The program's own string helpers: ordinal StartsWith/EndsWith (no culture rules), usable as extension methods.
public static class StringUtil
{
    public static bool CustomStartsWith(this string a, string b)
    {
        if (a == null || b == null || b.Length > a.Length)
        {
            return false;
        }
        return string.CompareOrdinal(a, 0, b, 0, b.Length) == 0;
    }

    public static bool CustomEndsWith(this string a, string b)
    {
        if (a == null || b == null || b.Length > a.Length)
        {
            return false;
        }
        return string.CompareOrdinal(a, a.Length - b.Length, b, 0, b.Length) == 0;
    }
}
