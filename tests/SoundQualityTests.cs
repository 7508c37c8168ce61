// Sound, mixer, video, quality and device settings, performance statistics, LogAgent and CommandLineParser.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using StatManager;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// Each test begins with TestWorld.Reset, and the helpers rebuild the singletons they touch, so no
/// test sees sound, mixer or resource state left by another.
/// </summary>
public class SoundQualityTests
{
    // Sound bundles (engine stand-in format, one AudioClip each) where ResService finds them: listed in local_res.json.
    static void WriteSoundBundles(params string[] names)
    {
        // Each name becomes a bundle file at the asset path of "sound/" plus the name, holding one
        // AudioClip. Every path is then listed in local_res.json at version 1, and ResService is
        // rebuilt so the list just written is the one in use.
        StringBuilder json = new StringBuilder("{");
        foreach (string name in names)
        {
            string path = Util.GetAssetPath("sound/" + name);
            string file = Path.Combine(TestWorld.StreamingAssets, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The body's second line names the clip by the last path segment: "ui/click" gives
            // "click". A name without '/' is used whole, because LastIndexOf returns -1 and
            // Substring(0) keeps everything.
            File.WriteAllText(file, "UnityStandInBundle\nAudioClip\t" + name.Substring(name.LastIndexOf('/') + 1) + "\n");
            // The builder starts as "{", so a length above 1 means an entry is already in it and a
            // comma must come first.
            json.Append(json.Length > 1 ? "," : "").Append("\"" + path + "\":{\"version\":1,\"md5\":\"0\"}");
        }
        string list = Path.Combine(TestWorld.StreamingAssets, "pack/rawpack/local_res.json");
        Directory.CreateDirectory(Path.GetDirectoryName(list));
        File.WriteAllText(list, json.Append("}").ToString());
        // infox carries the bundle offset read by AssetBundleConfig.Init on the next line, so it
        // has to exist before that call.
        File.WriteAllText(Path.Combine(TestWorld.StreamingAssets, "infox"), "{\"offset\":\"0\",\"t\":\"1\",\"size\":\"0\"}");
        AssetBundleConfig.Init(); // as xClientProxy.Awake does: bundles start at offset 0
        // Destroying the singleton first makes GetInstance build a new ResService, and Reset runs
        // on it, so no instance from a previous test keeps state built from other files.
        Singleton<ResService>.DestroyInstance();
        Singleton<ResService>.GetInstance().Reset();
    }

    // The game's mixer asset, Resources/AudioMixer (see the mixer stand-in for the format).
    static void WriteMixer()
    {
        // The mixer has three groups under Master, two snapshots and four exposed volume
        // parameters, all at 0 dB. The tests look groups up by their last segment, such as "BGM".
        Directory.CreateDirectory(Path.Combine(TestWorld.Root, "Resources"));
        File.WriteAllText(Path.Combine(TestWorld.Root, "Resources/AudioMixer.mixer"),
            "group\tMaster/BGM\ngroup\tMaster/SFX\ngroup\tMaster/VOICE\nsnapshot\tNormal\nsnapshot\tBattle\n" +
            "exposed\tMASTER_VOLUME\t0\nexposed\tBGM_VOLUME\t0\nexposed\tSFX_VOLUME\t0\nexposed\tVOICE_VOLUME\t0\n");
        // The next GetInstance builds a new manager, so the mixer just written is the one it uses
        // rather than one kept from an earlier test.
        Singleton<AudioMixerManager>.DestroyInstance();
    }

    static soundManager FreshSoundManager()
    {
        // A new soundManager for each test, so volume, mute and cached clips from another test
        // don't carry over. The tests then find its "BackGroundMusic" and "UISound" objects by
        // name.
        Singleton<soundManager>.DestroyInstance();
        return soundManager.GetInstance();
    }

    // The game's Lua calling the sound, mixer, FPS and log managers.
    static object[] Lua(string chunk)
    {
        // Runs the chunk in the shared Lua state and hands back whatever the chunk returns, in
        // order, as an object array.
        return TestWorld.Lua().lua.DoString(chunk);
    }

    // Frames as the game runs them: xClientProxy.LateUpdate ticks BatchManager, which hands finished batches on.
    static void LoaderFrames(int n)
    {
        // Each frame is followed by BatchLateTick, so a bundle load finished in that frame is
        // handed on before the next one. The tests give three or four rounds for a load to end up
        // playing.
        for (int i = 0; i < n; i++)
        {
            TestWorld.Frames(1);
            TestWorld.BatchLateTick();
        }
    }

    static float Db(string param)
    {
        float v;
        // Reads an exposed mixer parameter in dB; a false result from GetFloat fails the test with
        // the parameter's name as the message.
        Assert.True(AudioMixerManager.GetInstance().GetFloat(param, out v), param);
        return v;
    }

    /// <summary>
    /// PlayUISound is given 'UI/Click' with source index 3, and the bundle written as "ui/click"
    /// ends up on the fourth of the 32 UISound sources, routed to SFX. The music goes to the BGM
    /// group and loops.
    /// </summary>
    [Fact]
    public void BackgroundMusicAndPooledUISoundsPlayTheirBundlesWithVolumeAndMute()
    {
        TestWorld.Reset();
        WriteMixer();
        WriteSoundBundles("scene/loading_music", "ui/click");
        FreshSoundManager();
        Lua("soundManager.GetInstance():PlayBGMusic('scene/loading_music', true) soundManager.GetInstance():PlayUISound('UI/Click', false, 3)");
        LoaderFrames(3);

        AudioSource bg = GameObject.Find("BackGroundMusic").GetComponent<AudioSource>();
        Assert.Equal("loading_music", bg.clip.name);
        Assert.True(bg.isPlaying && bg.loop);
        Assert.Equal("BGM", bg.outputAudioMixerGroup.name);
        AudioSource[] ui = GameObject.Find("UISound").GetComponents<AudioSource>();
        Assert.Equal(32, ui.Length);
        Assert.Equal("click", ui[3].clip.name);
        Assert.Equal("SFX", ui[3].outputAudioMixerGroup.name);

        // the clip is cached under its lower-case name: a second play starts at once, on a free "any" source
        Lua("soundManager.GetInstance():PlayUISound('ui/click', true)");
        Assert.Same(ui[3].clip, ui[28].clip);
        Assert.True(ui[28].isPlaying);

        // Volumes go straight onto the sources: 0.25 for music and 0.5 for every UI source.
        // Switching music off disables its source, and switching sound off disables each UI source
        // and clears its clip.
        Lua("local s = soundManager.GetInstance() s:SetBGMusicVolume(0.25) s:SetSoundVolume(0.5) s:SwitchMusic(false) s:SwitchSound(false)");
        Assert.Equal(0.25f, bg.volume);
        Assert.All(ui, s => Assert.Equal(0.5f, s.volume));
        Assert.False(bg.enabled);
        Assert.All(ui, s => Assert.False(s.enabled || s.clip != null));

        // Pause and resume reach the music source too. StopBGMusic drops its clip rather than only
        // stopping it.
        Lua("soundManager.GetInstance():PauseAllSound()");
        Assert.False(bg.isPlaying);
        Lua("soundManager.GetInstance():ResumeAllSound()");
        Assert.True(bg.isPlaying);
        Lua("soundManager.GetInstance():StopBGMusic()");
        Assert.Null(bg.clip);
    }

    /// <summary>
    /// PlayObjectSound puts an AudioSource on the given object itself. Play3DSound makes a child of
    /// Audio3D.root named after the sound's path, placed at the given position, with the two
    /// numbers as max and min distance.
    /// </summary>
    [Fact]
    public void ObjectAndPositionalSoundsLoadTheirBundles()
    {
        TestWorld.Reset();
        WriteSoundBundles("skill/hit", "env/wind");
        FreshSoundManager();
        GameObject monster = new GameObject("monster");
        Lua("local s = soundManager.GetInstance() s:PlayObjectSound(UnityEngine.GameObject.Find('monster'), 'skill/hit', false) s:Play3DSound('env/wind', { x = 4, y = 0, z = 0 }, 30, 2)");
        LoaderFrames(4);

        AudioSource own = monster.GetComponent<AudioSource>();
        Assert.Equal("hit", own.clip.name);
        Assert.False(own.loop);

        // The 3D sound is the root's first child. z is 0 here, so the depth flip checked in a
        // later test does not show.
        Transform wind = Audio3D.root.transform.GetChild(0);
        Assert.Equal("env/wind", wind.name);
        AudioSource source = wind.GetComponent<AudioSource>();
        Assert.Equal("wind", source.clip.name);
        Assert.Equal(new Vector3(4f, 0f, 0f), wind.position);
        // The sound is fully 3D (spatialBlend 1), uses linear rolloff between 2 and 30, and loops;
        // the last argument 2 is the min distance, not a loop flag.
        Assert.Equal(1f, source.spatialBlend);
        Assert.Equal(30f, source.maxDistance);
        Assert.Equal(2f, source.minDistance);
        Assert.Equal(AudioRolloffMode.Linear, source.rolloffMode);
        Assert.True(source.isPlaying && source.loop);

        // CleanAll3DSound removes the root itself. The frame lets the destroy take effect, after
        // which the engine's null comparison makes the root equal null.
        Lua("soundManager.GetInstance():StopObjectSound(UnityEngine.GameObject.Find('monster')) soundManager.GetInstance():CleanAll3DSound()");
        TestWorld.Frames(1);
        Assert.True(Audio3D.root == null);
    }

    /// <summary>
    /// A sound whose bundle is not listed leaves the music source without a clip and not playing.
    /// </summary>
    [Fact]
    public void MissingSoundBundleLeavesTheSourceSilent()
    {
        TestWorld.Reset();
        WriteSoundBundles("ui/click");
        FreshSoundManager();
        Lua("soundManager.GetInstance():PlayBGMusic('scene/nothing', true)");
        LoaderFrames(3);
        AudioSource bg = GameObject.Find("BackGroundMusic").GetComponent<AudioSource>();
        Assert.Null(bg.clip);
        Assert.False(bg.isPlaying);
    }

    /// <summary>
    /// The exposed volumes take a 0 to 1 level and store decibels. 0.5 gives 20·log10(0.5) ≈
    /// -6.0206 dB, 1 gives 0 dB, and 0 gives the -80 dB floor instead of minus infinity.
    /// </summary>
    [Fact]
    public void MixerGroupsVolumesAndSnapshots()
    {
        TestWorld.Reset();
        WriteMixer();
        AudioMixerManager mixer = AudioMixerManager.GetInstance();
        // An unknown group name gives null rather than an error.
        Assert.Equal("VOICE", mixer.GetAudioMixerGroup("VOICE").name);
        Assert.Null(mixer.GetAudioMixerGroup("Ambient"));
        AudioSource voice = new GameObject("voice").AddComponent<AudioSource>();
        object[] r = Lua(@"local m = AudioMixerManager.GetInstance()
            local grouped = m:SetAudioSourceToGroup(UnityEngine.GameObject.Find('voice'):GetComponent('AudioSource'), 'VOICE')
            m:SetBGMVolume(0.5) m:SetMasterVolume(0) m:SetVoiceVolume(1)
            return grouped, m:SetVolume('NOT_EXPOSED', 1), m:TransitionToSnapshot('Battle', 0.5), m:TransitionToSnapshot('Calm', 0.5)");
        // SetAudioSourceToGroup returns true once the source is routed. SetVolume is false for a
        // name the mixer does not expose, and TransitionToSnapshot is false for a snapshot it does
        // not hold, leaving Battle as the current one.
        Assert.Equal(new object[] { true, false, true, false }, r);
        Assert.Same(mixer.GetAudioMixerGroup("VOICE"), voice.outputAudioMixerGroup);
        Assert.Equal(-6.0206f, Db(AudioMixerManager.BGM_VOLUME), 3);
        Assert.Equal(-80f, Db(AudioMixerManager.MASTER_VOLUME));
        Assert.Equal(0f, Db(AudioMixerManager.VOICE_VOLUME));
        Assert.Equal("Battle", mixer.GetAudioMixer().currentSnapshot.name);
    }

    /// <summary>
    /// Each frame advances 0.02 s. A voice start fades BGM and SFX together down to -30 dB: partway
    /// after 3 frames (0.06 s) and fully after 8 frames (0.16 s). A voice stop brings them back
    /// within 15 frames to where they stood: BGM to the -6.0206 dB set by SetBGMVolume(0.5), and
    /// SFX to 0 dB.
    /// </summary>
    [Fact]
    public void VoiceDucksBgmAndSfxWithAFadeAndRestoresThem()
    {
        TestWorld.Reset();
        WriteMixer();
        Time.captureDeltaTime = 0.02f;
        new GameObject("client").AddComponent<xClientProxy>().enabled = false; // its Awake makes it the coroutine host
        Lua("AudioMixerManager.GetInstance():SetBGMVolume(0.5) AudioMixerManager.GetInstance():OnVoicePlaybackStarted()");
        TestWorld.Frames(3);
        float bgm = Db(AudioMixerManager.BGM_VOLUME), sfx = Db(AudioMixerManager.SFX_VOLUME);
        Assert.True(bgm < -6.1f && bgm > -30f, "BGM fades: " + bgm);
        Assert.True(sfx < 0f && sfx > -30f, "SFX fades with it: " + sfx);
        TestWorld.Frames(5);
        Assert.Equal(-30f, Db(AudioMixerManager.BGM_VOLUME));
        Assert.Equal(-30f, Db(AudioMixerManager.SFX_VOLUME));

        Lua("AudioMixerManager.GetInstance():OnVoicePlaybackStopped()");
        TestWorld.Frames(15);
        Assert.Equal(-6.0206f, Db(AudioMixerManager.BGM_VOLUME), 3);
        Assert.Equal(0f, Db(AudioMixerManager.SFX_VOLUME));

        // With mute disabled, a voice start leaves BGM at its set level.
        Lua("AudioMixerManager.GetInstance():SetMuteEnabled(false) AudioMixerManager.GetInstance():OnVoicePlaybackStarted()");
        TestWorld.Frames(8);
        Assert.Equal(-6.0206f, Db(AudioMixerManager.BGM_VOLUME), 3);
    }

    /// <summary>
    /// VideoBehaviour makes its VideoPlayer in the first frame, so the end handler can only be
    /// attached after it. Within four more frames the url is passed on and the RawImage shows a
    /// 1600 by 720 RenderTexture. With audioSound set, the sound goes to the object's own
    /// AudioSource.
    /// </summary>
    [Fact]
    public void VideoPlaysItsUrlIntoTheRawImageAndReportsItsEnd()
    {
        TestWorld.Reset();
        GameObject go = new GameObject("intro");
        UILib.RawImage image = go.AddComponent<UILib.RawImage>();
        VideoBehaviour video = go.AddComponent<VideoBehaviour>();
        video.videoUrl = "file://" + TestWorld.StreamingAssets + "/video/intro.mp4";
        video.audioSound = true;
        TestWorld.Frames(1);
        VideoPlayer player = go.GetComponent<VideoPlayer>();
        int ends = 0;
        player.loopPointReached += p => ends++;
        TestWorld.Frames(4);

        Assert.Equal(video.videoUrl, player.url);
        RenderTexture target = Assert.IsType<RenderTexture>(image.texture);
        Assert.Equal(1600, target.width);
        Assert.Equal(720, target.height);
        Assert.Same(go.GetComponent<AudioSource>(), player.GetTargetAudioSource(0));
        Assert.Equal(1, ends); // the stand-in cannot decode a url's length: the video ends once it has started
    }

    /// <summary>
    /// QualityInfo fields the script leaves unset keep their defaults. The monster layer is set to
    /// 25, but the fighting-hide-effect layer is not and comes out at 20. Player level 1 is Medium,
    /// which puts QualitySettings at level 2, and the scene material count per frame reads 2.
    /// </summary>
    [Fact]
    public void QualityPresetFromLuaSetsCameraDistancesAndDeviceFacts()
    {
        TestWorld.Reset();
        GameObject camGo = new GameObject("Main Camera");
        camGo.tag = "MainCamera";
        Camera cam = camGo.AddComponent<Camera>();
        object[] r = TestWorld.Lua().lua.DoString(@"
            HardWareQuality.Init()
            local m = HardWareQuality.QualityInfo.New()
            m.mCameraClipFar = 90
            m.mMonsterLayerCullDistance = 25
            m.mGCWeightThreshold = 300
            HardWareQuality.SetMediumQualityInfo(m)
            HardWareQuality.SetFirstQualityLevel(5)
            HardWareQuality.SetPlayerQualityLevel(1)
            return HardWareQuality.processorCount, HardWareQuality.cpuCores, HardWareQuality.GetGCWeightThreshold(), HardWareQuality.GetDeviceHareWareInfo()");
        try
        {
            Assert.Equal(SystemInfo.processorCount, System.Convert.ToInt32(r[0]));
            Assert.Equal(SystemInfo.processorCount, System.Convert.ToInt32(r[1]));
            Assert.Equal(300, System.Convert.ToInt32(r[2]));
            // The returned text holds "devcieModel = " followed by SystemInfo.deviceModel.
            Assert.Contains("devcieModel = " + SystemInfo.deviceModel, (string)r[3]);
            Assert.Equal(HardWareQuality.QualityLevelType.High, HardWareQuality.GetFirstQualityLevel()); // 5 is clamped
            Assert.Equal(HardWareQuality.QualityLevelType.Medium, HardWareQuality.GetPlayerQualityLevel());
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal(90f, cam.farClipPlane);
            Assert.Equal(25f, cam.layerCullDistances[CommonConst.MonsterLayer]);
            Assert.Equal(20f, cam.layerCullDistances[CommonConst.FightingHideEffectLayer]);
            Assert.Equal(2, HardWareQuality.GetParseSceneMatCntPerFrame());
        }
        finally
        {
            // HardWareQuality's medium preset is static, so a default one is put back for the
            // tests that follow, even when an assert fails.
            HardWareQuality.SetMediumQualityInfo(new HardWareQuality.QualityInfo());
        }
    }

    // SmoothModule measures frames per real second, as xClientProxy.Update calls it, and judges every 15 s.
    [Fact]
    public void LowFrameRateSwitchesQualityDownAfterItsWindow()
    {
        TestWorld.Reset();
        GameObject camGo = new GameObject("Main Camera");
        camGo.tag = "MainCamera";
        Camera cam = camGo.AddComponent<Camera>();
        HardWareQuality.SetMediumQualityInfo(new HardWareQuality.QualityInfo { mCameraClipFar = 70f });
        HardWareQuality.SetFirstQualityLevel((int)HardWareQuality.QualityLevelType.High);
        HardWareQuality.SetPlayerQualityLevel((int)HardWareQuality.QualityLevelType.High);
        TerrainHelper.changingScenetimeDelayFlag = false; // no scene is being loaded
        Singleton<SmoothModule>.DestroyInstance();
        SmoothModule smooth = SmoothModule.GetInstance();
        Lua("SmoothModule.GetInstance():SetSmoothFpsConfig(40, 5)"); // about 20 fps below: medium
        try
        {
            // The loops wait on realtimeSinceStartup rather than frame counts, since the module
            // measures real seconds.
            while (Time.realtimeSinceStartup < 14.5f)
            {
                TestWorld.Frames(1);
                smooth.OnUpdate();
                System.Threading.Thread.Sleep(45);
            }
            Assert.Equal(HardWareQuality.QualityLevelType.High, HardWareQuality.GetPlayerQualityLevel());
            while (Time.realtimeSinceStartup < 16.5f)
            {
                TestWorld.Frames(1);
                smooth.OnUpdate();
                System.Threading.Thread.Sleep(45);
            }
            Assert.Equal((int)SmoothModule.SmoothLevel.SMedium, smooth.GetSmoothLevel());
            Assert.Equal(HardWareQuality.QualityLevelType.Medium, HardWareQuality.GetPlayerQualityLevel());
            Assert.Equal(70f, cam.farClipPlane);
        }
        finally
        {
            HardWareQuality.SetMediumQualityInfo(new HardWareQuality.QualityInfo());
            // The module is destroyed so its measuring window doesn't carry into other tests.
            Singleton<SmoothModule>.DestroyInstance();
        }
    }

    /// <summary>
    /// Nested StartMarkTime calls on one id count as a single call: after two starts and two ends,
    /// start_count is back at 0 and the id's one sample has a frame average of 1. Lua marks are
    /// stored under their id plus 90000000, so 7 becomes 90000007.
    /// </summary>
    [Fact]
    public void PerformanceSamplesAndLogFromLua()
    {
        TestWorld.Reset();
        List<string> log = new List<string>();
        Application.LogCallback keep = (c, st, t) => log.Add(c);
        Application.logMessageReceived += keep;
        // The performance log level and both statistics flags are static; they are on for the Lua
        // calls and put back in finally.
        QLog.OpenLog(QLog.LEVEL_PERFORMANCE);
        PerformanceModule.fame_static_flag = true;
        PerformanceModule.mem_static_flag = true;
        Directory.CreateDirectory(Path.Combine(TestWorld.Root, "Resources"));
        // Sixteen zero bytes stand in the png's place; the test only needs Resources.Load to give
        // back some texture, which the next assert checks.
        File.WriteAllBytes(Path.Combine(TestWorld.Root, "Resources/ui_bg.png"), new byte[16]);
        Texture2D bg = Resources.Load<Texture2D>("ui_bg"); // a loaded texture for the texture statistics
        Assert.NotNull(bg);
        try
        {
            object[] r = TestWorld.Lua().lua.DoString(@"
                local p = StatManager.PerformanceModule.Instance
                p:StartMarkTime(12000000, 'script', 0)
                p:StartMarkTime(12000000, 'script', 0)
                p:EndMarkTime(12000000)
                p:EndMarkTime(12000000)
                p:StartLuaMarkTime(7, 'ui_update')
                p:EndLuaMarkTime(7)
                p:ProccessMemMark('enter scene')
                local lua, tex = p:GetLuaCount(), p:StatTextureMem()
                p:PrintLog(true)
                return lua, tex");
            Assert.True(System.Convert.ToInt32(r[0]) > 0, "Lua memory in KB");
            Assert.True(System.Convert.ToSingle(r[1]) > 0f, "texture memory");
            System.GC.KeepAlive(bg); // held weakly by the engine, as an unused asset
            Dictionary<int, TimeMarkInfo> marks = PerformanceModule.Instance.GetTimeMarkInfo();
            Assert.Equal("script", marks[12000000].mark_name);
            Assert.Equal(0, marks[12000000].start_count); // nested marks count as one call
            Assert.Single(marks[12000000].sil);
            Assert.Equal(1, marks[12000000].sil[0].frame_call_count_ave); // the frame's call was folded in
            Assert.Equal("ui_update", marks[90000007].mark_name);
            // Each expected log line is found by a prefix or fragment, so other lines and the
            // order they come in don't matter.
            Assert.Contains(log, l => l.StartsWith("[sMemMark] enter scene"));
            Assert.Contains(log, l => l.StartsWith("Unity|Lua:"));
            Assert.Contains(log, l => l.StartsWith("[CPU]") && l.Contains("ui_update"));
            Assert.Contains(log, l => l.Contains("**********memory_monitor"));
            Assert.Contains(log, l => l.TrimStart().StartsWith("total_texture"));
        }
        finally
        {
            Application.logMessageReceived -= keep;
            PerformanceModule.fame_static_flag = false;
            PerformanceModule.mem_static_flag = false;
            QLog.OpenLog(QLog.LEVEL_LOG);
        }
    }

    /// <summary>
    /// print takes a level, an optional second number and a message; without the number it writes
    /// 0. So (2, 'connected') becomes "[net] 2/0 connected" and (3, 7, 'packet 12') becomes "[net]
    /// 3/7 packet 12". The path sits in Lua long brackets so backslashes in it are not read as
    /// escapes.
    /// </summary>
    [Fact]
    public void LogAgentWritesItsCategoryFile()
    {
        TestWorld.Reset();
        string file = Path.Combine(TestWorld.PersistentData, "log/net.log");
        LogAgent agent = (LogAgent)Lua("local agent = LogAgent.New([[" + file + "]], 'net') agent:print(2, 'connected') agent:print(3, 7, 'packet 12') return agent")[0];
        string text = File.ReadAllText(file);
        Assert.Contains("[net] 2/0 connected", text);
        Assert.Contains("[net] 3/7 packet 12", text);
        // The agent is stopped through the handle it holds, once the file has been read.
        LogManagerInterface.LogManager_Stop(agent.m_log_agent);
    }

    [Fact]
    public void CommandLineGivesItsKeyValuePairs()
    {
        System.Type parser = typeof(xClientProxy).Assembly.GetType("CommandLineParser"); // internal, as xClientProxy reads the Lua path
        MethodInfo parse = parser.GetMethod("ParseCommandLine"), get = parser.GetMethod("GetValue");
        // The first token, the program's path, is skipped, and each "--key=value" after it becomes
        // a pair. "player.exe" alone and "player.exe --windowed", which has no '=', both make
        // parsing return false.
        Assert.True((bool)parse.Invoke(null, new object[] { "/opt/game/player.exe --luapath=/data/lua --mode=test" }));
        Assert.Equal("/data/lua", get.Invoke(null, new object[] { "luapath" }));
        Assert.Equal("test", get.Invoke(null, new object[] { "mode" }));
        // A key that was not given reads back as an empty string, not null.
        Assert.Equal("", get.Invoke(null, new object[] { "missing" }));
        Assert.False((bool)parse.Invoke(null, new object[] { "player.exe" }));
        Assert.False((bool)parse.Invoke(null, new object[] { "player.exe --windowed" }));
    }

    /// <summary>
    /// Play3DSound keeps x and y and negates z: { x = 4, y = 2, z = 3 } is placed at (4, 2, -3).
    /// </summary>
    [Fact]
    public void PositionalSoundKeepsItsHeightAndFlipsDepth()
    {
        TestWorld.Reset();
        WriteSoundBundles("env/wind");
        FreshSoundManager();
        Lua("soundManager.GetInstance():Play3DSound('env/wind', { x = 4, y = 2, z = 3 }, 30, 2)");
        LoaderFrames(4);
        Assert.Equal(new Vector3(4f, 2f, -3f), Audio3D.root.transform.GetChild(0).position);
        Lua("soundManager.GetInstance():CleanAll3DSound()");
        // The frame lets the cleanup's destroy finish, as in the earlier 3D test.
        TestWorld.Frames(1);
    }

    /// <summary>
    /// Records every isPortrait value it is told, in order.
    /// </summary>
    class OrientationWatcher : IOrientationWatchable
    {
        public List<bool> Seen = new List<bool>();
        public void OnOrientationChanged(bool isPortrait) { Seen.Add(isPortrait); }
    }

    /// <summary>
    /// Registering with false makes no call at once, as the single recorded value shows. The turn
    /// to 600 by 800 is reported as portrait within two frames. The turn back, with no frame after
    /// it, is not reported yet.
    /// </summary>
    [Fact]
    public void OrientationWatchersHearALaterTurn()
    {
        TestWorld.Reset();
        Singleton<OrientationManager>.DestroyInstance();
        Screen.SetResolution(800, 600, false);
        new GameObject("client").AddComponent<xClientProxy>().enabled = false; // its Awake makes the orientation manager
        OrientationWatcher w = new OrientationWatcher();
        Singleton<OrientationManager>.Instance.AddWatcher(w, false);
        Screen.SetResolution(600, 800, false);
        TestWorld.Frames(2);
        Screen.SetResolution(800, 600, false);
        Assert.Equal(new List<bool> { true }, w.Seen);
        Singleton<OrientationManager>.Instance.RemoveWatcher(w);
    }

    /// <summary>
    /// The sound volume set before PlayObjectSound reaches the object's own source. Clips of 4410
    /// samples at 44100 Hz last 0.1 s, so both have finished after two frames. Resuming, whether
    /// for all sounds or per object, must not start them again.
    /// </summary>
    [Fact]
    public void SoundVolumeReachesObjectSoundsAndResumeReplaysNoFinishedSound()
    {
        TestWorld.Reset();
        WriteSoundBundles("skill/hit");
        FreshSoundManager();
        GameObject monster = new GameObject("monster");
        Lua("local s = soundManager.GetInstance() s:SetSoundVolume(0.5) s:PlayObjectSound(UnityEngine.GameObject.Find('monster'), 'skill/hit', false)");
        LoaderFrames(4);
        AudioSource own = monster.GetComponent<AudioSource>();
        Assert.Equal(0.5f, own.volume);

        // a 0.1 s one-shot on a UI source and on the object, both finished before the pause
        AudioSource ui = GameObject.Find("UISound").GetComponents<AudioSource>()[3];
        ui.clip = AudioClip.Create("click", 4410, 1, 44100, false);
        ui.Play();
        own.clip = AudioClip.Create("hit", 4410, 1, 44100, false);
        own.Play();
        TestWorld.Frames(2);
        Assert.False(ui.isPlaying || own.isPlaying);
        Lua("local s = soundManager.GetInstance() s:PauseAllSound() s:ResumeAllSound()");
        Assert.False(ui.isPlaying);
        Lua("local s, m = soundManager.GetInstance(), UnityEngine.GameObject.Find('monster') s:PauseObjectSound(m) s:ResumeObjectSound(m)");
        Assert.False(own.isPlaying);
    }
}
