/*
 * Computes three hashes of one path string by calling DataEncrypt.HashString with first arguments
 * 0, 1 and 2.
 */
namespace Config
{
    public class HashInfo
    {
        /// <summary>
        /// The three fields hash the same string and differ only in that first argument.
        /// </summary>
        public uint hash1;
        public uint hash2;
        public uint hash3;
        // 获取一个路径的HashInfo
        public static HashInfo GetPathHashInfo(string path)
        {
            HashInfo info = new HashInfo();
            info.hash1 = DataEncrypt.HashString(0u, path);
            info.hash2 = DataEncrypt.HashString(1u, path);
            info.hash3 = DataEncrypt.HashString(2u, path);
            return info;
        }
    }
}
