// Effects: bundles, effect.txt and effect_mat.txt written at run time (the engine stand-in's plain format), loaded,
// pooled and spawned by the program's FxManager; scene effects, effects on bones, screen and post effects, weather and
// the timing upload, driven from Lua where the game drives them from Lua.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the effect code the way the game does: each test calls SetUp to write fresh bundles and
/// configs and rebuild the managers, then steps frames with Tick and reads results back from Lua
/// globals or from the spawned objects. Lua globals set by a test are cleared at its end.
/// </summary>
public class EffectTests
{
    /// <summary>
    /// Builds one GameObject record as name plus the Base64 of its body lines. The encoding keeps
    /// the body's own tabs and newlines from splitting the outer tab and newline separated record.
    /// </summary>
    static string Prefab(string name, string lines)
    {
        return "GameObject\t" + name + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(lines));
    }

    // Writes the shipped files, lists them in local_res.json, restarts the resource service and the effect managers on
    // them as xClientProxy.Awake/Init do, with a main camera.
    static void SetUp(Dictionary<string, string> extra = null)
    {
        // Reset runs first, so the files, singletons and camera below are all set up on the world
        // it leaves.
        TestWorld.Reset();
        // The OS type is part of both the bundle and the misc paths, so every file lands under
        // this platform's folders.
        string os = ClientInfo.GetOsType();
        Dictionary<string, string> files = new Dictionary<string, string>();
        string ab = "assetbundle/" + os + "/";
        // Joining with "\nShader\t" gives each shader its own line, e.g. the first two become
        // "Shader\tT1/FX/Additive\nShader\tT1/FX/ScreenDistortionEffect".
        files[ab + "effect/effect_shader"] = "Shader\t" + string.Join("\nShader\t", "T1/FX/Additive", "T1/FX/ScreenDistortionEffect", "T1/FX/ScreenFadeOut",
            "T1/ScreenEffect/Twirt_Effect_Shader", "T1/ScreenEffect/RedScreen", "T1/ScreenEffect/GrayScreen", "T1/ScreenEffect/RapidBlurEffect",
            "T1/FX/ScreenWaterWaveEffect", "Hidden/Bloom");
        // fx_hit: a timed effect with high (_gj), middle (_zj) and UI-only (_spcl) parts, a material and a shared texture.
        files[ab + "effect/fx_hit"] = Prefab("fx_hit", ".\tParticleTimeout\nspark_gj\tUnityEngine.ParticleSystem,UnityEngine.ParticleSystemRenderer\n"
            + "glow_zj\tUnityEngine.ParticleSystem,UnityEngine.ParticleSystemRenderer\nbase\tUnityEngine.ParticleSystem,UnityEngine.ParticleSystemRenderer\nring_spcl\t\n");
        // The material and texture bundles that effect.txt and effect_mat.txt name for fx_hit.
        files[ab + "effect/fx_hit.mat"] = "Material\tfx_hit";
        files[ab + "effect/fx_tex.png"] = "Texture2D\tfx_tex";
        files[ab + "effect/fx_bolt"] = Prefab("fx_bolt", ".\tUnityEngine.LineRenderer\n");
        // effect.txt gives each effect its dependencies: fx_hit needs fx_hit.mat, while fx_bolt
        // and fx_hit.prefab need nothing. A name missing here, such as fx_none, never loads.
        files["misc/" + os + "/effect.txt"] = "{\"m_info\":{\"fx_hit\":[\"fx_hit.mat\"],\"fx_bolt\":[],\"fx_hit.prefab\":[]}}";
        // effect_mat.txt names the main texture of fx_hit.mat; the first test looks for fx_tex.png
        // in the texture cache to prove this path ran.
        files["misc/" + os + "/effect_mat.txt"] = "{\"m_info\":{\"fx_hit.mat\":{\"maintext\":\"fx_tex.png\"}}}";
        // Model manifest that ReadModelManifest must accept at the end of SetUp; it lists hero.
        files[ab + "model/model"] = "AssetBundleManifest\tAssetBundleManifest\ndep\thero\t";
        files[ab + "model/model_shader"] = "Shader\tT1/Role";
        files[ab + "model/model_auxtex"] = "Texture2D\tLight_png";
        // Hero model whose bones Bip_Spine and Bip_Spine/Bip_Head are used by the attach and bone
        // chain tests. There is no Bip_Tail, which the chain test counts on.
        files[ab + "model/hero"] = Prefab("hero", ".\tUnityEngine.BoxCollider\nbody\tUnityEngine.SkinnedMeshRenderer\nBip_Spine\t\nBip_Spine/Bip_Head\t\n");
        if (extra != null)
        {
            // Extra entries are added by path and replace a default entry with the same path.
            foreach (KeyValuePair<string, string> e in extra) files[e.Key] = e.Value;
        }
        // Builds local_res.json by hand. The builder starts as "{" (length 1), so the first entry
        // gets no comma and every later one does.
        StringBuilder list = new StringBuilder("{");
        foreach (KeyValuePair<string, string> f in files)
        {
            string file = Path.Combine(TestWorld.StreamingAssets, f.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Misc files are JSON and are written as they are. Bundle files get a header line
            // before their records and a trailing newline.
            File.WriteAllText(file, f.Key.StartsWith("misc/") ? f.Value : "UnityStandInBundle\n" + f.Value + "\n");
            // "{{" and "}}" are AppendFormat's escapes for literal braces; each path gets version
            // 1 and md5 "0".
            list.AppendFormat("{0}\"{1}\":{{\"version\":1,\"md5\":\"0\"}}", list.Length > 1 ? "," : "", f.Key);
        }
        string listFile = Path.Combine(TestWorld.StreamingAssets, "pack/rawpack/local_res.json");
        Directory.CreateDirectory(Path.GetDirectoryName(listFile));
        File.WriteAllText(listFile, list.Append("}").ToString());

        // The status cache and every singleton are dropped, so the next Instance call builds each
        // manager on the files just written rather than carrying state over from an earlier test.
        ResService.ResourceStatusCacheDict.Clear();
        Singleton<ResService>.DestroyInstance();
        Singleton<ShaderManager>.DestroyInstance();
        Singleton<FxManager>.DestroyInstance();
        Singleton<CSceneFxManager>.DestroyInstance();
        Singleton<CAttachedFxManager>.DestroyInstance();
        // The tag is what lets Camera.main find this camera; the screen effect tests add their
        // components to it.
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The proxy is added but disabled, so Tick alone makes the per-frame calls and the tests
        // control exactly how many frames run.
        camera.AddComponent<xClientProxy>().enabled = false;
        // The dependency config has to be read before any effect is spawned; the assert makes a
        // bad effect.txt fail here rather than later in a test.
        Assert.True(Singleton<FxManager>.Instance.ReadEffectDependencyConfig());
        Assert.True(ModelObjectManager.GetInstance().ReadModelManifest());
    }

    // One frame as xClientProxy runs it: the engine loop, then the managers' ticks and the batches' late update.
    static void Tick(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            // Advances the engine one frame; the tests count each frame as 0.1 s of
            // Time.deltaTime.
            TestWorld.Frames(1);
            ModelObjectManager.GetInstance().OnUpdate();
            // Gets this frame's delta, so effect lifetimes and fades advance 0.1 s per Tick.
            Singleton<FxManager>.GetInstance().OnUpdate(Time.deltaTime);
            Singleton<PoolManager>.GetInstance().OnUpdate();
            ImageEffectManager.Update();
            TemplateFactoryManager.GetInstance().OnUpdate();
            ModelObjectManager.GetInstance().OnLateUpdate();
            // The batches' late update runs last, after every manager's late update.
            TestWorld.BatchLateTick();
        }
    }

    /// <summary>
    /// Runs a Lua chunk and returns its first return value, or null when the chunk returns nothing.
    /// Lua booleans come back as bool, which is why tests compare them with true and false.
    /// </summary>
    static object Lua(LuaScriptMgr lua, string chunk)
    {
        object[] r = lua.lua.DoString(chunk);
        return r == null || r.Length == 0 ? null : r[0];
    }

    [Fact]
    public void LuaPreloadsAnEffectWithItsDependenciesAndTheGameSpawnsItByNameFromThePool()
    {
        // Uses the default files only.
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        FxManager fx = FxManager.GetInstance();

        // Spawned before it is loaded: a fake object stands in until the bundles are in.
        ParticleInstance early = fx.CreateParticleInstance("fx_hit", new Vector3(1, 0, 2), FxWeight.DestroyOnLoad, null, true, FxHideStrategy.HideMiddleLevel);
        Assert.True(early.IsUsingFakeObject);
        Assert.Equal(fx.FakeGameObjectName, early.InstanceObject.name);
        // A second instance at another hide level, hidden before loading finishes, to check that
        // the hide state survives the swap to the real object.
        ParticleInstance hidden = fx.CreateParticleInstance("fx_hit", Vector3.zero, FxWeight.DestroyOnLoad, null, true, FxHideStrategy.HideHighLevel);
        hidden.SetHideObject(true);
        // The preload returns true to Lua, and its callback sets a Lua global that is read back
        // once loading is over.
        Assert.Equal(true, Lua(lua, "preloaded = false return FxManager.GetInstance():PreLoadFxTemplate('fx_hit', function() preloaded = true end, 0, false)"));
        // Waits up to 20 frames for the real object to replace the fake one.
        Assert.True(TestWorld.FramesUntil(() => { Tick(); return !early.IsUsingFakeObject; }, 20), "loaded");
        Assert.Equal(true, Lua(lua, "return preloaded"));
        // Kept so it can be compared with the object the pool gives back later.
        GameObject go = early.InstanceObject;
        Assert.Equal(new Vector3(1, 0, 2), go.transform.position);
        // The material's main texture (effect_mat.txt) went through the shared texture cache.
        Assert.NotNull(fx.TryGetCacheTexture("fx_tex.png"));
        // Hide strategy: middle level hides both _gj and _zj parts; UI-only parts are off outside the UI.
        Assert.False(go.transform.Find("spark_gj").gameObject.activeSelf, "gj");
        Assert.False(go.transform.Find("glow_zj").gameObject.activeSelf, "zj");
        Assert.False(go.transform.Find("ring_spcl").gameObject.activeSelf, "spcl");
        Assert.True(go.transform.Find("base").gameObject.activeSelf);
        // The lifetime of 1 s comes from the ParticleTimeout record on the prefab's root.
        Assert.Equal(1.0f, early.LifeTime);
        // One hidden while loading stays hidden, its level already set.
        Assert.False(hidden.InstanceObject.activeSelf);
        // At HideHighLevel only the _gj part is off, so glow_zj stays active.
        Assert.False(hidden.InstanceObject.transform.Find("spark_gj").gameObject.activeSelf);
        Assert.True(hidden.InstanceObject.transform.Find("glow_zj").gameObject.activeSelf);
        // Given back first, so that both instances are returned before the count below.
        fx.DestroyParticleInstance(hidden);

        // Given back, the object is pooled under its level's name; the next spawn of that level takes it again.
        fx.DestroyParticleInstance(early);
        // Both objects are back in the pool, and pooled objects are not counted, so the count is
        // 0.
        Assert.Equal(0, fx.GetTotalNonFakeEffectCount());
        ParticleInstance again = fx.CreateParticleInstance("fx_hit", Vector3.zero, FxWeight.DestroyOnLoad, null, true, FxHideStrategy.HideMiddleLevel);
        // Same level, HideMiddleLevel, so the spawn takes the object pooled by early.
        Assert.Same(go, again.InstanceObject);
        Assert.True(again.ReUseFromPool && again.IsCreateComplete);
        // Another level is cloned from the template: high level hides only _gj.
        ParticleInstance high = fx.CreateParticleInstance("fx_hit", Vector3.zero, FxWeight.DestroyOnLoad, null, true, FxHideStrategy.HideHighLevel);
        // HideHighLevel has its own pool name, so a new object is made rather than reusing go.
        Assert.NotSame(go, high.InstanceObject);
        Assert.False(high.InstanceObject.transform.Find("spark_gj").gameObject.activeSelf);
        Assert.True(high.InstanceObject.transform.Find("glow_zj").gameObject.activeSelf);
        // Two live objects: again and high.
        Assert.Equal(2, fx.GetTotalNonFakeEffectCount());
        // An unknown name never loads: it keeps its fake object.
        ParticleInstance unknown = fx.CreateParticleInstance("fx_none", Vector3.zero, FxWeight.DestroyOnLoad, null, true);
        Tick(3);
        Assert.True(unknown.IsUsingFakeObject);
        // Clears the Lua global so it does not leak into other tests.
        lua.DoString("preloaded = nil");
    }

    [Fact]
    public void LuaPlacesASceneEffectThatPlaysOnceAndExpiresAfterItsLifetime()
    {
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        // fxType 0 is the play-once kind, and both callbacks append to a Lua list, so their order
        // can be checked.
        lua.DoString(@"
            events = {}
            info = SceneFxBuildInfo.New()
            info:Reset()
            info.fxName = 'fx_hit'
            info.spawnPos = {x = 3, y = 0, z = 4}
            info.fxType = 0
            info.forceCreate = true
            info.sucCallBack = function() events[#events + 1] = 'created' end
            info.destroyCallBack = function() events[#events + 1] = 'destroyed' end
            sfx = CSceneFxManager.GetInstance():CreateSceneFx()
            sfx:Create(info)");
        // The Lua global holds the C# SceneFx object itself, so the cast works.
        SceneFx sfx = (SceneFx)Lua(lua, "return sfx");
        // Waits up to 20 frames for creation to finish.
        Assert.True(TestWorld.FramesUntil(() => { Tick(); return sfx.FX != null && sfx.FX.IsCreateComplete; }, 20));
        // One more frame before the events are read.
        Tick();
        Assert.Equal("created", Lua(lua, "return table.concat(events, ',')"));
        GameObject go = sfx.GetGameObject();
        Assert.True(go.activeSelf);
        Assert.Equal(new Vector3(3, 0, 4), go.transform.position);
        // 1 s lifetime (its ParticleTimeout), 0.1 s a frame.
        Tick(5);
        Assert.NotNull(sfx.FX);
        // Seven more frames take it to about 1.2 s, past the lifetime, so the effect is given
        // back.
        Tick(7);
        Assert.Null(sfx.FX);
        Assert.Equal("created,destroyed", Lua(lua, "return table.concat(events, ',')"));
        // Expiring also takes it out of the manager's scene effect list.
        Assert.DoesNotContain(sfx, FxManager.GetInstance().GetSceneFxList());
        // The object still exists but has been turned off on return.
        Assert.False(go.activeSelf);
        lua.DoString("events = nil info = nil sfx = nil");
    }

    [Fact]
    public void LuaAttachesAnEffectToAModelsBoneAndDrawsLightningAndTheBoneChain()
    {
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        // The callback stores the model in a Lua global; four frames are enough for it to be
        // created.
        lua.DoString("hero = nil ModelObjectManager.GetInstance():CreateModelObject(9, 1, 'hero', function(m) hero = m end)");
        Tick(4);
        ModelObject hero = (ModelObject)Lua(lua, "return hero");
        Assert.NotNull(hero);
        // StickMode puts the effect on bone Bip_Head at local offset (0, 1, 0); FxType 1 is the
        // static kind that loops.
        lua.DoString(@"
            hero:SetPosition(5, 0, 5)
            info = AttachFxBuildInfo.New()
            info:Reset()
            info.PSName = 'fx_hit'
            info.FxType = 1
            info.ForceCreate = true
            info.StickMode:Set(1, 'Bip_Head', {x = 0, y = 1, z = 0})
            buff = hero:AttachFx(info)");
        // The Lua global holds the AttachedFX object, which is why it can be cast here.
        AttachedFX buff = (AttachedFX)Lua(lua, "return buff");
        // Waits up to 20 frames until a real, fully created object is present, not the fake one.
        Assert.True(TestWorld.FramesUntil(() => { Tick(); return buff.FX != null && buff.FX.IsCreateComplete && !buff.FX.IsUsingFakeObject; }, 20));
        Tick(2);
        Transform head = hero.GetBoneByName("Bip_Head");
        GameObject go = buff.GetGameobject();
        Assert.Equal("fx_hit", go.name);
        // Parented directly to the bone, so the offset above is local to the head.
        Assert.Same(head, go.transform.parent);
        Assert.Equal(new Vector3(0, 1, 0), go.transform.localPosition);
        Assert.Equal(CommonConst.AttachEffectLayer, go.layer);
        // A static effect loops: still on after its 1 s lifetime.
        Tick(15);
        Assert.True(go.activeSelf);

        // Lightning from the effect to a point: a line renderer and a chain component with the arguments given.
        buff.SetLightningEffect(new Vector3(10, 0, 0), Color.red, 0.3f, 4, 0.2f);
        ChainLightingFx chain = go.GetComponent<ChainLightingFx>();
        Assert.NotNull(chain);
        Assert.Equal(new Vector3(10, 0, 0), chain.targetPos);
        Assert.Equal(4, chain.segmentFactor);
        Tick(2);
        LineRenderer line = go.GetComponent<LineRenderer>();
        // After two frames the line has more than one point and ends at the target.
        Assert.True(line.positionCount > 1);
        Assert.Equal(new Vector3(10, 0, 0), line.GetPosition(line.positionCount - 1));

        // Returns true because buff was in the static list; removing it also empties the list and
        // clears FX.
        Assert.True(hero.RemoveStaticFx(buff));
        Assert.Empty(hero.GetStaticFxList());
        Assert.Null(buff.FX);

        // The bone chain (level 1 of 2): an effect on each bone, a line to the bone before.
        lua.DoString("hero:OpenGenGuSystem('Bip_Spine#Bip_Head', 'fx_hit', 'fx_hit', 'fx_hit', 'fx_hit', 'fx_bolt', 0.2, 1, 2)");
        Assert.Equal(3, hero.GetStaticFxList().Count);
        // Moving the model changes bone positions, so the line points below must track the bones
        // rather than fixed values.
        hero.SetPosition(new Vector3(1, 0, 1));
        Tick(6);
        // The fx_bolt link is found by its object's name among the static effects.
        LineRenderer link = hero.GetStaticFxList().Find(a => a.GetGameobject() != null && a.GetGameobject().name == "fx_bolt").GetGameobject().GetComponent<LineRenderer>();
        Assert.Same(head, link.transform.parent);
        // Two points, running from the bone it hangs on back to the bone before it, with the width
        // of 0.2 passed in.
        Assert.Equal(2, link.positionCount);
        Assert.Equal(0.2f, link.startWidth);
        Assert.Equal(head.position, link.GetPosition(0));
        Assert.Equal(hero.GetBoneByName("Bip_Spine").position, link.GetPosition(1));
        // Lightening to level 2 plays the lighten effect once on the first bones.
        lua.DoString("hero:LightenByLevel(2)");
        // Lightening to level 2 adds exactly one play-once effect.
        Assert.Single(hero.GetPlayOnceFxList());
        lua.DoString("hero:Destroy() hero = nil info = nil buff = nil");
    }

    [Fact]
    public void LuaTurnsScreenEffectsOnTheMainCameraOnAndOff()
    {
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        GameObject cam = Camera.main.gameObject;
        // The blur arguments become BlurSpreadSize, DownSampleNum and BlurIterations, in that
        // order.
        lua.DoString("ImageEffectManager.RedScreenEffect(true) ImageEffectManager.RapidBlurEffect(true, 2, 3, 4)");
        Tick();
        RedScreenEffect red = cam.GetComponent<RedScreenEffect>();
        Assert.True(red.enabled);
        RapidBlurEffect blur = cam.GetComponent<RapidBlurEffect>();
        // They are compared as objects, so the types matter too: 2f is a float, while 3 and 4 are
        // ints.
        Assert.Equal(new object[] { 2f, 3, 4 }, new object[] { blur.BlurSpreadSize, blur.DownSampleNum, blur.BlurIterations });
        lua.DoString("ImageEffectManager.RedScreenEffect(false)");
        Assert.False(red.enabled);

        // Grey fades in over 0.5 s.
        lua.DoString("ImageEffectManager.FadeInGrayScreenEffect(0.5, 0)");
        // Six frames (0.6 s) run past the 0.5 s fade, so the luminosity has reached 0, checked to
        // 3 decimals.
        GrayScreenEffect gray = cam.GetComponent<GrayScreenEffect>();
        Tick(6);
        Assert.Equal(0f, gray.luminosity, 3);

        // A delayed ripple: on once its delay has run out (ImageEffectManager.Update), grows, turns off, calls Lua back.
        lua.DoString(@"
            rippled = false
            ImageEffectManager.ScreenDistortionEffect(true, {x = 0.5, y = 0.5}, 0.2, 1, 10, 0.35, function() rippled = true end)");
        // The component is present but stays off while its delay runs.
        ScreenDistortionEffect ripple = cam.GetComponent<ScreenDistortionEffect>();
        // Off at about 0.2 s, on by about 0.4 s.
        Tick(2);
        Assert.False(ripple.enabled, "delay");
        Tick(2);
        Assert.True(ripple.enabled);
        // The center passed from Lua, x = 0.5, reaches the material as _CenterX.
        Assert.Equal(0.5f, ripple.mDistortionMaterial.GetFloat("_CenterX"));
        // Seven more frames finish the ripple; it then turns itself off and calls the Lua
        // callback.
        Tick(7);
        Assert.False(ripple.enabled);
        Assert.Equal(true, Lua(lua, "return rippled"));

        // Fade-out and the twirl set their components' values; clearEffect takes the ImageEffectBase ones away.
        lua.DoString("ImageEffectManager.ScreenCameraFadeOut(true, 2) ImageEffectManager.waterWaveEffect()");
        // The fade-out is on as soon as the call returns.
        Assert.True(cam.GetComponent<ScreenFadeOut>().enabled);
        TwirlEffect[] twirls = cam.GetComponents<TwirlEffect>();
        // waterWaveEffect adds three twirl components; the third is centred at x 0.75.
        Assert.Equal(3, twirls.Length);
        Assert.Equal(0.75f, twirls[2].center.x);
        Tick();
        // The twirl shader is set only after a frame has run.
        Assert.Equal("T1/ScreenEffect/Twirt_Effect_Shader", twirls[0].shader.name);
        lua.DoString("ImageEffectManager.clearEffect()");
        Tick();
        // clearEffect's removal shows after a frame, and it also takes away the red screen
        // component.
        Assert.Empty(cam.GetComponents<TwirlEffect>());
        Assert.Null(cam.GetComponent<RedScreenEffect>());
        lua.DoString("rippled = nil");
    }

    [Fact]
    public void RainAndSnowOpenFromTheirBundlesAndClose()
    {
        // The rain and snow bundles get their textures first; the loop then adds ten low-quality
        // meshes of each kind.
        string rainy = "Texture2D\train\nTexture2D\tsplash\nTexture2D\tlight\nTexture2D\twater_normal", snowy = "Texture2D\tsnow\nTexture2D\tsnowlie";
        for (int i = 0; i < 10; i++)
        {
            // i runs from 0 to 9, giving rain_LQ0 to rain_LQ9, and likewise for the others.
            rainy += "\nMesh\train_LQ" + i + "\nMesh\tsplash_LQ" + i;
            snowy += "\nMesh\tsnow_LQ" + i + "\nMesh\tsnowlie_LQ" + i;
        }
        string weather = "assetbundle/" + ClientInfo.GetOsType() + "/map/weather/weather_";
        // The weather bundles are added to the default files through SetUp's extra entries.
        SetUp(new Dictionary<string, string> { { weather + "rain", rainy }, { weather + "snow", snowy } });
        LuaScriptMgr lua = TestWorld.Lua();
        // Closed while its bundle loads, the rain stays closed.
        lua.DoString("RainManager.GetInstance():OpenRain() RainManager.GetInstance():CloseRain()");
        Tick(40);
        // Forty frames later, neither a rain camera nor any rain objects were made.
        Assert.Null(GameObject.Find("RainCamera"));
        Assert.Equal(0, RainManager.GetInstance().transform.childCount);

        // After SetRainArg(2, 40), the first group has two children.
        lua.DoString("RainManager.GetInstance():SetRainArg(2, 40) RainManager.GetInstance():OpenRain()");
        RainManager rain = RainManager.GetInstance();
        Assert.True(TestWorld.FramesUntil(() => { Tick(); return rain.transform.childCount > 0; }, 20), "rain objects");
        Transform group = rain.transform.GetChild(0);
        Assert.Equal(2, group.childCount);
        // The first child's material uses the rain texture from the bundle.
        Assert.Equal("rain", group.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name);
        Assert.NotNull(GameObject.Find("RainCamera"));

        lua.DoString("RainManager.GetInstance():CloseRain()");
        Tick(40);
        Assert.Null(GameObject.Find("RainCamera"));
        Assert.Equal(0, rain.transform.childCount);

        // Splash turned on for a rain loaded without it, after a rain with splash, runs without errors.
        int errors = 0;
        // Counts only errors and exceptions logged while the splash switches run.
        Application.LogCallback count = (c, st, t) => { if (t == LogType.Exception || t == LogType.Error) errors++; };
        Application.logMessageReceived += count;
        try
        {
            lua.DoString("RainManager.GetInstance():SetSplashArg(true, 4) RainManager.GetInstance():OpenRain()");
            Assert.True(TestWorld.FramesUntil(() => { Tick(); return rain.transform.childCount > 0; }, 20));
            lua.DoString("RainManager.GetInstance():CloseRain()");
            // Closing takes a number of frames, so this waits up to 100 for the rain camera to go.
            Assert.True(TestWorld.FramesUntil(() => { Tick(); return GameObject.Find("RainCamera") == null; }, 100), "closed");
            lua.DoString("RainManager.GetInstance():SetSplashArg(false, 4) RainManager.GetInstance():OpenRain()");
            Assert.True(TestWorld.FramesUntil(() => { Tick(); return rain.transform.childCount > 0; }, 20));
            Tick(2);
            // Reset so that only the splash switch below counts.
            errors = 0;
            // Splash is turned on while the rain that is running was loaded without it.
            lua.DoString("RainManager.GetInstance():SetSplashArg(true, 4)");
            Tick(5);
            Assert.True(errors == 0, "errors " + errors);
            lua.DoString("RainManager.GetInstance():CloseRain()");
            Assert.True(TestWorld.FramesUntil(() => { Tick(); return GameObject.Find("RainCamera") == null; }, 100), "closed");
        }
        finally
        {
            // Taken off in finally, so the handler never outlives this test, even when an assert
            // fails.
            Application.logMessageReceived -= count;
        }

        // Snow falls in groups under its own camera, and closes the same way.
        lua.DoString("local snow = SnowManager.GetInstance() snow:CreateSnowCamera(30, 5, 50, 10, 30, 0, 0) snow:OpenSnow()");
        SnowManager snow = SnowManager.GetInstance();
        Assert.True(TestWorld.FramesUntil(() => { Tick(); return snow.transform.childCount > 0; }, 20), "snow objects");
        Assert.Equal("snow", snow.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name);
        lua.DoString("SnowManager.GetInstance():CloseSnow()");
        // Snow takes longer to close, so this allows up to 300 frames.
        Assert.True(TestWorld.FramesUntil(() => { Tick(); return GameObject.Find("SnowCamera") == null; }, 300), "snow closed");
        Assert.Equal(0, snow.transform.childCount);
    }

    [Fact]
    public void GenGuChainSkipsABoneTheModelLacks()
    {
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        lua.DoString("hero = nil ModelObjectManager.GetInstance():CreateModelObject(9, 1, 'hero', function(m) hero = m end)");
        Tick(4);
        ModelObject hero = (ModelObject)Lua(lua, "return hero");
        // Bip_Tail is not on the hero model, so only Bip_Spine and Bip_Head get effects; the chain
        // is at level 1 of 3.
        lua.DoString("hero:OpenGenGuSystem('Bip_Spine#Bip_Tail#Bip_Head', 'fx_hit', 'fx_hit', 'fx_hit', 'fx_hit', 'fx_bolt', 0.2, 1, 3)");
        hero.SetPosition(new Vector3(1, 0, 1));
        Tick(6);
        LineRenderer link = hero.GetStaticFxList().Find(a => a.GetGameobject() != null && a.GetGameobject().name == "fx_bolt").GetGameobject().GetComponent<LineRenderer>();
        // The line goes from Bip_Head straight to Bip_Spine, passing over the missing bone.
        Assert.Equal(hero.GetBoneByName("Bip_Head").position, link.GetPosition(0));
        Assert.Equal(hero.GetBoneByName("Bip_Spine").position, link.GetPosition(1));
        // As with the full chain, lightening adds one play-once effect.
        lua.DoString("hero:LightenByLevel(3)");
        Assert.Single(hero.GetPlayOnceFxList());
        lua.DoString("hero:Destroy() hero = nil");
    }

    [Fact]
    public void PostProcessingRunsItsChainOnTheMainCameraAndTheFloorReflects()
    {
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        GameObject cam = Camera.main.gameObject;
        // Bloom is opened first, then the water wave, which returns its component and runs the Lua
        // callback when it ends.
        PostWaterWaveEffect wave = (PostWaterWaveEffect)Lua(lua, @"waved = false
            ScreenEffectManager.OpenBloom(true, 1.5, 0.8, 0.5, 0, 7, UnityEngine.Color.white, false)
            return ScreenEffectManager.OpenWaterWaveEffect(true, 60, -30, 1, 0.3, 0.6, function() waved = true end)");
        // The first number passed becomes distanceFactor.
        Assert.Equal(60f, wave.distanceFactor);
        // The render messages the engine sends: the chain ends in the picture kept for photos.
        cam.SendMessage("OnPreRender");
        cam.SendMessage("OnPostRender");
        Assert.NotNull(cam.GetComponent<PostRenderEffect>().GetPostRenderTexture());
        // Not finished after 20 frames; finished by 35.
        Tick(20);
        Assert.Equal(false, Lua(lua, "return waved"));
        Tick(15);
        Assert.Equal(true, Lua(lua, "return waved"));
        lua.DoString("ScreenEffectManager.ClearPostEffect()");
        Tick();
        // Clearing removes the component once a frame has run.
        Assert.Null(cam.GetComponent<PostRenderEffect>());
        lua.DoString("waved = nil");

        // Planar reflection: a mirror camera renders into the floor material's reflection texture.
        new GameObject("floor", typeof(PlaneReflection)).tag = "zudang01"; // placed in the scene: found, not added
        GameObject water = new GameObject("water_plane", typeof(MeshRenderer));
        Material waterMat = new Material(Shader.Find("T1/Scene/Water"));
        // A 1×1 placeholder, so the check below shows it was replaced by the reflection texture.
        waterMat.SetTexture("_ReflectionTexture", new Texture2D(1, 1));
        water.GetComponent<MeshRenderer>().sharedMaterial = waterMat;
        PlaneReflection mirror = PlaneReflection.GetPlaneReflection();
        // The material is looked up through the object's name.
        mirror.AddMaterial("water_plane");
        Tick(2);
        GameObject mirrorCam = GameObject.Find("ReflectionCamera");
        // The floor material now uses the mirror camera's render target.
        Assert.Equal("ReflectionTexture", waterMat.GetTexture("_ReflectionTexture").name);
        Assert.Same(waterMat.GetTexture("_ReflectionTexture"), mirrorCam.GetComponent<Camera>().targetTexture);
        // A non-zero determinant means the mirrored view matrix can be inverted.
        Assert.NotEqual(0f, mirrorCam.GetComponent<Camera>().worldToCameraMatrix.determinant); // mirrored, not degenerate
        // Turning it off removes the reflection camera on the next frame.
        mirror.ChangeState(false);
        Tick();
        Assert.Null(GameObject.Find("ReflectionCamera"));
    }

    [Fact]
    public void LuaClipsAUIEffectsParticlesToItsRectangle()
    {
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        // 200×100, so the half sizes used below are 100 and 50.
        RectTransform rect = new GameObject("panel", typeof(RectTransform)).GetComponent<RectTransform>();
        // The panel is put under the Normal layer node, so the canvas scale applies to it.
        UI.UIManager ui = new GameObject("UIManager").AddComponent<UI.UIManager>();    // the program's canvas, whatever the singleton went through
        rect.SetParent(ui.GetUILayerParentNode(UI.UILayer.Normal).transform, false);
        rect.sizeDelta = new Vector2(200, 100);
        GameObject effect = new GameObject("ui_fx");
        Material[] mats = new Material[2];
        // "glow_no_cilp" is spelled the way the clipper matches it, and that part is left
        // unclipped.
        string[] names = { "spark", "glow_no_cilp" };
        for (int i = 0; i < 2; i++)
        {
            GameObject part = new GameObject(names[i], typeof(ParticleSystem), typeof(ParticleSystemRenderer));
            part.transform.SetParent(effect.transform, false);
            mats[i] = new Material(Shader.Find("T1/FX/Additive"));
            part.GetComponent<ParticleSystemRenderer>().sharedMaterial = mats[i];
        }
        effect.AddComponent<ParticleSystemClipper>();
        // Passed to Lua as globals so that Begin can be called the way the game calls it.
        lua.lua["clip_fx"] = effect.GetComponent<ParticleSystemClipper>();
        lua.lua["clip_rect"] = rect;
        // Begin takes the rectangle, a flag and the radius factor 0.5.
        lua.DoString("clip_fx:Begin(clip_rect, true, 0.5)");
        // The clipped part's material shows the rectangle on the UI canvas's scale, through its layer; the "no_cilp" part is left.
        float s = ui.GetUICanvasScaler().transform.localScale.x;
        // The corners are scaled by the canvas, e.g. at s = 1 they are (-100, -50) and (100, 50)
        // before the parent transform.
        Vector3 min = rect.parent.TransformPoint(new Vector3(-100 * s, -50 * s, 0)), max = rect.parent.TransformPoint(new Vector3(100 * s, 50 * s, 0));
        // _Area packs min x, min y, max x and max y.
        Assert.Equal(new Vector4(min.x, min.y, max.x, max.y), mats[0].GetVector("_Area"));
        Assert.Equal(0.5f, mats[0].GetFloat("_AreaRadiusFactor"));
        // The unclipped material still has _Area at zero.
        Assert.Equal(Vector4.zero, mats[1].GetVector("_Area"));
        lua.DoString("clip_fx = nil clip_rect = nil");
    }

    [Fact]
    public void TheEffectCheckListsEffectsWithMissingMaterials()
    {
        SetUp();
        // The tool scans and writes under the working folder.
        string marker = Path.Combine(TestWorld.StreamingAssets, "assetbundle/windows/effect/fx_hit.prefab.unity3d");
        Directory.CreateDirectory(Path.GetDirectoryName(marker));
        File.WriteAllText(marker, "");
        string cwd = Directory.GetCurrentDirectory();
        // The tool writes its logs relative to the working folder, so the root is made current
        // while it runs.
        Directory.SetCurrentDirectory(TestWorld.Root);
        try
        {
            string log = Path.Combine(TestWorld.Root, "effect_check_file/playing_miss_mat_prefab.log");
            EffectCheckTest.GetInstance().checkMissEffect();
            // Each frame runs the tool's own update and then a Tick, for up to 40 frames until the
            // log appears.
            Assert.True(TestWorld.FramesUntil(() => { EffectCheckTest.GetInstance().OnUpdate(); Tick(); return File.Exists(log); }, 40), "log");
            // fx_hit's particle part has no material; its hidden level parts are inactive.
            Assert.StartsWith("fx_hit ", File.ReadAllText(log));
            Assert.StartsWith("fx_hit ", File.ReadAllText(Path.Combine(TestWorld.Root, "effect_check_file/playing_active_prefab.log")));
        }
        finally
        {
            // The working folder and the marker are put back even when an assert fails.
            Directory.SetCurrentDirectory(cwd);
            File.Delete(marker);
        }
    }

    [Fact]
    public void EffectTimingsArePostedToTheUrlLuaGives()
    {
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        // Port 0 gets a free port; the probe is stopped so the HTTP listener can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        // HttpListener prefixes must end in '/'.
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/report/";
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        string method = null, body = null;
        // The callback runs on a listener thread and stores the method and body; a body that is no
        // longer null marks the request as received.
        server.BeginGetContext(ar =>
        {
            HttpListenerContext c = server.EndGetContext(ar);
            method = c.Request.HttpMethod;
            body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
            c.Response.Close();
        }, null);
        try
        {
            // The URL comes from Lua, with an empty second argument.
            lua.DoString("FxManager.GetInstance():SendEffectInitMessage('" + url + "', '')");
            // The sleep gives the listener thread time to run; this waits up to 300 frames.
            Assert.True(TestWorld.FramesUntil(() => { Tick(); Thread.Sleep(10); return body != null; }, 300), "posted");
            Assert.Equal("POST", method);
            Assert.Contains("\"name\":\"fx_hit\"", body);
            // The body reports fx_hit and a count of 10.
            Assert.Contains("\"count\":10", body);
            // The timing run leaves no scene effects behind.
            Assert.Empty(FxManager.GetInstance().GetSceneFxList());
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void WaterWaveCutByClearDoesNotBreakTheNextPostEffect()
    {
        SetUp();
        LuaScriptMgr lua = TestWorld.Lua();
        List<string> errors = new List<string>();
        // Collects only exceptions logged during the sequence below.
        Application.LogCallback keep = (c, st, t) => { if (t == LogType.Exception) errors.Add(c); };
        Application.logMessageReceived += keep;
        try
        {
            // No callback this time, so nothing is left to call when it is cut short.
            lua.DoString("ScreenEffectManager.OpenWaterWaveEffect(true, 60, -30, 1, 0.3, 0.6, nil)");
            Tick(2);
            // Cut short after only two frames, while the wave is still running.
            lua.DoString("ScreenEffectManager.ClearPostEffect()");
            Tick();
            // The next post effect, opened on the same camera after the clear.
            lua.DoString("ScreenEffectManager.OpenBloom(true, 1.5, 0.8, 0.5, 0, 7, UnityEngine.Color.white, false)");
            Tick(2);
            Assert.Empty(errors);
            lua.DoString("ScreenEffectManager.ClearPostEffect()");
            Tick();
        }
        finally
        {
            Application.logMessageReceived -= keep;
        }
    }
}
