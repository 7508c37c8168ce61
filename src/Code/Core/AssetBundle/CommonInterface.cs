/*
 * Declares P/Invoke entry points into the native qx3dlib library for XXTEA encryption and
 * decryption, all using the Cdecl calling convention. Each encrypt or decrypt call returns a
 * native buffer pointer and reports that buffer's length through out_len. xxtea_free takes such a
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

public class CommonInterface
{
    const string COMMONDLL = "qx3dlib";

    [DllImport(COMMONDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "xxtea_encrypt")]
    public static extern IntPtr xxtea_encrypt(byte[] data, int len, string key, out int out_len);
    [DllImport(COMMONDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "xxtea_decrypt")]
    public static extern IntPtr xxtea_decrypt(IntPtr data, int len, string key, out int out_len);
    [DllImport(COMMONDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "xxtea_free")]
    public static extern void xxtea_free(IntPtr ptr);

    /// <summary>
    /// The 2 variants take no key argument, unlike the pair above.
    /// </summary>
    [DllImport(COMMONDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "xxtea_encrypt2")]
    public static extern IntPtr xxtea_encrypt2(byte[] data, int len, out int out_len);
    [DllImport(COMMONDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "xxtea_decrypt2")]
    public static extern IntPtr xxtea_decrypt2(IntPtr data, int len, out int out_len);
}
