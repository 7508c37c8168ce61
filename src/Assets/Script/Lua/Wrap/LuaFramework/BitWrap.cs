/*
 * Performs 64-bit bitwise operations on decimal strings. Each method parses its inputs with
 * long.Parse, applies one C# operator and formats the result back with ToString, so values beyond
 * 2^53 keep every bit.
 */
using LuaInterface;
using System;

public class Bit
{
    /// <summary>
    /// 按位非
    /// </summary>
    public static string bnot(string num)
    {
        // long.Parse throws on text that is not an integer or lies outside the long range; ~ in
        // two's complement turns "5" into "-6".
        long v = long.Parse(num);
        v = ~v;
        return v.ToString();
    }

    /// <summary>
    /// 按位与
    /// </summary>
    public static string band(string num_a, string num_b)
    {
        long a = long.Parse(num_a);
        long b = long.Parse(num_b);
        a = (a & b);
        return a.ToString();
    }

    /// <summary>
    /// 按位或
    /// </summary>
    public static string bor(string num_a, string num_b)
    {
        long a = long.Parse(num_a);
        long b = long.Parse(num_b);
        a = (a | b);
        return a.ToString();
    }

    /// <summary>
    /// 右移
    /// </summary>
    public static string rshift(string num, string len)
    {
        long a = long.Parse(num);
        Int32 b = int.Parse(len);
        // >> on a signed long copies the sign bit, so rshift("-8", "1") returns "-4". C# uses only
        // the low six bits of the count, so a len of 65 shifts by 1.
        a = (a >> b);
        return a.ToString();
    }

    /// <summary>
    /// 左移
    /// </summary>
    public static string lshift(string num, string len)
    {
        long a = long.Parse(num);
        Int32 b = int.Parse(len);
        a = (a << b);
        return a.ToString();
    }

    /// <summary>
    /// 按为异化
    /// </summary>
    public static string bxor(string num_a, string num_b)
    {
        long a = long.Parse(num_a);
        long b = long.Parse(num_b);
        a = (a ^ b);
        return a.ToString();
    }
}
