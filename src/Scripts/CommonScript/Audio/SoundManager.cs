/*
 * Plays, pauses and stops game audio through one looping background AudioSource, a pool of 32 UI
 * AudioSources, and AudioSources on given GameObjects; the first two are built when the singleton
 * is constructed. A request by name checks a clip cache first. On a miss, GetClip starts an
 * asynchronous batch load. Its callback, SoundCompleted, reads back the name, sound type, loop
 * flag and target source packed into the loader, then caches and plays the clip. UI slots 0 to 27
 * are addressed by index, and slots 28 to 31 are handed out to calls that give no valid index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine.Audio;
public class soundManager : Singleton<soundManager>
{
    /// <summary>
    /// Selects what SoundCompleted does with a loaded clip: DEFAULT caches and plays it, OBJECT
    /// caches it only when not looping, and BG plays it without caching.
    /// </summary>
    public enum SoundType
    {
        SOUND_DEFAULT,
        SOUND_BG,
        SOUND_OBJECT
    }

    private static AudioSource BackGroundSource; //背景音乐播放器
    /// <summary>
    /// Slots 0 to 27 of the UI pool, which PlayUISound uses directly when given their index.
    /// </summary>
    private static int UISourceNumNormal = 28;   //UI播放器总数
    private static int UISourceNumAny = 4;   //UI播放器数量
    /// <summary>
    /// Static initializers run in text order, so these values come from the counts above: the
    /// on-demand range runs from 28 up to but not including 32, and the pool holds 32 sources.
    /// Moved above the counts, they would read zero.
    /// </summary>
    private static int UISourceIdAnyBegin = UISourceNumNormal;  //UI播放器Any数组开始序号
    private static int UISourceIdAnyEnd = UISourceNumNormal + UISourceNumAny;   //UI播放器Any数组结束序号
    private static int UISourceNum = UISourceIdAnyEnd;//UI播放器数组大小

    /// <summary>
    /// Set in Init and at each sweep of TryClearOutDataClip, and compared against cacheTime in
    /// seconds of real time.
    /// </summary>
    private float mLastClearAudioClipTime; //清理音频缓存数据时间

    private float cacheTime = 60;    //清理间隔

    /// <summary>
    /// Loaded clips keyed by the lowercased name GetClip was given, for example "ui/click".
    /// SoundCompleted fills it, and CleanupCache, UnLoadSoundCache and TryClearOutDataClip remove
    /// entries.
    /// </summary>
    private Dictionary<string, AudioClip> SoundCacheList = new Dictionary<string, AudioClip>();  //玩家正在播放的音乐

    /// <summary>
    /// Counters read only by TryClearOutDataClip: a name at zero or below is dropped from both
    /// dictionaries, and any other name is decremented.
    /// </summary>
    private Dictionary<string, int> SoundUsedCount = new Dictionary<string, int>(); 

    /// <summary>
    /// Keys 0 to 31 map to the pool built in Init, and methods index it directly, so keys outside
    /// that range throw.
    /// </summary>
    private Dictionary<int, AudioSource> UISourceList = new Dictionary<int, AudioSource>(); //玩家正在播放UI的音乐
    private float BGvolume = 1.0f;
    private float BGpitch = 1.0f;
    private float volume = 1.0f;
    private float pitch = 1.0f;

    /// <summary>
    /// Constructing the instance creates the audio GameObjects immediately.
    /// </summary>
    public soundManager()
    {
        Init();
    }

    /// <summary>
    /// 获取唯一实例
    /// </summary>
    public static new soundManager GetInstance()
    {
        return Singleton<soundManager>.GetInstance();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        //实例化优先记载组件
        GameObject sound = new GameObject("Sound");
        // The one AudioListener lives on this root, which is kept across scene loads; the
        // background and UI objects are parented under it so they are kept too.
        sound.AddComponent<AudioListener>();
        GameObject.DontDestroyOnLoad(sound);

        //设置背景音乐播放器
        GameObject backgroundMusic = new GameObject("BackGroundMusic");
        BackGroundSource = backgroundMusic.AddComponent<AudioSource>();
        BackGroundSource.volume = BGvolume;
        BackGroundSource.pitch = BGpitch;
        BackGroundSource.loop = true;
        backgroundMusic.transform.parent = sound.transform;

        //设置UI音活动播放器
        GameObject uiSound = new GameObject("UISound");
        // All 32 sources are components on the single UISound object, and setting the parent
        // inside the loop reparents that same object under the root each time.
        for (int i = 0; i < UISourceNum; i++)
        {
            AudioSource uiSource = uiSound.AddComponent<AudioSource>();
            uiSource.volume = volume;
            uiSource.pitch = pitch;
            uiSource.loop = false;
            uiSource.transform.parent = sound.transform;
            UISourceList.Add(i, uiSource);
        }
        // Starts the interval that TryClearOutDataClip measures.
        mLastClearAudioClipTime = Time.realtimeSinceStartup;
    }

    public void SetBGMusicVolume(float value)
    {
        // Writes only the source; BGvolume keeps its initial 1.0.
        BackGroundSource.volume = value;
    }
    public void SetSoundVolume(float value)
    {
        // Kept in the field so PlayObjectSound can apply it to object sources started later.
        volume = value;
        for (int i = 0; i < UISourceNum; i++)
        {
            UISourceList[i].volume = value;
        }
    }

    public void StopBgSound()
    {
        BackGroundSource.Stop();
    }

    public void StopAllSound()
    {
        // Each clip is cleared because ResumeAllSound and ResumeBGMusic resume only sources that
        // still hold a clip.
        for (int i = 0; i < UISourceNum; i++)
        {
            UISourceList[i].Stop();

            UISourceList[i].clip = null;
        }
        BackGroundSource.Stop();
        BackGroundSource.clip = null;
    }

    /// <summary>
    /// 暂停音乐，暂停后恢复的接口为 ResumeAllSound
    /// </summary>
    public void PauseAllSound()
    {
        // Only sources that are playing are paused, so stopped ones stay stopped.
        for(int i=0;i<UISourceNum;i++)
        {
            if(UISourceList[i].isPlaying)
            {
                UISourceList[i].Pause();
            }
        }
        BackGroundSource.Pause();
    }

    /// <summary>
    /// 恢复声音
    /// </summary>
    public void ResumeAllSound()
    {
        // Any UI source still holding a clip is unpaused, and sources cleared by a stop are
        // skipped. The background source is started with Play when it has a clip.
        for (int i = 0; i < UISourceNum; i++)
        {
            if (UISourceList[i].clip != null)
            {
                UISourceList[i].UnPause();
            }
        }
        if (BackGroundSource.clip != null)
        {
            BackGroundSource.Play();
        }
    }

    /// <summary>
    /// 清除所有缓存
    /// </summary>
    public void CleanupCache()
    {
        // Only drops the dictionary references; unlike UnLoadSoundCache, it does not destroy the
        // clips.
        SoundCacheList.Clear();
    }

    /// <summary>
    /// 声音打开和关闭
    /// </summary>
    /// <param name="isActive"></param>
    public void SwitchSound(bool isActive)
    {
        // Disabling also clears each clip, so a later ResumeAllSound has nothing to resume, and
        // re-enabling does not bring back earlier sounds. getAnySource skips disabled sources, but
        // indexed slots are still used.
        for (int i = 0; i < UISourceNum; i++)
        {
            UISourceList[i].enabled = isActive;
            UISourceList[i].clip = null;
        }
    }

    /// <summary>
    /// 音乐打开和关闭
    /// </summary>
    /// <param name="isActive"></param>
    public void SwitchMusic(bool isActive)
    {
        // Unlike SwitchSound, this keeps the clip, so ResumeBGMusic can start it again after
        // re-enabling.
        BackGroundSource.enabled = isActive;
    }

    /// <summary>
    /// 播放UI音效
    /// </summary>
    /// <param name="audioname">音源名字</param>
    /// <param name="isloop">是否循环</param>
    /// <param name="sourceIndex">个数的ID，0-UISourceNormal</param>
    public void PlayUISound(string audioname, bool isloop, int sourceIndex = -1)
    {
        // Null or empty names are ignored.
        if (string.IsNullOrEmpty(audioname))
        {
            return;
        }

        AudioClip clip = null;
        AudioSource source = null;

        //获取播放音频源
        if (sourceIndex >= 0 && sourceIndex < UISourceNumNormal)
        {
            // An index from 0 to 27 takes that slot even when it is busy, cutting off its current
            // sound.
            source = UISourceList[sourceIndex];
        }
        else
        {
            // Any other index, including the default -1 and values of 28 and above, takes the
            // first enabled idle slot from 28 to 31.
            source = getAnySource();
        } 
        // When all four on-demand slots are busy or disabled, the sound is dropped.
        if (source == null)
        {
            return;
        }

        //传入AudioMixerGroup参数，从而对音源进行分类，实现分音响播放（假设需求：语音，音乐，声效）
        AudioMixerGroup bgAudioGroup = AudioMixerManager.GetInstance().GetAudioMixerGroup("SFX");//获取组
        // The SFX group is set before either play path, so cached and loaded clips go through the
        // same bus; when the group is missing, the source keeps its previous group.
        if (bgAudioGroup != null)
        {
            source.outputAudioMixerGroup = bgAudioGroup;//赋值组
        }
        else
        {
            Debug.LogWarning("找不到Voice音频混合组，请确保AudioMixer资源配置正确");
        }

        // A cached clip plays at once; otherwise the clip loads asynchronously and SoundCompleted
        // plays it on this source.
        if (SoundCacheList.ContainsKey(audioname))
        {
            clip = SoundCacheList[audioname];
            source.clip = clip;
            source.loop = isloop;
            source.Play();
        }
        else
        {
            GetClip(audioname, SoundType.SOUND_DEFAULT, source, isloop);
        }
    }

    /// <summary>
    /// 暂停UI音效
    /// </summary>
    /// <param name="sourceIndex"></param>
    public void PauseUISound(int sourceIndex)
    {
        // Accepts the whole pool from 0 to 31, wider than PlayUISound's indexed range; other
        // values do nothing.
        if (sourceIndex >= 0 && sourceIndex < UISourceNum)
        {
            AudioSource uiSource = UISourceList[sourceIndex];
            if (uiSource.isPlaying)
            {
                uiSource.Pause();
            }
        }
    }

    /// <summary>
    /// 停止某个UI音效
    /// </summary>
    /// <param name="sourceIndex"></param>
    public void StopUISound(int sourceIndex)
    {
        if (sourceIndex >= 0 && sourceIndex < UISourceNum)
        {
            AudioSource uiSource = UISourceList[sourceIndex];
            // A paused source does not count as playing, so it is not stopped here and keeps its
            // clip.
            if (uiSource.isPlaying)
            {
                uiSource.Stop();
                uiSource.clip = null;
            }
        }
    }

    /// <summary>
    /// 获取任意一个空闲音源，没有空闲音源返回null
    /// </summary>
    private AudioSource getAnySource()
    {
        // Scans only slots 28 to 31 and returns the first that is active, enabled and not playing;
        // a paused slot also counts as not playing, so it can be taken over.
        for (int i = UISourceIdAnyBegin; i < UISourceIdAnyEnd; ++i)
        {
            AudioSource uiSource = UISourceList[i];
            if (uiSource.isActiveAndEnabled && !uiSource.isPlaying)
            {
                return uiSource;
            }
        }

        return null;
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioname"></param>
    /// <param name="isloop"></param>
    public void PlayBGMusic(string audioname, bool isloop)
    {
        AudioMixerGroup bgAudioGroup = AudioMixerManager.GetInstance().GetAudioMixerGroup("BGM");
        if (bgAudioGroup != null)
        {
            BackGroundSource.outputAudioMixerGroup = bgAudioGroup;
        }
        else
        {
            Debug.LogWarning("找不到Voice音频混合组，请确保AudioMixer资源配置正确");
        }
        // Always loads through GetClip as SOUND_BG; background clips never enter the cache, so
        // each call starts a new load.
        GetClip(audioname, SoundType.SOUND_BG, BackGroundSource, isloop);
    }

    public void PauseBGMusic()
    {
        if (BackGroundSource.isPlaying)
        {
            BackGroundSource.Pause();
        }
    }

    public void StopBGMusic()
    {
        // Unity's bool test also treats a destroyed source as missing.
        if (BackGroundSource)
        {
            BackGroundSource.Stop();
            BackGroundSource.clip = null;
        }
    }

    public void ResumeBGMusic()
    {
        // Resumes only while a clip is still assigned, which StopBGMusic and StopAllSound clear.
        if (BackGroundSource.clip)
        {
            BackGroundSource.Play();
        }
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="isloop"></param>
    /// <param name="source"></param>
    private void Play(AudioClip clip, bool isloop, AudioSource source)

    {
        // Returns when the load produced no clip; the loop flag is set before Play so it applies
        // to this playback.
        if (clip == null || source == null)
        {
            return;
        }
        //循环判断
        source.clip = clip;
        source.loop = isloop;
        source.Play();
    }

    /// <summary>
    /// 播放指定对象音效
    /// </summary>
    /// <param name="obj">对象</param>
    /// <param name="audioname">音源名字</param>
    /// <param name="isloop">是否循环</param>
    public void PlayObjectSound(GameObject obj, string audioname, bool isloop)
    {
        // A null name returns here, while an empty one reaches GetClip, which ignores it.
        if (obj == null || audioname == null)
        {
            return;
        }
        // Reuses the object's first AudioSource or adds one, so repeated calls replace whatever
        // that source was playing.
        AudioSource source = obj.GetComponent<AudioSource>();
        AudioClip clip = null;
        if (source == null)
        {
            source = obj.AddComponent<AudioSource>();
        }
        if (SoundCacheList.ContainsKey(audioname))
        {
            clip = SoundCacheList[audioname];
            source.clip = clip;
            source.loop = isloop;
            // Object sources take the current volume set by SetSoundVolume.
            source.volume = volume;
            source.Play();
        }
        else
        {
            GetClip(audioname, SoundType.SOUND_OBJECT, source, isloop);
        }

    }

    /// <summary>
    /// 停止指定对象音效
    /// </summary>
    /// <param name="obj"></param>
    public void StopObjectSound(GameObject obj)
    {
        // Like PauseObjectSound and ResumeObjectSound, this reads the object's first AudioSource
        // and returns if there is none.
        AudioSource source = obj.GetComponent<AudioSource>();
        if (source == null)
        {
            return;
        }
        if (source.isPlaying)
        {
            source.Stop();
            source.clip = null;
        }
    }

    /// <summary>
    /// 暂停指定对象音效
    /// </summary>
    /// <param name="obj"></param>
    public void PauseObjectSound(GameObject obj)
    {
        AudioSource source = obj.GetComponent<AudioSource>();
        if (source == null)
        {
            return;
        }
        if (source.isPlaying)
        {
            source.Pause();
        }
    }

    /// <summary>
    /// 恢复之前暂停的指定对象音效
    /// </summary>
    /// <param name="obj"></param>
    public void ResumeObjectSound(GameObject obj)
    {
        AudioSource source = obj.GetComponent<AudioSource>();
        if (source == null)
        {
            return;
        }
        // A stopped source has had its clip cleared, so only paused sounds resume.
        if (source.clip)
        {
            source.UnPause();
        }
    }

    /// <summary>
    /// 播放指定对象音乐
    /// </summary>
    /// <param name="clip"></param>
    private void PlayObjectSound(AudioClip clip, bool isloop, AudioSource source)
    {
        // The SOUND_OBJECT counterpart of Play, which also applies the shared volume.
        source.clip = clip;
        source.loop = isloop;
        source.volume = volume;
        source.Play();
    }

    public void UnLoadSoundCache()
    {
        // With nothing cached, no source is stopped either.
        if (SoundCacheList.Count == 0)
        {
            return;
        }

        // The background source is stopped and cleared on every run that gets this far, because
        // its clip is not spared below.
        BackGroundSource.Stop();
        BackGroundSource.clip = null;

        // Set of clips still audible on the UI pool; only membership is used.
        Dictionary<AudioClip, bool> currentClips = new Dictionary<AudioClip, bool>();

        for (int i = 0; i < UISourceNum; i++)
        {
            AudioSource us = UISourceList[i];
            // Playing UI sources keep their clip and protect it from destruction. Idle or paused
            // ones are stopped and cleared so no UI source refers to a clip destroyed below.
            if (us.clip != null && us.isPlaying)
            {
                if (!currentClips.ContainsKey(us.clip))
                {
                    currentClips.Add(us.clip, true);
                }
            }
            else
            {
                UISourceList[i].Stop();
                UISourceList[i].clip = null;
            }
        }

        List<string> needClean = new List<string>();
        // Keys are gathered first because a Dictionary cannot be changed while it is being
        // enumerated. DestroyImmediate with true also destroys asset-backed clips, and entries
        // whose clip is already null stay in the dictionary.
        foreach (KeyValuePair<string, AudioClip> kvp in SoundCacheList)
        {
            AudioClip ac = kvp.Value;
            if (ac != null && !currentClips.ContainsKey(ac))
            {
                UnityEngine.Object.DestroyImmediate(kvp.Value, true);
                needClean.Add(kvp.Key);
            }
        }
        foreach (string key in needClean)
        {
            SoundCacheList.Remove(key);
        }

        currentClips.Clear();
    }

    [NoToLua]
    public void ClearSoundCache()
    {
        QLog.Log("[key-path] SoundManager to ClearSoundCache");
        UnLoadSoundCache();
    }

    private void GetClip(string audioname, SoundType type, AudioSource source, bool isloop = false)
    {
        if (string.IsNullOrEmpty(audioname))
        {
            return;
        }

        // Lowercasing makes both the path and the cache key lower case: "UI/Click" becomes the
        // request "sound/ui/click" and the cache key "ui/click".
        audioname = audioname.ToLower();

        // The shared StringBuffer is reset first, so earlier contents never leak into the path.
        CommonConst.StringBuffer.Length = 0;
        CommonConst.StringBuffer.AppendFormat("sound/{0}", audioname);
        string filePath = Util.GetAssetPath(CommonConst.StringBuffer.ToString());

        WWWLoaderBatch.BatchComplete _delegate = SoundCompleted;
        WWWLoaderBatch batchLoader = BatchManager.instance.CreateBatchLoader(_delegate, filePath, null);
        DependentWWWAssetLoader dependentLoader = BatchManager.instance.AddDependentLoaderToBatch(batchLoader, filePath, null, null, AssetPRI.DownloadPRI_Superlative_Sync);
        // The four params must stay in this order (name, type, loop flag, source) because
        // SoundCompleted reads them back by index 0 to 3.
        dependentLoader.MainLoader.assetParams.Clear();
        dependentLoader.MainLoader.assetParams.Add(audioname);
        dependentLoader.MainLoader.assetParams.Add(type);
        dependentLoader.MainLoader.assetParams.Add(isloop);
        dependentLoader.MainLoader.assetParams.Add(source);

        batchLoader.CmpInsertElementToBatch();
    }

    private void SoundCompleted(WWWLoaderBatch batch)
    {
        if (!WWWLoaderBatch.CheckBatchValid(batch))
        {
            return;
        }
        // Only a batch with a single dependent loader is handled; with more, nothing plays.
        if (batch.dependentLoaderQueue.Count > 1)
        {
            //音效播放一个依赖文件
            return;
        }
        DependentWWWAssetLoader dependentLoader = batch.dependentLoaderQueue[0];

        // Reads the params in the order GetClip wrote them; index 0 is the lowercased name, which
        // is also the cache key.
        SoundType visitType = (SoundType)dependentLoader.MainLoader.assetParams[1];
        string path = dependentLoader.MainLoader.assetParams[0].ToString();
        string assetname = string.Empty;
        // The asset is named by the last path segment: "ui/click" loads "click", and "click" loads
        // itself.
        if (!path.Contains("/"))
        {
            assetname = path;
        }
        else
        {
            assetname = path.Substring(path.LastIndexOf('/') + 1);
        }
        AudioClip aud = dependentLoader.MainLoader.Load(assetname) as AudioClip;
        bool loop = (bool)dependentLoader.MainLoader.assetParams[2];
        AudioSource source = dependentLoader.MainLoader.assetParams[3] as AudioSource;
        // The target source can be destroyed while loading, and Unity's bool test catches that
        // case.
        if (!source)
        {
            QLog.LogWarning("Audio Source param is null");
            return;
        }
        switch (visitType)
        {
            case SoundType.SOUND_DEFAULT:
                // When the same name loads twice, the cache keeps the first clip but the newly
                // loaded one still plays.
                if (!SoundCacheList.ContainsKey(path))
                {
                    SoundCacheList.Add(path, aud);
                }
                Play(aud, loop, source);
                break;
            case SoundType.SOUND_OBJECT:
                // Looping object clips are not cached, so each looping request loads again.
                if (!loop && !SoundCacheList.ContainsKey(path))
                {
                    SoundCacheList.Add(path, aud);
                }
                PlayObjectSound(aud, loop, source);
                break;
            // Background clips are never cached.
            case SoundType.SOUND_BG:
                Play(aud, loop, source);
                break;
            default:
                QLog.LogWarning("Sound Type is error");
                break;
        }

        // Decrements the batch's reference count once its clip has been handed out.
        batch.BatchRefCount--;
    }

    private void TryClearOutDataClip()
    {
        float nowTime = Time.realtimeSinceStartup;
        // Runs at most once per cacheTime, 60 seconds of real time, and each pass restarts the
        // interval even when the cache is empty.
        if (nowTime - mLastClearAudioClipTime > cacheTime)
        {
            mLastClearAudioClipTime = nowTime;

            if (SoundCacheList.Count <= 0)
                return;

            List<string> needCleanCache = new List<string>();
            List<string> needRemoveCount = new List<string>();
            // Names at zero or below are removed from the cache without destroying their clips,
            // and the rest are collected for decrement after enumeration ends. Example: a count of
            // 2 becomes 1, then 0, and that name is removed on the third sweep.
            Dictionary<string, int>.Enumerator enumerator = SoundUsedCount.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var kvp = enumerator.Current.Key;
                int count = enumerator.Current.Value;
                if (count <= 0)
                {
                    needCleanCache.Add(kvp);
                    SoundCacheList.Remove(kvp);
                }
                else
                {
                    needRemoveCount.Add(kvp);
                }
            }
            enumerator.Dispose();

            for (int i = 0; i < needCleanCache.Count; ++i)
            {
                SoundUsedCount.Remove(needCleanCache[i]);
            }

            for (int i = 0; i < needRemoveCount.Count; ++i)
            {
                SoundUsedCount[needRemoveCount[i]]--;
            }
        }
    }

    /// <summary>
    /// 播放3d音乐
    /// </summary>
    /// <param name="clipName"></param>
    /// <param name="pos"></param>
    /// <param name="maxDistance"></param>
    /// <param name="minDistance"></param>
    public void Play3DSound(string clipName, Vector3 pos, float maxDistance, float minDistance)
    {
        // Each call creates and plays a new Audio3D for the clip at pos.
        Audio3D audio = new Audio3D(clipName, pos, maxDistance, minDistance);
        audio.Play();
    }

    /// <summary>
    /// 清理所有3d音乐
    /// </summary>
    public void CleanAll3DSound()
    {
        // Destroys the shared root and clears the field, so a second call does nothing while root
        // is null.
        if (Audio3D.root)
        {
            GameObject.Destroy(Audio3D.root);
            Audio3D.root = null;
        }
    }
}
