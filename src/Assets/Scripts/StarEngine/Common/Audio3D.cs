/*
 * Plays a looping, fully 3D sound at a fixed world position. The constructor converts the position
 * and stores the clip name and distances. Play builds an asset path under "sound/" and queues a
 * batch load through BatchManager with LoadAudioComplete as the callback. When the batch
 * completes, the clip is taken from the first dependent loader by its file name, its audio data is
 * loaded if needed, and a GameObject with a configured AudioSource is created under a shared
 * static root.
 */
using UnityEngine;

public class Audio3D
{
	string clipName					= "";
	Vector3 position				;
	float maxDistance				;
	float minDistance				;
	AudioSource audioSource			;

	/// <summary>
	/// Shared by all instances and created lazily on the first clip load; Unity's null check makes
	/// it be recreated if it has been destroyed.
	/// </summary>
	public static GameObject root;

    public Audio3D(string clipName, Vector3 pos, float maxDistance, float minDistance)
	{
		//坐标从右手转左手
		position = new Vector3(pos.x, pos.y, -pos.z);

		this.clipName = clipName;
		this.maxDistance = maxDistance;
		this.minDistance = minDistance;
    }

    public void Play()
    {
		LoadAudioClip(clipName, this.LoadAudioComplete);
    }

    void LoadAudioComplete(WWWLoaderBatch batch)
    {
        if (WWWLoaderBatch.CheckBatchValid(batch))
        {
			// Keeps only the part after the last '/', for example "ui/click" gives "click"; with
			// no '/', LastIndexOf returns -1 and the whole name is used.
			string fileName = clipName.Substring(clipName.LastIndexOf('/') + 1);
            DependentWWWAssetLoader loader = batch.dependentLoaderQueue[0];
            if (loader != null)
            {
                AudioClip clip = loader.MainLoader.Load(fileName) as AudioClip;
	            if(clip)
	            {
	                if (clip.loadState != AudioDataLoadState.Loaded)
	                {
	                    clip.LoadAudioData();
	                }
	                OnClipAssetLoaded(clip);
	            }
            }
            // The ref count is released only for a valid batch, even when no loader or clip was
            // found.
            batch.BatchRefCount--;
        }
    }

    void OnClipAssetLoaded(AudioClip clip)
    {
		if(!root)
			root = new GameObject("Audio3DRoot");
		
		// Every completed load creates a new GameObject, and audioSource keeps only the most
		// recently created source.
		GameObject obj = new GameObject(clipName);
        obj.transform.parent = root.transform;
        obj.transform.position = position;

        audioSource = obj.AddComponent<AudioSource>();
        audioSource.clip = clip;
        // A spatialBlend of 1 makes the sound fully 3D; with linear rolloff, loudness falls off
        // between minDistance and maxDistance, and loop keeps it playing until the object is
        // removed.
        audioSource.spatialBlend = 1.0f;
		audioSource.maxDistance = maxDistance;
		audioSource.minDistance = minDistance;
		audioSource.loop = true;
		audioSource.dopplerLevel = 0;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.Play();
    }

	void LoadAudioClip(string clip, WWWLoaderBatch.BatchComplete callback)
	{
        // A null or empty name creates no batch, so the completion callback never runs.
        if (string.IsNullOrEmpty(clip))
        {
            return;
        }

		string prefix = "sound" + "/" + clip;
		// The shared buffer is cleared before it is used, so no earlier contents leak into the
		// path.
		CommonConst.StringBuffer.Length = 0;
		CommonConst.StringBuffer.AppendFormat("{0}",prefix);

		string assetPath = Util.GetAssetPath(CommonConst.StringBuffer.ToString());

        WWWLoaderBatch.BatchComplete mcallback = new WWWLoaderBatch.BatchComplete(callback);
        WWWLoaderBatch batch = BatchManager.instance.CreateBatchLoader(mcallback, null, null, null, false);
        BatchManager.instance.AddDependentLoaderToBatch(batch, assetPath, null, null, AssetPRI.DownloadPRI_Common
                                                                                                        , false);
        // When nothing was queued, the batch is cleared and never inserted, so the callback does
        // not fire.
        if (batch.totalDependentAssetNumInQueue < 1)
        {
            WWWLoaderBatch.ClearBatch(batch);
            return;
        }
        // 插入批次loader到管理队列
        batch.CmpInsertElementToBatch();
	}
}
