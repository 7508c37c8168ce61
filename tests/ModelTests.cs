// Models, avatars, animation and pools: a model is spawned from bundles the test writes (the engine stand-in's plain
// bundle format) through the program's own loaders, and the managers are ticked as xClientProxy ticks them each frame.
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
    static string B64(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    // Writes model bundles under StreamingAssets, lists them in the shipped version list and restarts the resource
    // service on it as the program does, then reads the model manifest (hero depends on hero_anim).
    static void SetUpModels()
    {
        TestWorld.Reset();
        string os = ClientInfo.GetOsType();
        Dictionary<string, string> bundles = new Dictionary<string, string>();
        bundles["model/model"] = "AssetBundleManifest\tAssetBundleManifest\ndep\thero\thero_anim\ndep\thero_anim\t\ndep\tmount\t";
        bundles["model/model_shader"] = "Shader\tT1/UI/UIHeadMask";
        bundles["model/model_auxtex"] = "Texture2D\tLight_png";
        bundles["model/hero"] = "GameObject\thero\t" + B64(".\tUnityEngine.BoxCollider\nbody\tUnityEngine.SkinnedMeshRenderer\n"
            + "Bip_Spine1_g/Bip_Prop1\t\nride\t\nhero\t\n");
        bundles["model/hero_anim"] = "RuntimeAnimatorController\thero_anim\t" + B64("idle\t1\tloop\nattack\t2\nrun\t1\tloop");
        bundles["model/dissolve"] = "Material\tdissolve";
        bundles["model/mount"] = "GameObject\tmount\t" + B64(".\tUnityEngine.BoxCollider\nbody\tUnityEngine.SkinnedMeshRenderer\nride\t\n");
        StringBuilder list = new StringBuilder("{");
        foreach (KeyValuePair<string, string> b in bundles)
        {
            string path = "assetbundle/" + os + "/" + b.Key;
            string file = Path.Combine(TestWorld.StreamingAssets, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "UnityStandInBundle\n" + b.Value + "\n");
            list.AppendFormat("{0}\"{1}\":{{\"version\":1,\"md5\":\"0\"}}", list.Length > 1 ? "," : "", path);
        }
        string listFile = Path.Combine(TestWorld.StreamingAssets, "pack/rawpack/local_res.json");
        Directory.CreateDirectory(Path.GetDirectoryName(listFile));
        File.WriteAllText(listFile, list.Append("}").ToString());

        // xClientProxy.Awake sets the delegates and restarts the resource service; its own ticks stay off (Tick does them).
        ResService.ResourceStatusCacheDict.Clear();
        Singleton<ResService>.DestroyInstance();
        new GameObject("Main Camera").AddComponent<xClientProxy>().enabled = false;
        Assert.True(ModelObjectManager.GetInstance().ReadModelManifest());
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
            Type batch = typeof(ModelObjectManager).Assembly.GetType("BatchManager");
            object manager = batch.GetProperty("instance").GetValue(null, null);
            batch.GetMethod("OnLateUpdate").Invoke(manager, null);
        }
    }

    [Fact]
    public void LuaSpawnsAModelFromItsBundlesAndTheManagerPicksIt()
    {
        SetUpModels();
        LuaScriptMgr lua = TestWorld.Lua();
        lua.DoString(@"
            spawned = nil
            model = ModelObjectManager.GetInstance():CreateModelObject(77, 3, 'hero', function(m) spawned = m end)");
        Tick(5);
        object[] r = lua.lua.DoString("return spawned == model, spawned:GetId(), spawned:GetSceneKey()");
        Assert.Equal(true, r[0]);
        ModelObject model = ModelObjectManager.GetInstance().GetModelObject(Convert.ToInt32(r[1]));
        GameObject go = model.GetInstanceObj();
        Assert.NotNull(go);
        Assert.NotNull(model.GetBoneByName("Bip_Prop1"));
        Assert.Equal(CommonConst.MonsterLayer, go.layer);
        Assert.Equal("hero_anim", go.GetComponentInChildren<Animator>().runtimeAnimatorController.name);
        int sceneKey;
        Assert.True(ModelObjectManager.GetInstance().GetSceneKeyByObject(go, out sceneKey));
        Assert.Equal(77, sceneKey);
        lua.DoString("spawned = nil model = nil");
    }

    // Creates a model from Lua as the game does and waits for its success callback.
    static ModelObject Spawn(LuaScriptMgr lua, string name, string res, int entityType, int sceneKey)
    {
        lua.DoString(name + " = nil ModelObjectManager.GetInstance():CreateModelObject(" + sceneKey + ", " + entityType + ", '" + res
            + "', function(m) " + name + " = m end)");
        Tick(4);
        ModelObject model = lua.lua.DoString("return " + name)[0] as ModelObject;
        Assert.NotNull(model);
        return model;
    }

    [Fact]
    public void AModelTurnsAnimatesIntoLuaTakesEffectsRidesAndGoesBackToThePool()
    {
        SetUpModels();
        LuaScriptMgr lua = TestWorld.Lua();
        ModelObject hero = Spawn(lua, "spawned", "hero", 1, 5);
        Transform trans = hero.GetTransform();
        SkinnedMeshRenderer skin = hero.GetInstance().Renderer;
        Material art = new Material(Shader.Find("T1/Role"));
        skin.sharedMaterial = art;

        // Transform and facing from Lua: the model turns 15 degrees a frame toward the wanted facing.
        lua.DoString("spawned:SetPosition(3, 0, 4) spawned:SmoothDir(90)");
        Assert.Equal(new Vector3(3, 0, 4), trans.position);
        Tick(3);
        Assert.Equal(45f, trans.eulerAngles.y, 1);
        Tick(5);
        Assert.Equal(90f, trans.eulerAngles.y, 1);
        Assert.Equal(CommonConst.UserLayer, hero.GetInstanceObj().layer);

        // Animation: a time callback registered from Lua fires once, half-way through the clip (2 s, 0.1 s a frame).
        lua.DoString(@"
            hits = {}
            key = spawned:RegisterAnimCallback('attack', function() hits[#hits + 1] = spawned:GetCurrentAnimationNormalizedTime() end, 1, 0.5, false)
            spawned:SetAnimation('attack', 1, 0, 0)");
        Assert.Equal("attack", hero.GetCurrentAnimationName());
        Assert.Equal(2f, hero.GetAnimateLength("attack"));
        Tick(8);
        Assert.Equal(0L, Convert.ToInt64(lua.lua.DoString("return #hits")[0]));
        Tick(4);
        object[] hit = lua.lua.DoString("return #hits, hits[1]");
        Assert.Equal(1L, Convert.ToInt64(hit[0]));
        Assert.InRange(Convert.ToDouble(hit[1]), 0.5, 0.6);
        Tick(12);
        Assert.Equal(1L, Convert.ToInt64(lua.lua.DoString("return #hits")[0]));
        // An unknown clip is refused; a looping one cross-fades in and leaves the loop flag on.
        Assert.Null(lua.lua.DoString("return spawned:RegisterAnimCallback('fly', function() end, 1, 0.5, false)")[0]);
        Assert.True(hero.SetAnimation("run", WrapMode.Loop, EAnimCrossFadeType.True, 0f), "run");
        Assert.False(hero.SetAnimation("run", WrapMode.Loop, EAnimCrossFadeType.True, 0f));
        Assert.True(hero.GetInstanceObj().GetComponentInChildren<Animator>().GetBool("loopPlay"), "loop");

        // Material effects: blink, flash, fade out (with its Lua callback), dissolve.
        hero.SetBlinkEffect(1f, 1f, 6f);
        Material mat = hero.GetCurrentMaterials()[0];
        Assert.NotSame(art, mat);
        Tick(2);
        Assert.True(mat.GetFloat(ShaderManager.IntensityId) > 1f, "blink " + mat.shader);
        hero.StopBlinkEffect();
        Assert.Equal(1f, mat.GetFloat(ShaderManager.IntensityId));
        hero.OpenFlashEffect(Color.white, Color.red, 2f);
        Assert.True(hero.GetInstanceObj().GetComponent<FlashObject>().enabled);
        hero.CloseFlashEffect();
        Assert.False(hero.GetInstanceObj().GetComponent<FlashObject>().enabled);
        lua.DoString("faded = false spawned:SetFadeOutEffect(1, 0, 0.5, function() faded = true end)");
        Tick(3);
        Assert.Equal(false, lua.lua.DoString("return faded")[0]);
        Tick(4);
        Assert.Equal(true, lua.lua.DoString("return faded")[0]);

        // Wave fade and dissolve run on the materials and call Lua back when done.
        lua.DoString("waved = false spawned:SetWaveFadeEffect(1, 2, 0.3, function() waved = true end)");
        Tick(4);
        Assert.Equal(true, lua.lua.DoString("return waved")[0]);
        Assert.Equal(0f, hero.GetCurrentMaterials()[0].GetFloat("_RevealAmount"));

        lua.DoString("dissolved = false function on_dissolved() dissolved = true end");
        hero.SetDynamicDissloveEffect(0.25f, 0f, 0.6f, Vector4.zero, "model/dissolve", lua.GetLuaFunction("on_dissolved"));
        Assert.Equal("dissolve", hero.GetCurrentMaterials()[0].name);
        Tick(2);
        Assert.Equal(0.5f, hero.GetCurrentMaterials()[0].GetFloat(ShaderManager.DissloveId));
        Tick(1);
        Assert.Equal(true, lua.lua.DoString("return dissolved")[0]);

        // An attached effect sits on its bone until it is removed.
        AttachFxBuildInfo info = new AttachFxBuildInfo();
        info.Reset();
        info.PSName = "fx_buff";
        info.FxType = AttachedFX.TAttachedFxType.StaticFx;
        info.StickMode.Set(FxStickMode.TStickMode.UserBone, "Bip_Prop1", Vector3.zero);
        info.ForceCreate = true;
        AttachedFX fx = hero.AttachFx(info);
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
        Assert.Equal(new Vector3(10, 0, 10), mount.GetTransform().position);
        hero.UnBindMount();
        Assert.NotSame(mount.GetBoneByName("ride"), trans.parent);

        // Release: the instance goes back to the template's pool and the next model of that template reuses it.
        GameObject used = hero.GetInstanceObj();
        int id = hero.GetId();
        lua.lua.DoString("spawned:Destroy() spawned = nil");
        Assert.Null(ModelObjectManager.GetInstance().GetModelObject(id));
        ModelObject again = Spawn(lua, "spawned", "hero", 3, 7);
        Assert.Same(used, again.GetInstanceObj());
        Assert.Equal(CommonConst.MonsterLayer, used.layer);
        Assert.True(used.activeSelf);
        lua.DoString("spawned:Destroy() mount:Destroy() spawned = nil mount = nil hits = nil key = nil faded = nil waved = nil dissolved = nil on_dissolved = nil");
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
        MyAvatar avatar = lua.lua.DoString("return avatar")[0] as MyAvatar;
        Camera cam = avatar.GetCamera();
        Vector3 at = hero.GetTransform().position;
        Assert.Equal(-2060f, at.y);
        Assert.Equal(at + new Vector3(0, 1, -3), cam.transform.position);
        Assert.Equal(CommonConst.AvatarLayer, hero.GetInstanceObj().layer);
        RenderTexture target = cam.targetTexture;
        Assert.Same(target, image.texture);
        Assert.Equal(2 * target.height, target.width);
        Assert.Equal(0, target.height & (target.height - 1));

        // Dragging the portrait turns the model; a clone is a copy of its own, a level lower, and goes with its avatar.
        PointerEventData drag = new PointerEventData(null);
        drag.delta = new Vector2(-40, 0);
        UI.DragLuaListener listener = avatar.GetEventListener();
        listener.OnBeginDrag(drag);
        listener.OnDrag(drag);
        listener.OnEndDrag(drag);
        Assert.Equal(40f, hero.GetTransform().eulerAngles.y, 1);
        MyAvatar copy = lua.lua.DoString("return copy")[0] as MyAvatar;
        GameObject clone = GameObject.Find("avatar");
        Assert.NotSame(hero.GetInstanceObj(), clone);
        Assert.Equal(-2120f, clone.transform.position.y);
        lua.DoString("copy:DestroyFromMgr() avatar:DestroyFromMgr() avatar = nil copy = nil portrait = nil");
        TestWorld.Frames(1);
        Assert.True(clone == null);
        Assert.Null(avatar.GetCamera());
        Assert.NotNull(hero.GetInstanceObj());
        lua.DoString("hero:Destroy() hero = nil");
    }
}
