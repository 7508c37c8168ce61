/*
 * After Init loads ResService's local file list, Update reads one or two randomly chosen files
 * from streaming assets every few calls and discards the bytes.
 */
using System;
using System.Collections.Generic;
public class UselessReqManager : Singleton<UselessReqManager>
{
    bool initStatus;
    List<string> localFileList;
    public UselessReqManager()
    {

    }

    public void Init() {
        initStatus = true;
        localFileList = Singleton<ResService>.Instance.GetLocalFileList();
    }

    int count = 3;
    public void Update()
    {
        if(!initStatus)
        {
            return;
        }

        // Starting from 3, the first reads happen on the fourth call; later gaps are 4 to 7 calls.
        if(count-- > 0)
        {
            return;
        }

        count = UnityEngine.Random.Range(3,7);

        int reqCount = UnityEngine.Random.Range(1,3);
        for(int i = 0;i < reqCount;i++)
        {
            // Integer Random.Range excludes its maximum, so indices run from 1 to Count-2.
            int fileIndex = UnityEngine.Random.Range(1,localFileList.Count -1);
            string filePath = localFileList[fileIndex];
            FileHelperEx.Instance.ReadAllBytesInStreamingAsset(filePath);
        }

    }
}
