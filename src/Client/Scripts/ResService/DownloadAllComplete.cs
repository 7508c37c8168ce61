// Callback of a batch of downloads ResService runs in the background (level resources): the result and the files, if any.
public delegate void DownloadAllComplete(DownloadResult result, string[] file_list);
