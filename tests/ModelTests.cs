// Models, avatars, animation and pools: models are spawned from bundles the test writes (the engine stand-in's format)
// through the program's own loaders; the managers are ticked as xClientProxy ticks them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ModelTests
{
    /// <summary>
    /// Bundle payloads are base64 so their own tabs and newlines stay inside one field of the tab-
    /// and newline-separated bundle text.
    /// </summary>
    static string B64(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    // Writes the bundles under StreamingAssets, lists them in the shipped version list, starts the client's proxy (its
    // Awake restarts the resource service on that list) and reads the model manifest: hero depends on hero_anim.
    static void SetUpModels()
    {
        TestWorld.Reset();
        string os = ClientInfo.GetOsType();
        Dictionary<string, string> bundles = new Dictionary<string, string>();
        // Each dep line names a bundle and then what it depends on; an empty last field means no
        // dependencies.
        bundles["model/model"] = "AssetBundleManifest\tAssetBundleManifest\ndep\thero\thero_anim\ndep\thero_anim\t\ndep\tmount\t";
        bundles["model/model_shader"] = "Shader\tT1/UI/UIHeadMask";
        bundles["model/model_auxtex"] = "Texture2D\tLight_png";
        // Lines are a path and a component type, "." being the root; the nested Bip_Prop1 and the
        // ride bone are looked up by name below.
        bundles["model/hero"] = "GameObject\thero\t" + B64(".\tUnityEngine.BoxCollider\nbody\tUnityEngine.SkinnedMeshRenderer\n"
            + "Bip_Spine1_g/Bip_Prop1\t\nride\t\nhero\t\n");
        // Lines are a clip name, its length in seconds and an optional loop flag; attack's 2 s
        // sets the callback timings in the next test.
        bundles["model/hero_anim"] = "RuntimeAnimatorController\thero_anim\t" + B64("idle\t1\tloop\nattack\t2\nrun\t1\tloop");
        bundles["misc/textures/fadeout.png"] = "png";
        bundles["model/other/circleshadow/circleshadow"] = "GameObject\tcircleshadow\t" + B64(".\tUnityEngine.MeshRenderer");
        bundles["model/dissolve"] = "Material\tdissolve";
        bundles["model/mount"] = "GameObject\tmount\t" + B64(".\tUnityEngine.BoxCollider\nbody\tUnityEngine.SkinnedMeshRenderer\nride\t\n");
        StringBuilder list = new StringBuilder("{");
        foreach (KeyValuePair<string, string> b in bundles)
        {
            // misc/ entries are plain files under StreamingAssets, so they get neither the
            // platform folder nor the bundle header.
            bool bundle = !b.Key.StartsWith("misc/");
            string path = bundle ? "assetbundle/" + os + "/" + b.Key : b.Key;
            string file = Path.Combine(TestWorld.StreamingAssets, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, bundle ? "UnityStandInBundle\n" + b.Value + "\n" : b.Value);
            // The comma goes in only once an entry follows the opening brace, since the builder
            // starts at length 1.
            list.AppendFormat("{0}\"{1}\":{{\"version\":1,\"md5\":\"0\"}}", list.Length > 1 ? "," : "", path);
        }
        string listFile = Path.Combine(TestWorld.StreamingAssets, "pack/rawpack/local_res.json");
        Directory.CreateDirectory(Path.GetDirectoryName(listFile));
        File.WriteAllText(listFile, list.Append("}").ToString());

        // Cached statuses and the old service would outlive the previous test; clearing both lets
        // the proxy's Awake restart the service on this list.
        ResService.ResourceStatusCacheDict.Clear();
        Singleton<ResService>.DestroyInstance();
        GameObject main = new GameObject("Main Camera");
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        // Disabled so the engine never runs its Update or LateUpdate; Tick runs those managers
        // once a frame instead of twice.
        main.AddComponent<xClientProxy>().enabled = false;
        // Dropped so no hierarchy read from an earlier test's bundles is kept.
        Singleton<ModelHierarchyManager>.DestroyInstance();
        Assert.True(ModelObjectManager.GetInstance().ReadModelManifest());
    }

    static object Get(LuaScriptMgr lua, string expression)
    {
        // DoString returns every result; only the first is wanted.
        return lua.lua.DoString("return " + expression)[0];
    }

    // One frame of the game: the engine's loop, then the managers as xClientProxy.Update and LateUpdate tick them.
    static void Tick(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            TestWorld.Frames(1);
            ModelObjectManager.GetInstance().OnUpdate();
            Singleton<PoolManager>.GetInstance().OnUpdate();
            TemplateFactoryManager.GetInstance().OnUpdate();
            ModelObjectManager.GetInstance().OnLateUpdate();
            TestWorld.BatchLateTick();
        }
    }

    // Creates a model from Lua as the game does (global `name`) and waits for its success callback.
    static ModelObject Spawn(LuaScriptMgr lua, string name, string res, int entityType, int sceneKey)
    {
        // The global is cleared first so a model left over from an earlier spawn under the same
        // name is not taken for the new one.
        lua.DoString(name + " = nil ModelObjectManager.GetInstance():CreateModelObject(" + sceneKey + ", " + entityType + ", '" + res
            + "', function(m) " + name + " = m end)");
        // Four frames are enough here for the bundle, its dependency and the success callback.
        Tick(4);
        ModelObject model = Get(lua, name) as ModelObject;
        Assert.NotNull(model);
        return model;
    }

    [Fact]
    public void LuaSpawnsAModelFromItsBundlesAndTheManagerPicksIt()
    {
        SetUpModels();
        LuaScriptMgr lua = TestWorld.Lua();
        ModelObject model = Spawn(lua, "spawned", "hero", 3, 77);
        GameObject go = model.GetInstanceObj();
        Assert.Same(model, ModelObjectManager.GetInstance().GetModelObject(Convert.ToInt32(Get(lua, "spawned:GetId()"))));
        Assert.NotNull(model.GetBoneByName("Bip_Prop1"));
        Assert.Equal(CommonConst.MonsterLayer, go.layer);
        Assert.Equal("hero_anim", go.GetComponentInChildren<Animator>().runtimeAnimatorController.name);
        int sceneKey;
        Assert.True(ModelObjectManager.GetInstance().GetSceneKeyByObject(go, out sceneKey));
        Assert.Equal(77, sceneKey);

        // Picking: the model ahead of the main camera is hit at the screen's centre, unless its layer is left out.
        model.SetPosition(0, 0, 5);
        Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        // With nothing excluded the model at the centre is hit; excluding its layer leaves no hit.
        Assert.Equal(new[] { 77 }, ModelObjectManager.GetInstance().GetHitEntitysByScreenPos(centre, new int[0]));
        Assert.Empty(ModelObjectManager.GetInstance().GetHitEntitysByScreenPos(centre, new[] { CommonConst.MonsterLayer }));

        // A dummy (shown while a model's resource downloads) comes from the circle shadow bundle.
        lua.DoString("dummy = nil ModelObjectManager.GetInstance():CreateDummy(function(m) dummy = m end)");
        ModelObject dummy = Get(lua, "dummy") as ModelObject;
        Assert.True(dummy.IsUsingDummy());
        Assert.NotNull(dummy.GetInstance().InstanceObject.GetComponent<MeshRenderer>());
        lua.DoString("spawned:Destroy() dummy:Destroy() spawned = nil dummy = nil");
    }

    [Fact]
    public void AModelTurnsAnimatesIntoLuaTakesEffectsRidesAndGoesBackToThePool()
    {
        SetUpModels();
        LuaScriptMgr lua = TestWorld.Lua();
        ModelObject hero = Spawn(lua, "spawned", "hero", 1, 5);
        Transform trans = hero.GetTransform();
        hero.GetInstance().Renderer.sharedMaterial = new Material(Shader.Find("T1/Role"));

        // Transform and facing from Lua: the model turns 15 degrees a frame toward the wanted facing.
        lua.DoString("spawned:SetPosition(3, 0, 4) spawned:SmoothDir(90)");
        Assert.Equal(new Vector3(3, 0, 4), trans.position);
        Tick(3);
        // 15 degrees a frame: 3 frames give 45.
        Assert.Equal(45f, trans.eulerAngles.y, 1);
        Tick(5);
        // Five more frames would pass 120, but the turn stops at the wanted 90.
        Assert.Equal(90f, trans.eulerAngles.y, 1);

        // Animation: a time callback registered from Lua fires once, half-way through the clip (2 s, 0.1 s a frame).
        lua.DoString(@"
            hits = {}
            key = spawned:RegisterAnimCallback('attack', function() hits[#hits + 1] = spawned:GetCurrentAnimationNormalizedTime() end, 1, 0.5, false)
            spawned:SetAnimation('attack', 1, 0, 0)");
        // At 0.1 s a frame, 8 frames are 0.8 s, 40% of the 2 s clip, so the 0.5 mark is not yet
        // reached; 12 frames are 60%.
        Tick(8);
        Assert.Equal(0L, Convert.ToInt64(Get(lua, "#hits")));
        Tick(4);
        Assert.Equal(1L, Convert.ToInt64(Get(lua, "#hits")));
        Assert.InRange(Convert.ToDouble(Get(lua, "hits[1]")), 0.5, 0.6);
        // The clip runs out at 20 frames and the once callback does not fire again.
        Tick(12);
        Assert.Equal(1L, Convert.ToInt64(Get(lua, "#hits")));
        // A once callback that unregisters itself, or that plays another clip, runs once and is gone.
        lua.DoString(@"
            key = spawned:RegisterAnimCallback('attack', function() hits[#hits + 1] = 0 spawned:UnRegisterAnimCallback(key) end, 1, 0.5, false)
            spawned:SetAnimation('attack', 1, 0, 0)");
        Tick(24);
        Assert.Equal(2L, Convert.ToInt64(Get(lua, "#hits")));
        lua.DoString(@"
            spawned:RegisterAnimCallback('attack', function() hits[#hits + 1] = 0 spawned:SetAnimation('idle', 2, 0, 0) end, 1, 0.5, false)
            spawned:SetAnimation('attack', 1, 0, 0)");
        Tick(12);
        Assert.Equal(3L, Convert.ToInt64(Get(lua, "#hits")));
        // The callback that switched to idle is gone: replaying attack adds no hit.
        lua.DoString("spawned:SetAnimation('attack', 1, 0, 0)");
        Tick(12);
        Assert.Equal(3L, Convert.ToInt64(Get(lua, "#hits")));
        // An unknown clip is refused; a looping one cross-fades in and leaves the loop flag on.
        Assert.Null(Get(lua, "spawned:RegisterAnimCallback('fly', function() end, 1, 0.5, false)"));
        Assert.False(hero.SetAnimation("fly", WrapMode.Once, EAnimCrossFadeType.False, 0f));
        Assert.True(hero.SetAnimation("run", WrapMode.Loop, EAnimCrossFadeType.True, 0f));
        // Asking again for the clip already playing returns false.
        Assert.False(hero.SetAnimation("run", WrapMode.Loop, EAnimCrossFadeType.True, 0f));
        Assert.True(hero.GetInstanceObj().GetComponentInChildren<Animator>().GetBool("loopPlay"));

        // Material effects: blink, flash, fade out (with its Lua callback), dissolve.
        hero.SetBlinkEffect(1f, 1f, 6f);
        Material mat = hero.GetCurrentMaterials()[0];
        Tick(2);
        Assert.True(mat.GetFloat(ShaderManager.IntensityId) > 1f);
        hero.StopBlinkEffect();
        // Stopping puts the intensity back to 1.
        Assert.Equal(1f, mat.GetFloat(ShaderManager.IntensityId));
        hero.OpenFlashEffect(Color.white, Color.red, 2f);
        Assert.True(hero.GetInstanceObj().GetComponent<FlashObject>().enabled);
        hero.CloseFlashEffect();
        Assert.False(hero.GetInstanceObj().GetComponent<FlashObject>().enabled);
        lua.DoString("faded = false spawned:SetFadeOutEffect(1, 0, 0.5, function() faded = true end)");
        // Three frames (0.3 s) leave the fade running; by seven (0.7 s) it has finished and called
        // Lua.
        Tick(3);
        Assert.Equal(false, Get(lua, "faded"));
        Tick(4);
        Assert.Equal(true, Get(lua, "faded"));

        // Dissolve swaps in the bundle's material, runs its threshold and calls Lua back at the end.
        lua.DoString("dissolved = false function on_dissolved() dissolved = true end");
        hero.SetDynamicDissloveEffect(0.25f, 0f, 0.6f, Vector4.zero, "model/dissolve", lua.GetLuaFunction("on_dissolved"));
        Assert.Equal("dissolve", hero.GetCurrentMaterials()[0].name);
        Tick(2);
        // Two frames bring the threshold to 0.5; the third ends the effect and calls Lua.
        Assert.Equal(0.5f, hero.GetCurrentMaterials()[0].GetFloat(ShaderManager.DissloveId));
        Tick(1);
        Assert.Equal(true, Get(lua, "dissolved"));

        // An attached effect sits on its bone until it is removed.
        AttachFxBuildInfo info = new AttachFxBuildInfo();
        // Reset gives the build info its defaults before the fields are set.
        info.Reset();
        info.PSName = "fx_buff";
        info.FxType = AttachedFX.TAttachedFxType.StaticFx;
        info.StickMode.Set(FxStickMode.TStickMode.UserBone, "Bip_Prop1", Vector3.zero);
        info.ForceCreate = true;
        AttachedFX fx = hero.AttachFx(info);
        // The effect takes frames to load before it sits on the bone.
        Tick(2);
        Assert.Single(hero.GetStaticFxList());
        Assert.Same(hero.GetBoneByName("Bip_Prop1"), fx.FX.GetTransform().parent);
        Assert.True(hero.RemoveStaticFx(fx));
        Assert.Empty(hero.GetStaticFxList());

        // Mounting: the rider sits on the mount's "ride" bone and moves with it.
        ModelObject mount = Spawn(lua, "mount", "mount", 6, 6);
        Assert.True(hero.BindMount(mount, Vector3.zero));
        Assert.Same(mount.GetBoneByName("ride"), trans.parent);
        hero.SetPosition(10, 0, 10);
        // Moving the rider moves the mount with it.
        Assert.Equal(new Vector3(10, 0, 10), mount.GetTransform().position);
        hero.UnBindMount();
        Assert.NotSame(mount.GetBoneByName("ride"), trans.parent);

        // Release: the instance goes back to the template's pool and the next model of that template reuses it.
        GameObject used = hero.GetInstanceObj();
        int id = hero.GetId();
        lua.lua.DoString("spawned:Destroy() spawned = nil");
        Assert.Null(ModelObjectManager.GetInstance().GetModelObject(id));
        ModelObject again = Spawn(lua, "spawned", "hero", 3, 7);
        // The pooled instance is reused even though the new model has another entity type and
        // scene key, and it is laid on the monster layer again for type 3.
        Assert.Same(used, again.GetInstanceObj());
        Assert.Equal(CommonConst.MonsterLayer, used.layer);
        Assert.True(used.activeSelf);
        lua.DoString("spawned:Destroy() mount:Destroy() spawned = nil mount = nil hits = nil key = nil faded = nil dissolved = nil on_dissolved = nil");
    }

    [Fact]
    public void LuaCreatesTheAvatarPortraitMovesItsCameraAndDragTurnsTheModel()
    {
        SetUpModels();
        LuaScriptMgr lua = TestWorld.Lua();
        ModelObject hero = Spawn(lua, "hero", "hero", 1, 5);
        UILib.RawImage image = new GameObject("portrait").AddComponent<UILib.RawImage>();
        lua.lua["portrait"] = image;
        lua.lua.DoString(@"
            avatar = AvatarManager.GetInstance():CreateAvatar(hero, 256, 128, 30, false)
            avatar:SetCameraPosition({x = 0, y = 1, z = -3})
            avatar:SetUiSprite(portrait, true)
            copy = AvatarManager.GetInstance():CreateAvatar(hero, 64, 64, 30, true)");
        MyAvatar avatar = Get(lua, "avatar") as MyAvatar;
        Camera cam = avatar.GetCamera();
        Vector3 at = hero.GetTransform().position;
        // The avatar moves the model to y = -2060, away from the scene.
        Assert.Equal(-2060f, at.y);
        Assert.Equal(at + new Vector3(0, 1, -3), cam.transform.position);
        Assert.Equal(CommonConst.AvatarLayer, hero.GetInstanceObj().layer);
        RenderTexture target = cam.targetTexture;
        Assert.Same(target, image.texture);
        // A 256 by 128 request keeps the 2:1 ratio, with a power-of-two height.
        Assert.Equal(2 * target.height, target.width);
        Assert.Equal(0, target.height & (target.height - 1));

        // Dragging the portrait turns the model; a clone is a copy placed a level lower that goes with its avatar.
        PointerEventData drag = new PointerEventData(null);
        drag.delta = new Vector2(-40, 0);
        UI.DragLuaListener listener = avatar.GetEventListener();
        listener.OnBeginDrag(drag);
        listener.OnDrag(drag);
        listener.OnEndDrag(drag);
        // A drag of -40 pixels turns the model to 40 degrees.
        Assert.Equal(40f, hero.GetTransform().eulerAngles.y, 1);
        GameObject clone = GameObject.Find("avatar");
        Assert.NotSame(hero.GetInstanceObj(), clone);
        // The clone sits 60 below the model's -2060.
        Assert.Equal(-2120f, clone.transform.position.y);
        // A resized portrait refreshed with its camera in place renders into the new texture the image shows.
        lua.lua.DoString("avatar.mWidth = 512 avatar:RefreshAvatar()");
        target = avatar.GetCamera().targetTexture;
        Assert.Same(target, image.texture);
        // Width 512 on the same 128-high portrait gives 4:1.
        Assert.Equal(4 * target.height, target.width);
        lua.DoString("copy:DestroyFromMgr() avatar:DestroyFromMgr() avatar = nil copy = nil portrait = nil");
        // Destruction takes effect only after a frame.
        TestWorld.Frames(1);
        // Unity's == reports a destroyed object as null; Assert.Null would see the live C#
        // reference.
        Assert.True(clone == null);
        Assert.Null(avatar.GetCamera());
        lua.DoString("hero:Destroy() hero = nil");
    }

    public class PooledThing : IPooledObjSupporter
    {
        public static int Resets;
        public void Reset() { Resets++; }
    }

    public class PooledLoader : MonoBehaviour, IPooledObjSupporter
    {
        public int resets;
        public void Reset() { resets++; }
    }

    [Fact]
    public void PoolsLendTakeBackResetShrinkAndReleaseTheirObjects()
    {
        TestWorld.Reset();
        // ObjectPool<T>: made with its minimum, watched by the monitor, resets what comes back and shrinks past its point.
        ObjectPool<PooledThing> pool = new ObjectPool<PooledThing>();
        Assert.True(pool.Initialize(typeof(PooledThing), null, 2, 4));
        // A second Initialize on the same pool is refused.
        Assert.False(pool.Initialize(typeof(PooledThing), null, 2, 4));
        Assert.Equal(2, pool.IdleObjCount);
        Assert.StartsWith("最小池大小2", PoolMonitor.GetInstance().GetPoolInfo("PooledThing"));
        List<object> lent = new List<object>();
        // Six rentals from two idle objects grow the pool to six.
        for (int i = 0; i < 6; i++) lent.Add(pool.RentObject());
        Assert.Equal(6, pool.TotalObjCount);
        PooledThing.Resets = 0;
        foreach (object o in lent) pool.GiveBackObject(o.GetHashCode());
        // Returning an object a second time does not reset it again: six resets for six objects.
        pool.GiveBackObject(lent[5].GetHashCode());
        Assert.Equal(6, PooledThing.Resets);
        // Once all are back the pool shrinks to its minimum of 2.
        Assert.Equal(2, pool.TotalObjCount);
        Assert.Equal(2, pool.IdleObjCount);

        // MonoBehaviourPool: components on hidden objects under a parent, shown while lent.
        GameObject parent = new GameObject("Loaders");
        MonoBehaviourPool behaviours = new MonoBehaviourPool();
        int shrinks = 0;
        behaviours.PoolShrinked += () => shrinks++;
        // Minimum 1, shrink point 2: three rentals make three children, and their return shrinks
        // the pool once.
        Assert.True(behaviours.Initialize(typeof(PooledLoader), 1, 2, parent, "Asset"));
        PooledLoader[] loaders = { (PooledLoader)behaviours.RentObject(), (PooledLoader)behaviours.RentObject(), (PooledLoader)behaviours.RentObject() };
        Assert.Equal(3, parent.transform.childCount);
        Assert.True(loaders[1].gameObject.activeSelf);
        foreach (PooledLoader l in loaders) behaviours.GiveBackObject(l.GetHashCode());
        Assert.Equal(1, loaders[0].resets);
        Assert.False(loaders[0].gameObject.activeSelf);
        Assert.Equal(1, shrinks);

        // GameObjectPool: keyed caches; when full every key drops a third; a key's cache is released on request.
        List<GameObject> released = new List<GameObject>();
        GameObjectPool cache = new GameObjectPool(go => released.Add(go), 6);
        for (int i = 0; i < 4; i++) Assert.True(cache.AddCache("a", new GameObject("a" + i)));
        GameObject b0 = new GameObject("b0");
        Assert.True(cache.AddCache("b", b0));
        Assert.False(cache.AddCache("b", b0));
        // The seventh object overflows the size of 6: a drops a third of 4 (one released, 3 left),
        // while b's 2 lose none before the new one makes it 3.
        cache.AddCache("b", new GameObject());
        cache.AddCache("b", new GameObject());
        Assert.Single(released);
        Assert.Equal(3, cache.GetCacheCountByKey("a"));
        Assert.StartsWith("a", cache.TryHitCache("a").name);
        Assert.Equal(2, cache.GetCacheCountByKey("a"));
        cache.ClearCacheByKey("b");
        // Clearing b releases its 3, making 4 in all.
        Assert.Equal(4, released.Count);
        // Keys left unused past the worn time shrink on the pool's tick, a few objects a pass.
        HardWareQuality.QualityInfo quality = HardWareQuality.GetQualityInfo();
        float frequency = quality.mUpdateFrequency, worn = quality.mWornTime;
        // Zero frequency and worn time make every key unused and every Update a pass; the shared
        // quality values are put back after.
        quality.mUpdateFrequency = quality.mWornTime = 0f;
        cache.Update();
        // The first pass leaves one of a's two objects; the second empties a and drops the key.
        Assert.Equal(1, cache.GetCacheCountByKey("a"));
        cache.Update();
        Assert.Empty(cache.GetPoolKeyList());
        quality.mUpdateFrequency = frequency;
        quality.mWornTime = worn;

        // BetterList: grows past its first buffer, inserts, removes, pops and trims to an array.
        BetterList<int> list = new BetterList<int>();
        // 40 items plus the inserted -1 make 41; removing 10 and popping 39 leave 39.
        for (int i = 0; i < 40; i++) list.Add(i);
        list.Insert(0, -1);
        Assert.True(list.Remove(10));
        Assert.Equal(39, list.Pop());
        Assert.Equal(new[] { -1, 0, 1 }, new[] { list[0], list[1], list[2] });
        Assert.Equal(39, list.ToArray().Length);
    }

    [Fact]
    public void PreviewRigShadowsAndGhostTrailsFollowTheModel()
    {
        SetUpModels();
        LuaScriptMgr lua = TestWorld.Lua();
        ModelObject hero = Spawn(lua, "hero", "hero", 1, 5);
        // The art's material, on the template and its instance.
        foreach (GameObject root in new[] { GameObject.Find("ModelTemplatePool"), hero.GetInstanceObj() })
        {
            // Both the pool's template and the live instance get the material.
            foreach (SkinnedMeshRenderer skin in root.GetComponentsInChildren<SkinnedMeshRenderer>(true)) skin.sharedMaterial = new Material(Shader.Find("T1/Role"));
        }

        // The preview rig takes the model under its model root with drag-to-rotate.
        ModelPreview preview = new GameObject("preview").AddComponent<ModelPreview>();
        lua.lua["preview"] = preview;
        lua.lua.DoString("preview:AddModel(hero) preview:SetModelRotate(true, 5, true)");
        Assert.Same(preview.GetModelRoot().transform, hero.GetTransform().parent);
        Assert.True(hero.GetInstanceObj().GetComponent<ModelDragRotate>().isRotateYAxis);
        lua.lua.DoString("preview:SetModelRotate(false, 5, true)");
        // Turning rotation off removes the drag component.
        Assert.Null(hero.GetInstanceObj().GetComponent<ModelDragRotate>());

        // Projector shadow: its camera stands over the target, at the light offset.
        CharacterShadow shadow = CharacterShadow.CreateProjectShadow();
        shadow.OpenShadow(hero);
        Tick(1);
        shadow.SetLightInfo(new Vector3(0, 5, 0), Color.black);
        hero.SetPosition(2, 0, 3);
        Tick(1);
        Transform projector = shadow.transform.Find("ChildCamProjector");
        // The projector's x and z follow the model to (2, 3) once a frame has run.
        Assert.Equal(2f, projector.localPosition.x, 3);
        Assert.Equal(3f, projector.localPosition.z, 3);
        shadow.CloseShadow();
        Assert.False(projector.gameObject.activeSelf);

        // Plane shadow: a camera copied from the main camera draws the model's layer with the shadow shader.
        Assert.True(CharacterPlaneShadow.CreatePlaneShadow().OpenPlaneShadow(true, Color.black, new Vector4(1, 1, 0, 0), 1 << CommonConst.UserLayer, hero));
        Camera planeCam = CharacterPlaneShadow.GetPlaneShadowCamera();
        Assert.Equal(1 << CommonConst.UserLayer, planeCam.cullingMask);
        // Passing false closes the plane shadow.
        CharacterPlaneShadow.CreatePlaneShadow().OpenPlaneShadow(false, Color.black, Vector4.zero, 0, hero);

        // Skill ghost: copies of the model laid out ahead along its facing, one per interval, then put away.
        hero.SetAnimation("attack", WrapMode.Once, EAnimCrossFadeType.False, 0f);
        hero.OpenSkillGhost(0.5f, 3, 1f, 0.5f, 0.1f, 2f);
        Tick(4);
        Transform temp = GameObject.Find("TempGameObjectRoot").transform;
        Assert.Equal(3, temp.childCount);
        Vector3 ahead = hero.GetTransform().forward * 2f;
        // Copies go at one to three steps of 2 units along the facing; the third is 6 ahead.
        Assert.Equal(hero.GetTransform().position + 3 * ahead, temp.GetChild(2).position);
        Assert.Equal(0.5f, temp.GetChild(0).GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.color.a, 3);
        Tick(8);
        Assert.False(temp.GetChild(0).GetComponentInChildren<SkinnedMeshRenderer>().enabled);

        // Motion ghost: sampled while open, put to sleep after its close delay.
        hero.OpenMotionGhost(false, Color.white, 0.1f, 2, 0.5f);
        Tick(6);
        hero.CloseMotionGhost();
        Tick(8);
        Assert.False(hero.GetInstanceObj().GetComponent<MotionGhost2>().enabled);
        lua.lua.DoString("preview:Destroy() preview = nil hero = nil");
    }

    [Fact]
    public void BehaviourHooksAndTheSceneTouchLayerCallLua()
    {
        TestWorld.Reset();
        LuaScriptMgr lua = TestWorld.Lua();
        lua.DoString(@"
            calls = {}
            function note(what) return function(arg) calls[#calls + 1] = what .. (arg and ('=' .. tostring(arg)) or '') end end");
        Func<string, LuaFunction> note = what => lua.lua.GetFunction("note").Invoke<string, LuaFunction>(what);

        // MonoHelper: Start, Update, visibility and OnDestroy reach the functions Lua registered.
        GameObject go = new GameObject("hooked");
        MonoHelper helper = go.AddComponent<MonoHelper>();
        helper.RigisterStartCall(note("start"));
        helper.RigisterUpdateCall(note("update"));
        helper.RigisterBecameVisibleCall(note("seen"));
        helper.RigisterOnDestroy(note("gone"));
        TestWorld.Frames(2);
        go.SendMessage("OnBecameVisible");
        go.SendMessage("OnBecameVisible");
        UnityEngine.Object.Destroy(go);
        TestWorld.Frames(1);
        // Two visibility messages give one "seen", and the frame that destroys the object still
        // updates once before OnDestroy.
        Assert.Equal("start,update,update,seen,update,gone", Get(lua, "table.concat(calls, ',')"));

        // MonoVisible: the first registered callbacks get the scene key on each change of visibility, while it is open.
        lua.DoString("calls = {}");
        MonoVisible visible = new GameObject("visible").AddComponent<MonoVisible>();
        visible.SetSceneKey(42);
        visible.RigisterBecameVisibleCall(note("in"));
        visible.RigisterBecameVisibleCall(note("other"));
        visible.RigisterBecameInVisibleCall(note("out"));
        visible.SendMessage("OnBecameVisible");
        visible.SendMessage("OnBecameVisible");
        visible.SendMessage("OnBecameInvisible");
        visible.ChangeState(false);
        visible.SendMessage("OnBecameVisible");
        // Only the first visible callback runs, a repeated visible is ignored, and after
        // ChangeState(false) nothing is reported.
        Assert.Equal("in=42,out=42", Get(lua, "table.concat(calls, ',')"));

        // InputEventManager: its full-screen layer under the UI's bottom layer hands clicks and drags to Lua.
        lua.DoString("calls = {}");
        InputEventManager input = InputEventManager.GetInstance();
        input.onClick = Get(lua, "function(pos) calls[#calls + 1] = 'click ' .. pos.x .. ',' .. pos.y end") as LuaFunction;
        input.onDragStart = Get(lua, "function(pos, data) calls[#calls + 1] = 'drag ' .. pos.x end") as LuaFunction;
        GameObject dispatcher = GameObject.Find("SceneEventDispatcher");
        Assert.Equal(CommonConst.UILowestLayer, dispatcher.layer);
        PointerEventData data = new PointerEventData(null);
        data.position = new Vector2(100, 50);
        UI.EventListener listener = dispatcher.GetComponent<UI.EventListener>();
        listener.OnPointerClick(data);
        listener.OnBeginDrag(data);
        Assert.Equal("click 100,50,drag 100", Get(lua, "table.concat(calls, ',')"));
        input.onClick = null;
        input.onDragStart = null;
        lua.DoString("calls = nil note = nil");
    }
}
