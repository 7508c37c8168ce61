/*
 * Plays a video from a URL into a render texture and shows it on a UILib.RawImage on the same
 * object. Awake finds the image and allocates a 1600x720 ARGB32 texture. Start runs a coroutine
 * that adds a VideoPlayer (plus an AudioSource when audioSound is set), prepares it, waits frame
 * by frame until it is ready, then binds the texture and starts playback. OnDestroy releases the
 * texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Video;

public class VideoBehaviour : MonoBehaviour
{
    public string videoUrl;
    public bool loopPlay;
    public bool audioSound;

    private VideoPlayer videoPlayer;
    private VideoSource videoSource;
    private AudioSource audioSource;
    private RenderTexture videoTex;

    UILib.RawImage rawImage;

    private void Awake()
    {
        if (rawImage == null)
        {
            rawImage = gameObject.GetComponent<UILib.RawImage>();
        }
        if (videoTex == null)
        {
            // Created only when no texture is set yet, with no depth buffer.
            videoTex = RenderTexture.GetTemporary(1600, 720, 0, RenderTextureFormat.ARGB32);
        }
    }

    void Start()
    {
        // Keeps playback updating while the application is unfocused.
        Application.runInBackground = true;
        StartCoroutine(playVideo());
    }

    IEnumerator playVideo()
    {
        // The player is added at runtime, so every run of this coroutine adds another VideoPlayer
        // component.
        videoPlayer = gameObject.AddComponent<VideoPlayer>();
        videoPlayer.playOnAwake = false;
        videoPlayer.isLooping = loopPlay;

        if (audioSound)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
            // Audio track 0 is routed to the added AudioSource, which stays paused until the video
            // is prepared so sound and picture start together.
            videoPlayer.EnableAudioTrack(0, true);
            videoPlayer.SetTargetAudioSource(0, audioSource);
            audioSource.Pause();
        }
        else
            videoPlayer.audioOutputMode = VideoAudioOutputMode.None;

        videoPlayer.source = VideoSource.Url;
        videoPlayer.url = videoUrl;
        videoPlayer.Prepare();

        // Polls once per frame; the texture is bound only after preparation completes.
        while (!videoPlayer.isPrepared)
        {
            yield return null;
        }

        videoPlayer.targetTexture = videoTex;

        // Without a RawImage the video still plays, but only into the texture.
        if (rawImage != null)
        {
            rawImage.texture = videoPlayer.targetTexture;
        }

        videoPlayer.Play();

        if (audioSound)
        {
            audioSource.Play();
        }
    }

    private void OnDestroy()
    {
        if (videoTex != null)
        {
            videoTex.Release();
            videoTex = null;
        }
    }
}
