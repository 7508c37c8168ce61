// The Lua bindings: every *Wrap registered by LuaLoader.RegisterAll under its name, delegates made by DelegateFactory
// from Lua functions, and the rules the wraps rest on (base-class lookup, struct write-back, __eq/__tostring, errors
// raised as Lua errors, LuaTable reads), each driven from Lua chunks run in the program's LuaScriptMgr.
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test here calls TestWorld.Reset first and sets each Lua global it used back to nil, so the
/// shared LuaScriptMgr state keeps no leftovers for later tests.
/// </summary>
public class LuaBindingTests
{
    // Every wrapped type of the first commit; its wrap registers it in Lua at its full name (namespace or outer class as
    // modules, e.g. UILib.Button, FxManager.ShareTexture, DG.Tweening.DOTweenModuleUI.Utils).
    private static readonly Type[] Wrapped =
    {
        typeof(AStarPoint), typeof(Aoi), typeof(AsyncResLoader), typeof(AttachFxBuildInfo), typeof(AvatarManager),
        typeof(CSSleepManager), typeof(CSceneFxManager), typeof(CookieManagerSpace.CookieManager),
        typeof(DG.Tweening.Core.ABSSequentiable), typeof(DG.Tweening.DOTweenModuleUI), typeof(DG.Tweening.DOTweenModuleUI.Utils),
        typeof(FWMovement), typeof(FxManager), typeof(FxManager.ShareTexture), typeof(HardWareQuality),
        typeof(HardWareQuality.QualityInfo), typeof(ImageEffectBase), typeof(ImageEffectManager), typeof(LevelZipManager),
        typeof(LocationService), typeof(ModelDragRotate), typeof(ModelObjectManager), typeof(ModelPreview), typeof(MyAvatar),
        typeof(NavMeshInstance), typeof(NetManager), typeof(NoticePush), typeof(ParticleSystemClipper), typeof(PlanarReflection),
        typeof(Protocal), typeof(SceneFxBuildInfo), typeof(StatManager.PerformanceModule), typeof(UI.BasePostMaterial),
        typeof(UI.BasePostUIMaterial), typeof(UI.ButtonLuaListener), typeof(UI.ClickLuaListener), typeof(UI.DragLuaListener),
        typeof(UI.EventLuaListener), typeof(UI.PenetratePointerEventer), typeof(UI.PenetrateScrollRectEventer),
        typeof(UI.PostUIDiscolorMaterial), typeof(UI.PostUIDissolveMaterial), typeof(UI.PostUIFrostedGlassMaterial),
        typeof(UI.PostUIGrayMaterial), typeof(UI.UIRtfUtil), typeof(UI.UITfUtil), typeof(UI.UIView), typeof(UI.UIVirtualList),
        typeof(UIFollowTarget), typeof(UILib.AspectRatioFitter), typeof(UILib.Button), typeof(UILib.ColorGraphic),
        typeof(UILib.ContentSizeFitter), typeof(UILib.Dropdown), typeof(UILib.EmptyGraphic), typeof(UILib.GraphicColorGradientEffect),
        typeof(UILib.ScrollRect), typeof(UILib.Selectable), typeof(UILib.Shadow), typeof(UILib.Slider), typeof(UILib.TextBoldEffect),
        typeof(UILib.TextColorGradientEffect), typeof(UILib.TextLink), typeof(UILoadPanel), typeof(UIMeshText),
        typeof(UnityEngine.Transform), typeof(VisualPropertyInfo),
    };

    private static object[] Run(string chunk)
    {
        // The second argument names the chunk, which Lua puts in the location part of its error
        // messages.
        return TestWorld.Lua().lua.DoString(chunk, "LuaBindingTests");
    }

    [Fact]
    public void RegisterAllBindsEveryWrapUnderItsName()
    {
        TestWorld.Reset();
        LuaScriptMgr mgr = TestWorld.Lua();
        LuaTable names = mgr.lua.NewTable();
        for (int i = 0; i < Wrapped.Length; i++)
        {
            // Keys start at 1 because ipairs in the chunk begins at index 1 and stops at the first
            // gap, so a key 0 would never be visited.
            names[i + 1] = Wrapped[i].FullName;
        }
        mgr.lua["__binding_names"] = names;
        // Disposing drops only the C# handle; the global still keeps the table alive for the chunk
        // below.
        names.Dispose();
        // The class table at the dotted path gives back its C# type (GetClassType), or, for a wrap without it, makes one.
        object[] r = Run(@"
            local bad = {}
            for _, full in ipairs(__binding_names) do
                local T = _G
                for part in full:gsub('%+', '.'):gmatch('[^.]+') do T = type(T) == 'table' and T[part] or nil end
                local ok, got = pcall(function() return T.GetClassType and tostring(T.GetClassType()) or tostring(T.New()) end)
                if not ok or (got ~= full and got ~= full:match('[^.+]+$')) then bad[#bad + 1] = full .. ': ' .. tostring(got) end
            end
            __binding_names = nil
            return table.concat(bad, '\n')");
        // An empty string means no name failed; otherwise each failing line reads "name: error or
        // result".
        Assert.Equal("", r[0]);
    }

    [Fact]
    public void LuaFunctionBecomesADelegateThroughDelegateFactoryAndIsCalledBack()
    {
        TestWorld.Reset();
        // Aoi.aoiDelegate(f) builds an Aoi.aoiDelegate from a Lua function (DelegateTraits -> DelegateFactory); Aoi's
        // OnUpdate calls it (C# -> Lua) with the enum type and the id of the entity that came into the watcher's range.
        object[] r = Run(@"
            local aoi = Aoi.GetInstance()
            local seen = {}
            local d = Aoi.aoiDelegate(function(tp, id) seen[#seen + 1] = tp .. ':' .. id end)
            aoi:SetEnable(true)
            aoi:RegisterEnterCallBackDelegate(4, d)
            aoi:AddEntity(true, 0, 1, {x = 0, y = 0})
            aoi:AddEntity(false, 4, 77, {x = 2, y = 1})
            aoi:OnUpdate()
            aoi:ClearAll()
            aoi:SetEnable(false)
            aoi:RegisterEnterCallBackDelegate(4, nil)
            return table.concat(seen, ','), tostring(d)");
        Assert.Equal("4:77", r[0]);
        // tostring on the delegate userdata gives the C# type's ToString, which shows that the Lua
        // function was wrapped as Aoi.aoiDelegate.
        Assert.Equal(typeof(Aoi.aoiDelegate).ToString(), r[1]);

        // the same kind of delegate taken by a wrap's setter from a Lua function, called from C#
        UI.UIVirtualList list = new GameObject("list").AddComponent<UI.UIVirtualList>();
        TestWorld.Lua().lua["__list"] = list;
        // Assigning a Lua function goes through the wrap's setter, which turns it into the field's
        // delegate type; the callback writes a global because it returns nothing to C#.
        Run("__list.onMoveToMinPos = function(atMin) __atMin = atMin end  __list = nil");
        list.onMoveToMinPos(true);
        // The Lua boolean comes back to C# as a boxed bool, so Equal compares it with true
        // directly.
        Assert.Equal(true, TestWorld.Lua().lua["__atMin"]);
        Run("__atMin = nil");
    }

    [Fact]
    public void ClassTablesLookUpBasesWriteStructsBackAndCompareAndPrintObjects()
    {
        TestWorld.Reset();
        GameObject go = new GameObject("panel");
        TestWorld.Lua().lua["__go"] = go;
        // luminance is read back after SetMaterialEnable, a method found only through the base
        // class table, to show that the call ran on the derived component and the field still
        // holds 0.25.
        object[] r = Run(@"
            local go = __go
            __go = nil
            -- SetMaterialEnable is registered only by the base class UI.BasePostUIMaterial
            local gray = go:AddComponent(UI.PostUIGrayMaterial.GetClassType())
            gray.luminance = 0.25
            gray:SetMaterialEnable(false)
            local base = tostring(gray.luminance)
            -- AStarPoint is a struct: a setter changes the boxed copy the userdata holds
            local p = AStarPoint.New(1, 2)
            local q = p
            q.x = 7
            p.y = p.y + 1
            local struct = p.x .. ',' .. p.y
            -- the same C# object is the same Lua value; wraps' __eq and __tostring
            local same = UI.ButtonLuaListener.Get(go) == UI.ButtonLuaListener.Get(go)
            local other = UI.ButtonLuaListener.Get(go) == UI.ClickLuaListener.Get(go)
            return base, struct, same, other, tostring(p), tostring(gray), tostring(Aoi.GetInstance())");
        Assert.Equal("0.25", r[0]);
        // In Lua, q = p copies the reference to one userdata, so q.x = 7 shows through p, while
        // p.y goes from 2 to 3: "7,3".
        Assert.Equal("7,3", r[1]);
        // Both Get calls return the same component, pushed as the same Lua value, so == is true;
        // two different components on one GameObject compare false.
        Assert.Equal(true, r[2]);
        Assert.Equal(false, r[3]);
        Assert.Equal("(7,3)", r[4]);
        // tostring of a Unity component gives its GameObject name followed by the component type
        // in parentheses.
        Assert.Equal("panel (UI.PostUIGrayMaterial)", r[5]);
        Assert.Equal("Aoi", r[6]);
    }

    [Fact]
    public void ErrorsInCSharpAreCatchableLuaErrorsWithTheirMessage()
    {
        TestWorld.Reset();
        LuaScriptMgr mgr = TestWorld.Lua();
        mgr.lua["__tf"] = new GameObject("root").transform;
        // err keeps only the first line of each message, dropping any traceback, and prefixes the
        // pcall status, so a failed call yields a line starting "false ". The five calls fill out
        // with one line each.
        object[] r = Run(@"
            local aoi, tf = Aoi.GetInstance(), __tf
            __tf = nil
            local function err(f) local ok, e = pcall(f) return tostring(ok) .. ' ' .. tostring(e):gsub('\n.*', '') end
            local out = {
                -- a wrong argument, a wrong argument count, an exception thrown by the C# method
                err(function() aoi:SetEnable('yes') end),
                err(function() aoi:SetEnable() end),
                err(function() UI.UITfUtil.FindObject(tf, 'no/such/child') end),
                -- a variable the class does not have
                err(function() aoi.noSuchField = 1 end),
                -- a Lua error raised in a callback that C# (Aoi.OnUpdate) called comes back out with its message
                err(function()
                    aoi:RegisterEnterCallBack(5, function() error('boom in callback') end)
                    aoi:SetEnable(true)
                    aoi:AddEntity(true, 0, 1, {x = 0, y = 0})
                    aoi:AddEntity(false, 5, 9, {x = 1, y = 0})
                    aoi:OnUpdate()
                end),
            }
            aoi:ClearAll()
            aoi:SetEnable(false)
            aoi:RegisterEnterCallBack(5, nil)
            return table.concat(out, '\n')");
        string[] lines = ((string)r[0]).Split('\n');
        // Five lines means each err call produced exactly one line, so the multi-line messages
        // were cut as intended.
        Assert.Equal(5, lines.Length);
        Assert.All(lines, l => Assert.StartsWith("false ", l));
        // SetEnable counts self as argument 1, so the string given as its only parameter is
        // reported as argument #2.
        Assert.Contains("bad argument #2 (boolean expected, got string)", lines[0]);
        Assert.Contains("no overload for method takes '1' arguments", lines[1]);
        // The failed lookup of the missing child ends in a NullReferenceException inside C#, which
        // reaches Lua as an error carrying the exception name.
        Assert.Contains("NullReferenceException", lines[2]);
        Assert.Contains("noSuchField does not exist", lines[3]);
        // The error raised in the Lua callback crosses C# (OnUpdate) and reaches the outer pcall
        // with its text intact.
        Assert.Contains("boom in callback", lines[4]);

        // an error that no chunk catches reaches C# as a LuaException, and the state goes on
        LuaException ex = Assert.Throws<LuaException>(() => mgr.DoString("Aoi.GetInstance():SetRadis(1, 'far', 2)"));
        Assert.Contains("bad argument #3 (number expected, got string)", ex.Message);
        // An empty Lua stack after the failure shows the error path popped everything it pushed; a
        // leftover value would pile up over later calls.
        Assert.Equal(0, LuaDLL.lua_gettop(mgr.lua.L));
        Assert.Equal(3.0, Convert.ToDouble(Run("return 1 + 2")[0]));
    }

    [Fact]
    public void LuaTablesAreReadByIndexLengthAndDictTable()
    {
        TestWorld.Reset();
        LuaScriptMgr mgr = TestWorld.Lua();
        // The table mixes integer keys, a string key and a false value; false is kept as an entry,
        // whereas a nil value would not be stored at all.
        mgr.DoString(@"__jumps = { [3] = { [5] = { weight = 2, path_list = { { x = 1 }, { x = 2.5 } } } }, name = 'j', [10] = false }");
        LuaTable jumps = mgr.GetLuaTable("__jumps");
        Dictionary<object, object> entries = new Dictionary<object, object>();
        // ToDictTable lists only the top level, the keys 3, "name" and 10, so Count is 3.
        foreach (DictionaryEntry e in jumps.ToDictTable())
        {
            entries[e.Key] = e.Value;
        }
        Assert.Equal(3, entries.Count);
        Assert.Equal("j", entries["name"]);
        // Numeric keys arrive as double, so lookups must use 10.0 and 3.0; an int key would not
        // match.
        Assert.Equal(false, entries[10.0]);
        // the program's reads (DijFindPath.InitSceneJumps): keys by Convert.ToInt32, Lua integers unboxed as double
        LuaTable child = null;
        foreach (DictionaryEntry e in ((LuaTable)entries[3.0]).ToDictTable())
        {
            // The inner table has the single key 5, so the loop runs once and leaves child set to
            // its value.
            Assert.Equal(5, Convert.ToInt32(e.Key));
            child = (LuaTable)e.Value;
        }
        // weight arrives as a boxed double and must be unboxed as double before the cast to float.
        Assert.Equal(2f, (float)(double)child["weight"]);
        LuaTable pathList = (LuaTable)child["path_list"];
        // Length counts the two array entries of path_list; index 2 is the second entry, with x
        // 2.5.
        Assert.Equal(2, pathList.Length);
        Assert.Equal(2.5, (double)((LuaTable)pathList[2])["x"]);
        // Reading past the end gives null, not an exception.
        Assert.Null(pathList[3]);
        // a write from C# is seen by Lua
        child["weight"] = 4;
        Assert.Equal(4.0, Convert.ToDouble(Run("local w = __jumps[3][5].weight __jumps = nil return w")[0]));
        // Each LuaTable handle taken on the C# side is released; the Lua table itself was dropped
        // when the chunk set __jumps to nil.
        pathList.Dispose();
        child.Dispose();
        jumps.Dispose();
    }
}
