/*
 * FileStream subclass that decrypts on read. Read fills the caller's buffer through the base
 * stream, passes that whole array by reference to AssetBundleConfig.DecryptDataRaw, and returns
 * the base byte count. Writes pass through unchanged.
 */
using System.IO;

public class DecryptStream : FileStream
{
    public DecryptStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, bool useAsync)
        : base(path, mode, access, share, bufferSize, useAsync)
    {
        idx = 0;
    }
    public DecryptStream(string path, FileMode mode)
        : base(path, mode)
    {
    }

    public override int Read(byte[] array, int offset, int count)
    {
        int ret = base.Read(array, offset, count);
        AssetBundleConfig.DecryptDataRaw(ref array);
        return ret;
    }

    public override void Write(byte[] array, int offset, int count)
    {
        base.Write(array, offset, count);
    }
    private int idx;
}
