// The program's own table cipher: a 0x500-entry crypt table drives the path hashes (three kinds) and the stream
// decryption of 32-bit words used for the packed game DLL.
using System;

public class DataEncrypt
{
    private static readonly uint[] s_crypt_table = BuildCryptTable();

    private static uint[] BuildCryptTable()
    {
        uint[] table = new uint[0x500];
        uint seed = 0x00100001;
        for (uint index1 = 0; index1 < 0x100; ++index1)
        {
            for (uint index2 = index1, i = 0; i < 5; ++i, index2 += 0x100)
            {
                seed = (seed * 125 + 3) % 0x2AAAAB;
                uint temp1 = (seed & 0xFFFF) << 0x10;
                seed = (seed * 125 + 3) % 0x2AAAAB;
                uint temp2 = seed & 0xFFFF;
                table[index2] = temp1 | temp2;
            }
        }
        return table;
    }

    // hashType 0, 1, 2 give three independent hashes of the same text (case and slash direction ignored).
    public static uint HashString(uint hashType, string text)
    {
        uint seed1 = 0x7FED7FED;
        uint seed2 = 0xEEEEEEEE;
        for (int i = 0; i < text.Length; ++i)
        {
            char c = char.ToUpperInvariant(text[i]);
            if (c == '/')
            {
                c = '\\';
            }
            uint ch = (uint)c & 0xFF;
            seed1 = s_crypt_table[(hashType << 8) + ch] ^ (seed1 + seed2);
            seed2 = ch + seed1 + seed2 + (seed2 << 5) + 3;
        }
        return seed1;
    }

    // Decrypts the whole 32-bit words of data in place (a trailing partial word is left as it is).
    public void DecryptHashTableData(ref byte[] data, uint key)
    {
        if (data == null)
        {
            return;
        }
        uint seed = 0xEEEEEEEE;
        int words = data.Length / 4;
        for (int i = 0; i < words; ++i)
        {
            seed += s_crypt_table[0x400 + (key & 0xFF)];
            uint value = BitConverter.ToUInt32(data, i * 4);
            uint ch = value ^ (key + seed);
            key = ((~key << 0x15) + 0x11111111) | (key >> 0x0B);
            seed = ch + seed + (seed << 5) + 3;
            data[i * 4] = (byte)ch;
            data[i * 4 + 1] = (byte)(ch >> 8);
            data[i * 4 + 2] = (byte)(ch >> 16);
            data[i * 4 + 3] = (byte)(ch >> 24);
        }
    }
}
