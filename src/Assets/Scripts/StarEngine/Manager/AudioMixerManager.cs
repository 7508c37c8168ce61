/*
 * Wraps a single AudioMixer, loaded from Resources when the singleton is constructed, and caches
 * its groups by name. It exposes parameter reads and writes, a 0–1 to dB volume conversion,
 * routing of sources to groups, and snapshot transitions. It also ducks music and effects while a
 * voice plays. OnVoicePlaybackStarted stores the BGM and SFX levels once and fades them to -30 dB
 * over 0.1 s in a coroutine started through xClientProxy. OnVoicePlaybackStopped fades them back
 * and, after 0.2 s, clears the stored flag unless a new voice has started. Only one fade coroutine
 * is tracked at a time.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;
public class AudioMixerManager : Singleton<AudioMixerManager> {
    public AudioMixerManager()
    {
        // Construction loads the mixer right away, so the mixer is ready from the first
        // GetInstance.
        Init();
    }

    public static AudioMixerManager GetInstance()
    {
        return Singleton<AudioMixerManager>.GetInstance();
    }
    
            
    /// <summary>
    /// Stays null when loading fails; methods that touch the mixer check for this and return false
    /// or do nothing.
    /// </summary>
    private AudioMixer audioMixer;
    /// <summary>
    /// These constants are the mixer parameter names passed to SetFloat and GetFloat by the volume
    /// and ducking methods.
    /// </summary>
    public const string MASTER_VOLUME = "MASTER_VOLUME";
    public const string BGM_VOLUME = "BGM_VOLUME";
    public const string SFX_VOLUME = "SFX_VOLUME";
    public const string VOICE_VOLUME = "VOICE_VOLUME";
    
    // 常用路径常量
    private const string DEFAULT_MIXER_PATH = "AudioMixer";
    
    // 缓存的混音组
    private Dictionary<string, AudioMixerGroup> mixerGroups = new Dictionary<string, AudioMixerGroup>();
    
    // 初始化标志
    private bool isInitialized = false;
    
    // 混音效果开关
    private bool isMuteEnabled = true;
    
    // 混音淡入淡出时间
    private const float MUTE_FADE_TIME = 0.1f;
    
    // 混音协程引用
    private Coroutine muteCoroutine;
    
    // 是否正在播放语音
    private bool isVoicePlaying = false;
    
    // 存储原始音量
    private float originalBGMVolume_dB = 0f;
    /// <summary>
    /// These dB levels are captured before the first voice; they are the start point of the mute
    /// fade and the target of the restore fade.
    /// </summary>
    private float originalSFXVolume_dB = 0f;
    /// <summary>
    /// Prevents a second voice that starts mid-duck from overwriting the stored levels with the
    /// ducked -30 dB values.
    /// </summary>
    private bool hasStoredOriginalVolume = false;
    
    private void Init()
    {
        // isInitialized is set even when the mixer fails to load, so later calls return here
        // without trying again.
        if (isInitialized)
        {
            return; // 避免重复初始化
        }
        
        // 加载AudioMixer
        LoadAudioMixer();
        
        // 标记为已初始化
        isInitialized = true;
    }
    
    /// <summary>
    /// 加载AudioMixer
    /// </summary>
    private void LoadAudioMixer()
    {
        // 默认路径: Assets/Resources/AudioMixer.mixer
        audioMixer = Resources.Load<AudioMixer>(DEFAULT_MIXER_PATH);
        if (audioMixer == null)
        {
            QLog.LogWarning($"Failed to load AudioMixer from Resources: {DEFAULT_MIXER_PATH}");
            return;
        }
        
        // 缓存所有混音组
        AudioMixerGroup[] groups = audioMixer.FindMatchingGroups(string.Empty);
        foreach (var group in groups)
        {
            mixerGroups[group.name] = group;
        }
        
        QLog.Log($"AudioMixer loaded successfully with {mixerGroups.Count} mixer groups");
    }
    
    /// <summary>
    /// 获取AudioMixer
    /// </summary>
    /// <returns>AudioMixer实例</returns>
    public AudioMixer GetAudioMixer()
    {
        return audioMixer;
    }
    
    /// <summary>
    /// 获取特定的AudioMixerGroup
    /// </summary>
    /// <param name="groupName">组名</param>
    /// <returns>AudioMixerGroup实例，如果不存在则返回null</returns>
    public AudioMixerGroup GetAudioMixerGroup(string groupName)
    {
        // An unknown name logs a warning and returns null instead of throwing.
        if (mixerGroups.ContainsKey(groupName))
        {
            return mixerGroups[groupName];
        }
        
        QLog.LogWarning($"AudioMixerGroup not found: {groupName}");
        return null;
    }
    
    /// <summary>
    /// 设置混音参数值
    /// </summary>
    /// <param name="paramName">参数名</param>
    /// <param name="value">参数值</param>
    /// <returns>是否设置成功</returns>
    public bool SetFloat(string paramName, float value)
    {
        if (audioMixer == null)
        {
            return false;
        }
        
        // Returns Unity's result, which is false when the name is not an exposed parameter.
        return audioMixer.SetFloat(paramName, value);
    }
    
    /// <summary>
    /// 获取混音参数值
    /// </summary>
    /// <param name="paramName">参数名</param>
    /// <param name="value">参数值</param>
    /// <returns>是否获取成功</returns>
    public bool GetFloat(string paramName, out float value)
    {
        if (audioMixer == null)
        {
            // The out value must be assigned on every path, so it is set to 0 when there is no
            // mixer.
            value = 0f;
            return false;
        }
        
        return audioMixer.GetFloat(paramName, out value);
    }
    
    /// <summary>
    /// 设置特定混音组的音量（dB）
    /// </summary>
    /// <param name="paramName">参数名，如 "MasterVolume", "MusicVolume", "SFXVolume" 等</param>
    /// <param name="volume">音量 0-1</param>
    /// <returns>是否设置成功</returns>
    public bool SetVolume(string paramName, float volume)
    {
        if (audioMixer == null)
        {
            return false;
        }
        
        // 将音量 0-1 转换为 dB 值
        float volume_dB = volume > 0 ? 20 * Mathf.Log10(volume) : -80f;
        
        return audioMixer.SetFloat(paramName, volume_dB);
    }
    
    /// <summary>
    /// 设置主音量
    /// </summary>
    /// <param name="volume">音量 0-1</param>
    public void SetMasterVolume(float volume)
    {
        SetVolume(MASTER_VOLUME, volume);
    }
    
    /// <summary>
    /// 设置背景音乐音量
    /// </summary>
    /// <param name="volume">音量 0-1</param>
    public void SetBGMVolume(float volume)
    {
        SetVolume(BGM_VOLUME, volume);
    }
    
    /// <summary>
    /// 设置音效音量
    /// </summary>
    /// <param name="volume">音量 0-1</param>
    public void SetSFXVolume(float volume)
    {
        SetVolume(SFX_VOLUME, volume);
    }
    
    /// <summary>
    /// 设置语音音量
    /// </summary>
    /// <param name="volume">音量 0-1</param>
    public void SetVoiceVolume(float volume)
    {
        SetVolume(VOICE_VOLUME, volume);
    }
    
    /// <summary>
    /// 设置音频源到指定混音组
    /// </summary>
    /// <param name="source">音频源</param>
    /// <param name="groupName">混音组名</param>
    /// <returns>是否设置成功</returns>
    public bool SetAudioSourceToGroup(AudioSource source, string groupName)
    {
        // A null source or an unknown group leaves the source's output unchanged and returns
        // false.
        if (source == null || !mixerGroups.ContainsKey(groupName))
        {
            return false;
        }
        
        source.outputAudioMixerGroup = mixerGroups[groupName];
        return true;
    }
    
    /// <summary>
    /// 执行混音快照
    /// </summary>
    /// <param name="snapshotName">快照名</param>
    /// <param name="timeToReach">过渡时间</param>
    /// <returns>是否执行成功</returns>
    public bool TransitionToSnapshot(string snapshotName, float timeToReach)
    {
        if (audioMixer == null)
        {
            return false;
        }
        
        AudioMixerSnapshot snapshot = audioMixer.FindSnapshot(snapshotName);
        // A missing snapshot logs a warning and returns false without a transition.
        if (snapshot == null)
        {
            QLog.LogWarning($"AudioMixer snapshot not found: {snapshotName}");
            return false;
        }
        
        snapshot.TransitionTo(timeToReach);
        return true;
    }
    
    /// <summary>
    /// 设置混音效果开关
    /// </summary>
    public void SetMuteEnabled(bool enabled)
    {
        isMuteEnabled = enabled;
        
        // 如果禁用混音效果，立即停止所有混音效果并恢复音量
        if (!enabled && isVoicePlaying)
        {
            RestoreOriginalBGMVolume();
        }
    }
    
    /// <summary>
    /// 当语音开始播放时调用
    /// </summary>
    public void OnVoicePlaybackStarted()
    {
        // When ducking is disabled or there is no mixer, nothing is stored, flagged or faded.
        if (!isMuteEnabled || audioMixer == null)
        {
            return;
        }
        
        // 存储播放语音前的原始音量
        if (!hasStoredOriginalVolume)
        {
            StoreBGMVolume();
            hasStoredOriginalVolume = true;
        }
        
        isVoicePlaying = true;
        
        // 停止之前的混音协程
        if (muteCoroutine != null)
        {
            xClientProxy.StopCoroutineFunc(muteCoroutine);
        }
        
        // 开始平滑混音调整
        muteCoroutine = xClientProxy.StartCoroutineFunc(MuteOtherSound());
    }
    
    /// <summary>
    /// 当语音停止播放时调用
    /// </summary>
    public void OnVoicePlaybackStopped()
    {
        // A stop is ignored unless a start was accepted, so unmatched calls do nothing.
        if (!isMuteEnabled || !isVoicePlaying || audioMixer == null)
        {
            return;
        }
        
        isVoicePlaying = false;
        
        // 停止之前的混音协程
        if (muteCoroutine != null)
        {
            xClientProxy.StopCoroutineFunc(muteCoroutine);
        }
        
        // 开始恢复原始音量的平滑调整
        muteCoroutine = xClientProxy.StartCoroutineFunc(RestoreSound());
        
        // 延迟一段时间后重置存储标志，确保音量恢复完成
        xClientProxy.StartCoroutineFunc(ResetVolumeStorageFlag());
    }
    
    /// <summary>
    /// 延迟重置音量存储标志
    /// </summary>
    private IEnumerator ResetVolumeStorageFlag()
    {
        // 0.2 s is longer than the 0.1 s MUTE_FADE_TIME, so the restore fade has finished before
        // the flag is cleared.
        yield return new WaitForSeconds(0.2f);
        
        // 只有在没有新的语音播放时才重置标志
        if (!isVoicePlaying)
        {
            hasStoredOriginalVolume = false;
            QLog.Log("Reset volume storage flag");
        }
    }
    
    /// <summary>
    /// 存储当前BGM音量
    /// </summary>
    private void StoreBGMVolume()
    {
        // Both levels are read from the mixer as they are now; the bool results of GetFloat are
        // ignored.
        GetFloat(BGM_VOLUME,out originalBGMVolume_dB);
        GetFloat(SFX_VOLUME,out originalSFXVolume_dB);
        QLog.Log($"Stored original BGM volume: {originalBGMVolume_dB}dB");
        QLog.Log($"Stored original SFX volume: {originalSFXVolume_dB}dB");
    }
    
    /// <summary>
    /// 恢复BGM原始音量
    /// </summary>
    private void RestoreOriginalBGMVolume()
    {
        SetFloat(BGM_VOLUME, originalBGMVolume_dB);
        SetFloat(SFX_VOLUME, originalSFXVolume_dB);
        QLog.Log($"Restored original BGM volume: {originalBGMVolume_dB}dB");
        QLog.Log($"Restored original SFX volume: {originalSFXVolume_dB}dB");
    }
    
    /// <summary>
    /// 平滑混音协程
    /// </summary>
    private IEnumerator MuteOtherSound()
    {
        // The fade is driven by elapsed time rather than frame count, so its length does not
        // depend on frame rate.
        float startTime = Time.time;
        float endTime = startTime + MUTE_FADE_TIME;
        
        // 使用存储的原始音量作为起始点
        float currentBGMVolume_dB = originalBGMVolume_dB;
        float currentSFXVolume_dB = originalSFXVolume_dB;
        float targetBGMVolume_dB = -30f;
        float targetSFXVolume_dB = -30f;
        
        QLog.Log($"Muting BGM from {currentBGMVolume_dB}dB to {targetBGMVolume_dB}dB");
        
        while (Time.time < endTime)
        {
            // For example, starting at 10.00 s, a frame at 10.05 s gives t = 0.5, and BGM at 0 dB
            // goes to -15 dB; Mathf.Lerp clamps t to the range 0–1.
            float t = (Time.time - startTime) / MUTE_FADE_TIME;
            // 平滑过渡到目标混音音量
            float bgmLerpedVolume_dB = Mathf.Lerp(currentBGMVolume_dB, targetBGMVolume_dB, t);
            float sfxLerpedVolume_dB = Mathf.Lerp(currentSFXVolume_dB, targetSFXVolume_dB, t);
            
            // 设置混音参数
            SetFloat(BGM_VOLUME, bgmLerpedVolume_dB);
            SetFloat(SFX_VOLUME, sfxLerpedVolume_dB);
            
            // One step is applied per frame until the fade time has passed.
            yield return null;
        }
        
        // 确保最终设置为目标值
        SetFloat(BGM_VOLUME, targetBGMVolume_dB);
        SetFloat(SFX_VOLUME, targetSFXVolume_dB);
        
    }
    
    /// <summary>
    /// 恢复音量协程
    /// </summary>
    private IEnumerator RestoreSound()
    {
        float startTime = Time.time;
        float endTime = startTime + MUTE_FADE_TIME;
        
        // 获取当前BGM音量（dB）
        float currentBGMVolume_dB;
        // The fade starts from the mixer's current level, so a restore that interrupts a
        // half-finished duck continues from there, for example from -15 dB back to 0 dB.
        GetFloat(BGM_VOLUME, out currentBGMVolume_dB);
        float currentSFXVolume_dB;
        GetFloat(SFX_VOLUME, out currentSFXVolume_dB);
        
        QLog.Log($"Restoring BGM from {currentBGMVolume_dB}dB to {originalBGMVolume_dB}dB");
        QLog.Log($"Restoring SFX from {currentSFXVolume_dB}dB to {originalSFXVolume_dB}dB");
        
        while (Time.time < endTime)
        {
            float t = (Time.time - startTime) / MUTE_FADE_TIME;
            // 平滑过渡到原始音量
            float bgmLerpedVolume_dB = Mathf.Lerp(currentBGMVolume_dB, originalBGMVolume_dB, t);
            float sfxLerpedVolume_dB = Mathf.Lerp(currentSFXVolume_dB, originalSFXVolume_dB, t);
            
            // 设置混音参数
            SetFloat(BGM_VOLUME, bgmLerpedVolume_dB);
            SetFloat(SFX_VOLUME, sfxLerpedVolume_dB);
            
            yield return null;
        }
        
        // 确保最终设置为原始值
        SetFloat(BGM_VOLUME, originalBGMVolume_dB);
        SetFloat(SFX_VOLUME, originalSFXVolume_dB);

    }
}
