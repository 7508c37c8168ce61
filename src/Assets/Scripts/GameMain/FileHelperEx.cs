/*
 * Reads and writes game data files. Each file can live in a writable location or a read-only
 * packaged location, and reads prefer the writable copy. ReadAllText and ReadAllBytes go through
 * ReadFileByPath, which tries the writable path first. If that read throws, it retries the
 * read-only path. The write helpers create the parent directory first and log exceptions instead
 * of throwing them. The static WriteFile, FileConcat, CopyFile and UnzipToDirectory helpers report
 * success as a bool. The export methods copy a read-only file into the writable location, and
 * ExportDecryptFile decrypts the bytes in place before writing them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using System.Linq;
using LitJson;
using LuaInterface;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;

public class FileHelperEx
{
    /// <summary>
    /// Created lazily on the first Instance access and then kept in this static field, so every
    /// later access returns the same object.
    /// </summary>
    static FileHelperEx _instance;
    public static FileHelperEx Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new FileHelperEx();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Reads srcPath from the read-only location and decrypts the array in place through the ref
    /// parameter. It then writes the result under dstPath in the writable location, so the source
    /// and destination names can differ.
    /// </summary>
    public bool ExportDecryptFile(string srcPath, string dstPath)
    {
        byte[] bytes = ReadAllBytesInStreamingAsset(srcPath);
        AssetBundleConfig.DecryptDataRaw(ref bytes);
        return WriteFile(bytes, Util.GetWritablePath(dstPath));
    }

    /// <summary>
    /// Copies a file from the read-only location to the same relative path in the writable location
    /// and returns WriteFile's success flag.
    /// </summary>
    public bool ExportFile(string path)
    {
        return WriteFile(ReadAllBytesInStreamingAsset(path), Util.GetWritablePath(path));
    }

    public string ReadAllText(string path)
    {
        byte[] bytes = ReadFileByPath(path);
        // Null means neither location produced bytes: the writable copy was absent and the
        // read-only file did not exist either.
        return bytes == null ? null : Encoding.UTF8.GetString(bytes);
    }

    public void WriteAllBytes(string path, byte[] content)
    {
        try
        {
            // path is relative and is resolved against the writable location. Failures are only
            // logged, so the caller cannot tell whether the write happened.
            string write_path = Util.GetWritablePath(path);
            DirectoryInfo parent_dir = new FileInfo(write_path).Directory;
            if (!parent_dir.Exists)
            {
                parent_dir.Create();
            }
            File.WriteAllBytes(write_path, content);
        }
        catch(Exception e)
        {
            QLog.Log("Write file {0} error: {1}", path, e.Message);
        }
    }

    /// <summary>
    /// Same as WriteAllBytes except that path is used as given, with no writable-location mapping.
    /// </summary>
    public void WriteAllBytesAbs(string path, byte[] content)
    {
        try
        {
            DirectoryInfo parent_dir = new FileInfo(path).Directory;
            if (!parent_dir.Exists)
            {
                parent_dir.Create();
            }
            File.WriteAllBytes(path, content);
        }
        catch (Exception e)
        {
            QLog.Log("Write file {0} error: {1}", path, e.Message);
        }
    }

    public void WriteAllText(string path, string content)
    {
        try
        {
            string write_path = Util.GetWritablePath(path);
            DirectoryInfo parent_dir = new FileInfo(write_path).Directory;
            if (!parent_dir.Exists)
            {
                parent_dir.Create();
            }
            File.WriteAllText(write_path, content);
        }
        catch (Exception e)
        {
            QLog.Log("Write file {0} error: {1}", path, e.Message);
        }
    }

    /// <summary>
    /// Like WriteAllTextAbs would be: the path is absolute, its missing parent directories are
    /// created, and errors are logged rather than thrown.
    /// </summary>
    public void WriteTmpDownloadJson(string path, string content)
    {
        try
        {
            DirectoryInfo parent_dir = new FileInfo(path).Directory;
            if (!parent_dir.Exists)
            {
                parent_dir.Create();
            }
            File.WriteAllText(path, content);
        }
        catch (Exception e)
        {
            QLog.Log("Write file {0} error: {1}", path, e.Message);
        }
    }

    public byte[] ReadAllBytes(string path)
    {
        return ReadFileByPath(path);
    }

    /// <summary>
    /// Existence is tested on the writable path, but the bytes are read through
    /// Util.GetReadablePath(path, true). If the writable copy is missing, or reading it throws, the
    /// read-only copy is read instead; an exception from that fallback read is not caught here.
    /// </summary>
    byte[] ReadFileByPath(string path)
    {
        try
        {
            if(File.Exists(Util.GetWritablePath(path)))
            {
                return File.ReadAllBytes(Util.GetReadablePath(path, true));
            }
            else
            {
                return ReadAllBytesInStreamingAsset(path);
            }
        }
        catch(System.Exception e)
        {
            QLog.Log("Read File {0} error, trying to read origin file: {1}", path, e.Message);
            return ReadAllBytesInStreamingAsset(path);
        }
    }

    public string ReadAllTextInStreamingAsset(string path)
    {
        // The file must exist: a missing file gives null bytes, and Encoding.GetString throws
        // ArgumentNullException on null.
        return Encoding.UTF8.GetString(ReadAllBytesInStreamingAsset(path));
    }

    /// <summary>
    /// Returns null instead of throwing when the read-only file is missing.
    /// </summary>
    public byte[] ReadAllBytesInStreamingAsset(string path)
    {
        string stream_path = Util.GetReadOnlyPath(path, true);
        if (!File.Exists(stream_path))
        {
            return null;
        }
        return File.ReadAllBytes(stream_path);
    }

    void exportFileByPath(string db_path, bool force_export = false)
    {
        string target_path = Util.GetWritablePath(db_path);
        // The source is read before the target check. A missing read-only source therefore throws
        // even when the export would have been skipped.
        byte[] totalBytes = File.ReadAllBytes(Util.GetReadOnlyPath(db_path, true));
        // Exports only when no writable copy exists yet, unless force_export asks to overwrite it.
        if(!File.Exists(target_path) || force_export)
        {
            WriteFile(totalBytes, Util.GetWritablePath(target_path));
        }
    }

    /// <summary>
    /// FileMode.Create truncates an existing file, so the destination ends up holding exactly
    /// buffer. Returns false if the directory cannot be created or the write throws.
    /// </summary>
    public static bool WriteFile(byte[] buffer, string dst)
    {
        if (!CreateParentDirectory(dst))
        {
            return false;
        }
        try
        {
            Stream file = new FileStream(dst, FileMode.Create, FileAccess.Write);
            file.Position = 0;
            file.Write(buffer, 0, buffer.Length);
            file.Flush();
            file.Close();

            return true;
        }
        catch (Exception e)
        {
            QLog.Log("WriteFile error   file[{0}]   error[{1}]", dst, e.Message);
        }
        return false;
    }

    /// <summary>
    /// Copies stream to dst in chunks until Read returns 0. A caller-supplied buffer sets the chunk
    /// size and can be reused across calls; the default is 4096 bytes. The source stream is left
    /// open, and FileShare.Read lets other readers open dst while it is written.
    /// </summary>
    public static bool WriteFile(Stream stream, string dst, byte[] buffer = null)
    {
        if (!CreateParentDirectory(dst))
        {
            return false;
        }
        try
        {
            FileStream file = new FileStream(dst, FileMode.Create, FileAccess.Write, FileShare.Read);
            if (buffer == null)
            {
                buffer = new byte[4096];
            }
            
            bool end = false;
            while (!end)
            {
                int read_length = stream.Read(buffer, 0, buffer.Length);
                if (read_length > 0)
                {
                    file.Write(buffer, 0, read_length);
                }
                else
                {
                    file.Flush();
                    file.Close();
                    end = true;
                    return true;
                }
            }

            return true;
        }
        catch (Exception e)
        {
            QLog.Log("WriteFile error   file[{0}]   error[{1}]", dst, e.Message);
        }
        return false;
    }

    /// <summary>
    /// Returns true both when the directory already existed and when it was created. It returns
    /// false only when an exception was caught and logged.
    /// </summary>
    public static bool CreateParentDirectory(string file)
    {
        try
        {
            DirectoryInfo parent_dir = new FileInfo(file).Directory;
            if (!parent_dir.Exists)
            {
                parent_dir.Create();
            }
            return true;
        }
        catch (Exception e)
        {
            QLog.Log("CreateParentDirectory error   file[{0}]    error[{1}]", file, e.Message);
        }
        return false;
    }

    /// <summary>
    /// Appends the sources to dest_file in dequeue order and drains the caller's queue as it goes.
    /// For example, a 3-byte file a followed by a 5-byte file b gives an 8-byte file holding a then
    /// b. With over_ride false, an existing destination is left untouched and the method returns
    /// false.
    /// </summary>
    public static bool FileConcat(string dest_file, Queue<string> src_file_list, bool over_ride = true)
    {
        if (!over_ride && File.Exists(dest_file))
        {
            return false;
        }

        if (!CreateParentDirectory(dest_file))
        {
            return false;
        }

        try
        {
            FileStream fs = new FileStream(dest_file, FileMode.Create);

            while (src_file_list.Count > 0)
            {
                string current = src_file_list.Dequeue();
                // A missing source aborts the whole concatenation: the partial destination is
                // closed and deleted, and sources still in the queue remain there.
                if(!File.Exists(current))
                {
                    fs.Close();
                    File.Delete(dest_file);
                    return false;
                }
                byte[] data = File.ReadAllBytes(current);
                fs.Write(data, 0, data.Length);
            }

            fs.Flush();
            fs.Close();
            return true;
        }
        catch (Exception e)
        {
            QLog.Log("FileConcat error  to file[{0}]    error[{1}]", dest_file, e.Message);
        }

        return false;

    }

    /// <summary>
    /// Creates target_path if needed and then extracts zip_file_path into it with SharpZipLib's
    /// FastZip. Any exception is logged and reported as false.
    /// </summary>
    public static bool UnzipToDirectory(string target_path, string zip_file_path)
    {

        try
        {
            if (!Directory.Exists(target_path))
            {
                Directory.CreateDirectory(target_path);
            }
            FastZip f = new FastZip();
            f.ExtractZip(zip_file_path, target_path, "");
            return true;
        }
        catch (Exception e)
        {
            QLog.Log("UnzipToDirectory  zipfile[{0}]    targetpath[{1}]   error[{2}]", zip_file_path, target_path, e.Message);
        }

        return false;
    }

    /// <summary>
    /// Returns false for a missing source or a failed directory creation. With over_ride false and
    /// an existing destination, File.Copy throws IOException, which is logged and reported as
    /// false.
    /// </summary>
    public static bool CopyFile(string src_path, string dest_path, bool over_ride = true)
    {
        if (!File.Exists(src_path))
        {
            return false;
        }

        if(!CreateParentDirectory(dest_path))
        {
            return false;
        }

        try
        {
            File.Copy(src_path, dest_path, over_ride);
            return true;
        }
        catch (Exception e)
        {
            QLog.Log("CopyFile error    from[{0}]   to[{1}] error[{2}]", src_path, dest_path, e.Message);
        }

        return false;
    }

}
