// The program's own inflate: unpacks deflate data (a zlib header, if present, is skipped) with System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

public static class DataDeflate
{
    // Inflates srcLen bytes of src into dst; returns the length written, or -1 on bad data or a too small dst.
    public static int Inflate(byte[] src, int srcLen, byte[] dst, int dstCap)
    {
        // dstCap may be smaller than dst.Length; only the first dstCap bytes are written.
        if (src == null || dst == null || srcLen < 0 || srcLen > src.Length || dstCap > dst.Length)
        {
            return -1;
        }
        int offset = 0;
        // A zlib header has method 8 in the low nibble of its first byte, and the two bytes read
        // big-endian divide by 31. For example, 0x78 0x9C gives 30876 = 31 × 996.
        if (srcLen >= 2 && (src[0] & 0x0F) == 8 && ((src[0] << 8) | src[1]) % 31 == 0)
        {
            offset = 2;
        }
        try
        {
            // Only the bytes from offset up to srcLen are fed to the raw deflate stream.
            using (DeflateStream stream = new DeflateStream(new MemoryStream(src, offset, srcLen - offset), CompressionMode.Decompress))
            {
                int total = 0;
                int read;
                while ((read = stream.Read(dst, total, dstCap - total)) > 0)
                {
                    total += read;
                    if (total == dstCap)
                    {
                        // full: fine only if nothing is left
                        return stream.ReadByte() < 0 ? total : -1;
                    }
                }
                return total;
            }
        }
        catch (InvalidDataException)
        {
            return -1;
        }
        catch (IOException)
        {
            return -1;
        }
    }
}
