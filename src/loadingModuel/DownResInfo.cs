/// <summary>
/// Extends DataInfo with per-download state: source and output paths, retry count, completion
/// callback, result, size, byte buffer and file type.
/// </summary>
public class DownResInfo : DataInfo
{
    public string Path;
    public int RetryTime;
    public DownloadManager.DownloadFileCompleteCallback Callback;
    public DownloadResult Result;
    public int Size;
    public byte[] Buffer;
    public string OutputPath;
    public FileType FileType;
}
