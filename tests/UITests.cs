// UI: views from Lua through UIResManager, Lua listeners and penetrating eventers, the virtual list, rich text, UI tweens,
// the follow target, the post UI gray material and HUD text.
using System.Collections.Generic;
using System.IO;
using System.Text;
using LuaInterface;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Image = UnityEngine.UI.Image;
using Xunit;

/// <summary>
/// xUnit builds a new instance for every test, so the constructor gives each test a fresh world and
/// Dispose runs after it. The Lua state is not rebuilt: TestWorld.Lua starts it once per process,
/// which is why each test ends by setting its own Lua globals back to nil.
/// </summary>
public class UITests : System.IDisposable
{
    // Writes bundles of the engine stand-in's plain format under StreamingAssets, lists them in the shipped local_res.json
    // and starts the game's proxy, whose Awake has ResService read that list.
    static void ShipBundles(Dictionary<string, string> bundles)
    {
        // The map is built by hand. An entry gets a leading comma only when the builder already
        // holds more than the opening brace. With two bundles this gives {"p1":{...},"p2":{...}}.
        StringBuilder json = new StringBuilder("{");
        foreach (KeyValuePair<string, string> b in bundles)
        {
            // The same relative path serves as the file's place under StreamingAssets and as its
            // key in local_res.json, so the two always agree.
            string path = Util.GetAssetPath(b.Key);
            string file = Path.Combine(TestWorld.StreamingAssets, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The first line is a fixed header. The lines after it are the bundle's object
            // records: a Prefab record, or the tab-separated lines given by the caller.
            File.WriteAllText(file, "UnityStandInBundle\n" + b.Value);
            // The doubled braces in the format string are literal braces. Each entry becomes
            // "path":{"version":1,"md5":"m"}, and the separator argument is empty for the first
            // entry.
            json.AppendFormat("{0}\"{1}\":{{\"version\":1,\"md5\":\"m\"}}", json.Length > 1 ? "," : "", path);
        }
        string list = Path.Combine(TestWorld.StreamingAssets, "pack/rawpack/local_res.json");
        Directory.CreateDirectory(Path.GetDirectoryName(list));
        // The closing brace is appended only after the loop, so an empty dictionary still writes a
        // valid "{}".
        File.WriteAllText(list, json.Append("}").ToString());
        File.WriteAllText(Path.Combine(TestWorld.StreamingAssets, "infox"), "{\"offset\":\"0\",\"t\":\"1\",\"size\":\"0\"}");
        // The cache is static, so without this clear it would keep statuses from an earlier test's
        // bundles when the new list is read.
        ResService.ResourceStatusCacheDict.Clear();
        // the game's proxy (its Awake sets up paths, UI managers and ResService), with its per-frame start left out
        xClientProxy.Pause();
        new GameObject("Main Camera").AddComponent<xClientProxy>();
    }

    /// <summary>
    /// Reset destroys the objects of the previous test before anything else runs. The loop after it
    /// clears each UI manager's private static instanceDestroyed flag by reflection.
    /// </summary>
    public UITests()
    {
        TestWorld.Reset();
        // an application quit in an earlier test ran the UI managers' OnDestroy, which bars them for the rest of the process
        foreach (System.Type manager in new[] { typeof(UIManager), typeof(UIResManager) })
            manager.GetField("instanceDestroyed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>
    /// This runs after every test, even a failing one, so the Pause in ShipBundles never leaks into
    /// the next test.
    /// </summary>
    public void Dispose()
    {
        xClientProxy.Resume();
    }

    /// <summary>
    /// Builds one prefab record: the word GameObject, a tab, the name, a tab, then the node lines
    /// joined by newlines and Base64-encoded, and a final newline. Each node line is a path, a tab
    /// and comma-separated component types; "." stands for the root. Prefab("v", "a", "b") encodes
    /// "a\nb".
    /// </summary>
    static string Prefab(string name, params string[] nodes)
    {
        return "GameObject\t" + name + "\t" + System.Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("\n", nodes))) + "\n";
    }

    // One frame as xClientProxy runs it for UI loads: the engine loop, then BatchManager's late tick.
    static void Frame(int count)
    {
        // Frame(3) runs three engine steps, each followed by one batch late tick. A plain
        // TestWorld.Frames call would leave out the late tick.
        for (int i = 0; i < count; i++)
        {
            TestWorld.Frames(1);
            TestWorld.BatchLateTick();
        }
    }

    static object Lua(string chunk)
    {
        // DoString hands back the chunk's return values as an array. Only the first is kept, and
        // null comes back when the chunk returns nothing. For example, Lua("return view_a") yields
        // the UIView itself.
        object[] r = TestWorld.Lua().lua.DoString(chunk);
        return r != null && r.Length > 0 ? r[0] : null;
    }

    [Fact]
    public void ViewOpensFromLuaOnItsLayerShowsHidesAndCloses()
    {
        ShipBundles(new Dictionary<string, string>
        {
            { "ugui/uiprefab/login/loginview", Prefab("loginview", ".\tUnityEngine.RectTransform", "btn\tUnityEngine.RectTransform,UILib.Image") },
            // an atlas over its texture icons with one sprite, coin: "icons\ncoin\t0,0,16,16\n"
            { "ugui/uiatlas/icons", "UILib.UIAtlasHolder\ticons\taWNvbnMKY29pbgkwLDAsMTYsMTYK\nTexture2D\ticons\n" },
        });
        // Each callback asserts that it is called with the same table passed to UI.UIView.New,
        // then logs "tag:Name". The order of ui_calls therefore shows the order of the callbacks.
        // The asserts below expect uiLayer 5 to place the view under the Popup layer node.
        Lua(@"
            ui_calls = {}
            function make_view(tag)
                local t = {}
                for _, n in ipairs({'OnPrefabReady', 'OnAssetsReady', 'OnShow', 'OnHide', 'OnClose'}) do
                    t[n] = function(self) assert(self == t) table.insert(ui_calls, tag .. ':' .. n) end
                end
                local v = UI.UIView.New(t)
                v.assetPath = 'login/loginview'
                v.isRootUI = true
                v.uiLayer = 5
                v:LoadUIViewPrefab()
                return v
            end
            view_a = make_view('a')");
        // Three frames let view_a finish loading before view_b exists, so all of a's callbacks are
        // logged before any of b's.
        Frame(3);
        Lua("view_b = make_view('b')");

        // No frame is stepped between making view_b and this assert, so b's three callbacks must
        // already have run inside make_view.
        Assert.Equal("a:OnPrefabReady a:OnAssetsReady a:OnShow b:OnPrefabReady b:OnAssetsReady b:OnShow", Lua("return table.concat(ui_calls, ' ')"));
        UIView a = (UIView)Lua("return view_a");
        UIView b = (UIView)Lua("return view_b");
        // The root view is parented under the layer node, and its canvas uses that layer's sorting
        // layer name.
        Assert.Same(UIManager.Instance.GetUILayerParentNode(UILayer.Popup).transform, a.gameObject.transform.parent);
        Assert.True(a.gameObject.activeSelf);
        Assert.NotNull(a.gameObject.transform.Find("btn").GetComponent<UILib.Image>());
        Assert.Equal("UIPopup", a.uiCanvas.sortingLayerName);
        // Views opened later on the same layer get a higher sorting order, so they draw above
        // earlier ones.
        Assert.True(b.GetSortingOder() > a.GetSortingOder(), "the later view sorts above");

        // the view sets a sprite from an atlas bundle and calls back with the image
        TestWorld.Lua().lua["ui_img"] = a.gameObject.transform.Find("btn").GetComponent<UILib.Image>();
        // The arguments are the image, the atlas bundle name, the sprite name and a callback. The
        // callback receives the image, whose sprite the test then reads by name.
        Lua("ui_calls = {} view_a:SetSpriteCB(ui_img, 'icons', 'coin', function(img) table.insert(ui_calls, 'sprite:' .. img.name .. ':' .. img.sprite.name) end)");
        // The atlas bundle loads over these frames, and the callback fires only once the load has
        // finished.
        Frame(3);
        Assert.Equal("sprite:btn:coin", Lua("return table.concat(ui_calls, ' ')"));

        // Hiding logs OnHide and closing logs OnClose, both in the same call with no frame
        // stepped. After closing, the view's gameObject is expected to be null.
        Lua("ui_calls = {} view_a:OnInvisible() view_a:CloseUI()");
        Assert.Equal("a:OnHide a:OnClose", Lua("return table.concat(ui_calls, ' ')"));
        Assert.Null(a.gameObject);
        Lua("ui_calls = nil make_view = nil view_a = nil view_b = nil ui_img = nil");
    }

    [Fact]
    public void ViewHiddenBeforeItsPrefabLoadsStaysHidden()
    {
        ShipBundles(new Dictionary<string, string>
        {
            { "ugui/uiprefab/login/loginview", Prefab("loginview", ".\tUnityEngine.RectTransform") },
        });
        // With showUIThenLoadPrefabRes set, the view is hidden before its prefab has loaded. The
        // hidden state must still apply once the prefab arrives.
        Lua(@"
            view_h = UI.UIView.New({})
            view_h.assetPath = 'login/loginview'
            view_h.showUIThenLoadPrefabRes = true
            view_h:LoadUIViewPrefab()
            view_h:OnInvisible()");
        Frame(3);
        UIView v = (UIView)Lua("return view_h");
        Assert.NotNull(v.gameObject);
        // The prefab loaded during the frames but stays inactive, as asked earlier. OnVisible then
        // activates it without a frame.
        Assert.False(v.gameObject.activeSelf);
        Lua("view_h:OnVisible()");
        Assert.True(v.gameObject.activeSelf);
        Lua("view_h:CloseUI() view_h = nil");
    }

    /// <summary>
    /// clickCount defaults to 1. Passing 2 makes the button listener report a double click.
    /// </summary>
    static PointerEventData Pointer(int clickCount = 1)
    {
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.clickCount = clickCount;
        return data;
    }

    /// <summary>
    /// Execute targets only the given object and does not walk up to its parents. When no data is
    /// passed, a fresh single-click pointer is used.
    /// </summary>
    static void Send<T>(GameObject go, ExecuteEvents.EventFunction<T> handler, PointerEventData data = null) where T : IEventSystemHandler
    {
        ExecuteEvents.Execute(go, data ?? Pointer(), handler);
    }

    [Fact]
    public void LuaListenersCallTheirLuaFunctionsForEachEvent()
    {
        // Pointer reads EventSystem.current, so an EventSystem must exist before any event is
        // sent.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject btn = new GameObject("btn");
        GameObject drag = new GameObject("drag");
        GameObject evt = new GameObject("evt");
        GameObject drop = new GameObject("drop");
        LuaState lua = TestWorld.Lua().lua;
        lua["ui_btn"] = btn;
        lua["ui_drag"] = drag;
        lua["ui_evt"] = evt;
        Lua(@"
            ui_calls = {}
            local function rec(name) return function() table.insert(ui_calls, name) end end
            local b = UI.ButtonLuaListener.Get(ui_btn)
            b.onPointerEnter = rec('enter') b.onPointerExit = rec('exit')
            b.onClickDown = rec('down') b.onClickUp = rec('up') b.onClick = rec('click') b.onDblClick = rec('dbl')
            b.onLongPress = function(go) table.insert(ui_calls, 'long:' .. go.name) end
            b.onLongPressUp = rec('longup')
            local d = UI.DragLuaListener.Get(ui_drag)
            d.onBeginDrag = rec('begin') d.onDrag = rec('drag') d.onEndDrag = rec('end')
            local e = UI.EventLuaListener.Get(ui_evt)
            e.onClick = rec('eclick') e.onScroll = rec('scroll') e.onSelect = rec('select')
            function ui_take() local s = table.concat(ui_calls, ' ') ui_calls = {} return s end");

        // The expected log shows that the click with clickCount 2 fires dbl and then click again.
        Send(btn, ExecuteEvents.pointerEnterHandler);
        Send(btn, ExecuteEvents.pointerDownHandler);
        Send(btn, ExecuteEvents.pointerUpHandler);
        Send(btn, ExecuteEvents.pointerClickHandler);
        Send(btn, ExecuteEvents.pointerClickHandler, Pointer(2));
        Assert.Equal("enter down up click dbl click", Lua("return ui_take()"));

        // Frames run at a fixed 0.1 s (set in TestWorld.Reset). After five frames, or 0.5 s, only
        // "down" is logged, so no long press has fired yet.
        Send(btn, ExecuteEvents.pointerDownHandler);
        TestWorld.Frames(5);
        Assert.Equal("down", Lua("return ui_take()"));
        // Six more frames bring the hold to 1.1 s and the long press fires. The click sent
        // afterwards adds no "click" to the log, and the release adds "up" then "longup".
        TestWorld.Frames(6);
        Send(btn, ExecuteEvents.pointerUpHandler);
        Send(btn, ExecuteEvents.pointerClickHandler);
        Send(btn, ExecuteEvents.pointerExitHandler);
        Assert.Equal("long:btn up longup exit", Lua("return ui_take()"));

        Send(drag, ExecuteEvents.beginDragHandler);
        Send(drag, ExecuteEvents.dragHandler);
        Send(drag, ExecuteEvents.endDragHandler);
        Send(evt, ExecuteEvents.pointerClickHandler);
        Send(evt, ExecuteEvents.scrollHandler);
        // Select handlers take plain BaseEventData rather than pointer data.
        ExecuteEvents.Execute(evt, new BaseEventData(EventSystem.current), ExecuteEvents.selectHandler);
        Assert.Equal("begin drag end eclick scroll select", Lua("return ui_take()"));

        // the dropdown listener is fetched twice and still calls Lua once per change
        UILib.Dropdown dropdown = drop.AddComponent<UILib.Dropdown>();
        // Three options are added so that value 2 is a valid index.
        for (int i = 0; i < 3; i++)
            dropdown.options.Add(new UnityEngine.UI.Dropdown.OptionData(i.ToString()));
        // Get is called twice on the same object. The single "value:2" expected below shows that
        // both calls lead to one Lua call per change.
        Lua(@"local drop = UnityEngine.GameObject.Find('drop')
            UI.DropdownLuaListener.Get(drop)
            UI.DropdownLuaListener.Get(drop).onValueChanged = function(i) table.insert(ui_calls, 'value:' .. i) end");
        // Setting value directly raises the dropdown's change event, and through it the Lua
        // function.
        dropdown.value = 2;
        Assert.Equal("value:2", Lua("return ui_take()"));

        Lua("ui_calls = nil ui_take = nil ui_btn = nil ui_drag = nil ui_evt = nil");
    }

    [Fact]
    public void PenetrateEventersPassEventsToTheUIBelow()
    {
        // two views on the normal layer, each on its canvas: "below" in A, "bottom" in B and one beside the pointer,
        // and over both, drawn last in A, the penetrating "top"; later a view on the popup layer
        string[] names = { "below", "top", "bottom", "aside", "popup" };
        // Each element is an Image of 100x100 at the origin, so all but "aside" lie under the
        // pointer.
        GameObject[] ui = new GameObject[5];
        LuaState lua = TestWorld.Lua().lua;
        for (int i = 0; i < 5; i++)
        {
            ui[i] = new GameObject(names[i], typeof(Image));
            ui[i].GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
            lua["ui_" + names[i]] = ui[i];
        }
        // Moving aside 300 units right takes it out from under the screen-centre pointer, so it
        // never gets the click.
        ui[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(300, 0);
        // The penetrating eventer is placed on "top". isPenetrateOnce is true at first, as the
        // single targets in the first log show.
        lua["ui_penetrate"] = ui[1].AddComponent<PenetratePointerEventer>();
        // make_view builds a canvas with its raycaster and reparents the given children into it.
        // InitRootUI then registers it as a root view on the given layer.
        Lua(@"
            ui_calls = {}
            function make_view(layer, ...)
                local go = UnityEngine.GameObject.New('view')
                local canvas, raycaster = go:AddComponent(UnityEngine.Canvas.GetClassType()), go:AddComponent(UnityEngine.UI.GraphicRaycaster.GetClassType())
                for _, child in ipairs({...}) do child.transform:SetParent(go.transform, false) end
                local v = UI.UIView.New({})
                v.gameObject = go
                v:InitRootUI(layer, canvas, raycaster, 0)
                return v
            end
            view_a = make_view(2, ui_below, ui_top)
            view_b = make_view(2, ui_bottom, ui_aside)
            UI.ClickLuaListener.Get(ui_popup).onClick = function() table.insert(ui_calls, 'popup') end
            UI.ClickLuaListener.Get(ui_below).onClick = function() table.insert(ui_calls, 'below') end
            UI.ClickLuaListener.Get(ui_aside).onClick = function() table.insert(ui_calls, 'aside') end
            UI.ClickLuaListener.Get(ui_bottom).onClick = function() table.insert(ui_calls, 'bottom') end
            UI.ClickLuaListener.Get(ui_bottom).onClickDown = function() table.insert(ui_calls, 'bottomdown') end");

        // The pointer sits at the screen centre and its current raycast names "top", the object
        // the events are sent to.
        PointerEventData data = Pointer();
        data.position = new Vector2(Screen.width / 2, Screen.height / 2);
        data.pointerCurrentRaycast = new RaycastResult { gameObject = ui[1] };
        // With only view_a visible the click passes to "below". Once view_b is made visible it
        // sorts above, and the same click passes to "bottom".
        Lua("view_a:OnVisible()");
        ExecuteEvents.Execute(ui[1], data, ExecuteEvents.pointerClickHandler);
        Lua("view_b:OnVisible()");
        ExecuteEvents.Execute(ui[1], data, ExecuteEvents.pointerClickHandler);
        Assert.Equal("below bottom", Lua("return table.concat(ui_calls, ' ')"));

        // With isPenetrateOnce false, every element underneath gets the event, topmost first:
        // "bottom" then "below". The down event reaches only "bottom", the only one with
        // onClickDown.
        Lua("ui_calls = {} ui_penetrate.isPenetrateOnce = false");
        ExecuteEvents.Execute(ui[1], data, ExecuteEvents.pointerClickHandler);
        ExecuteEvents.Execute(ui[1], data, ExecuteEvents.pointerDownHandler);
        Assert.Equal("bottom below bottomdown", Lua("return table.concat(ui_calls, ' ')"));

        // the popup layer's view takes the click over the normal ones, even the one made visible after it, until closed
        Lua("ui_calls = {} ui_penetrate.isPenetrateOnce = true view_c = make_view(5, ui_popup) view_c:OnVisible()");
        ExecuteEvents.Execute(ui[1], data, ExecuteEvents.pointerClickHandler);
        Lua("view_a:OnVisible()");
        ExecuteEvents.Execute(ui[1], data, ExecuteEvents.pointerClickHandler);
        Lua("view_c:CloseUI()");
        Frame(1);
        ExecuteEvents.Execute(ui[1], data, ExecuteEvents.pointerClickHandler);
        Assert.Equal("popup popup below", Lua("return table.concat(ui_calls, ' ')"));

        // drags on a penetrating cover move the scroll view it names
        UILib.ScrollRect scroll = new GameObject("scroll").AddComponent<UILib.ScrollRect>();
        PenetrateScrollRectEventer cover = new GameObject("cover").AddComponent<PenetrateScrollRectEventer>();
        cover.scrollRect = scroll;
        scroll.content = new GameObject("content").AddComponent<RectTransform>();
        scroll.content.SetParent(scroll.transform, false);
        // The cover has no scroll content of its own. Its drag begin and end are expected to show
        // on the named scroll rect's IsDraging.
        ExecuteEvents.Execute(cover.gameObject, Pointer(), ExecuteEvents.beginDragHandler);
        Assert.True(scroll.IsDraging);
        ExecuteEvents.Execute(cover.gameObject, Pointer(), ExecuteEvents.endDragHandler);
        Assert.False(scroll.IsDraging);
        Lua("ui_calls = nil make_view = nil view_a = nil view_b = nil view_c = nil ui_popup = nil ui_below = nil ui_top = nil ui_bottom = nil ui_aside = nil ui_penetrate = nil");
    }

    // The list prefab: a scroll view (its top left as pivot) with its content and an item template, cells of 200x100.
    static UIVirtualList MakeList(UIVirtualList.Arrangement arrangement, Vector2 size, int displayLine)
    {
        // Because the view and content share a top-left pivot and anchors, content starting at
        // zero puts row r at y = -100 r. Item "03" is therefore at -300.
        GameObject root = new GameObject("list");
        RectTransform view = root.AddComponent<RectTransform>();
        view.sizeDelta = size;
        view.pivot = new Vector2(0, 1);
        UIVirtualList list = root.AddComponent<UIVirtualList>();
        list.scrollRect = root.AddComponent<UILib.ScrollRect>();
        list.content = new GameObject("content").AddComponent<RectTransform>();
        list.content.SetParent(root.transform, false);
        list.content.anchorMin = list.content.anchorMax = list.content.pivot = new Vector2(0, 1);
        list.content.anchoredPosition = Vector2.zero;
        list.scrollRect.content = list.content;
        // A sensitivity of 100 makes one wheel unit equal one 100-unit cell, so Wheel(list, 2.5f)
        // moves the content 250 units.
        list.scrollRect.scrollSensitivity = 100;
        list.goItemPrefab = new GameObject("item");
        list.goItemPrefab.AddComponent<RectTransform>();
        list.arrangement = arrangement;
        list.cellWidth = 200;
        list.cellHeight = 100;
        list.displayLine = displayLine;
        // With three display rows plus one cache row, Init builds four items and reuses them. The
        // child count stays at 4 while scrolling.
        list.cacheLine = 1;
        return list;
    }

    static void Wheel(UIVirtualList list, float rows)
    {
        PointerEventData wheel = Pointer();
        // A negative y delta scrolls toward later items, and for a horizontal list the tests
        // expect it along x. Wheel(list, -6) gives x = -600. One frame follows so the list can
        // react to the new position.
        wheel.scrollDelta = new Vector2(0, -rows);
        ExecuteEvents.Execute(list.gameObject, wheel, ExecuteEvents.scrollHandler);
        TestWorld.Frames(1);
    }

    [Fact]
    public void VirtualListMakesVisibleRowsOnlyRecyclesThemWhileScrollingAndJumps()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        UIVirtualList list = MakeList(UIVirtualList.Arrangement.Vertical, new Vector2(200, 300), 3);
        TestWorld.Lua().lua["ui_list"] = list;
        // rec logs its first argument if that is a number, and its second otherwise, floored. The
        // log then shows item indices whichever argument carries them.
        Lua(@"
            ui_calls = {}
            local function rec(name) return function(a, b) table.insert(ui_calls, name .. math.floor(type(a) == 'number' and a or b)) end end
            ui_list.onInitializeItem = rec('init')
            ui_list.onDisposeItem = rec('free')
            ui_list.onMoveEndCallback = rec('end')
            ui_list.onClickItem = function(i, go, prev) table.insert(ui_calls, 'click' .. math.floor(i) .. '/' .. math.floor(prev)) end
            ui_list:Init(20)
            function ui_take() local s = table.concat(ui_calls, ' ') ui_calls = {} return s end");
        Assert.Equal("init0 init1 init2 init3", Lua("return ui_take()"));
        Assert.Equal(4, list.content.childCount);
        // Items are named by a two-digit index, so Find("03") and Find("16") pick out single rows.
        Assert.Equal(new Vector3(0, -300, 0), list.content.Find("03").localPosition);

        // a wheel scroll of 2.5 rows: rows 0 and 1 leave and their items come back as rows 4 and 5
        Wheel(list, 2.5f);
        // At 250 units rows 0 and 1 scroll out, freed in the order 1 then 0. Their items are
        // reused for rows 4 and 5.
        Assert.Equal("free1 free0 init4 init5", Lua("return ui_take()"));
        Assert.Equal(4, list.content.childCount);

        Lua("ui_list:TargetJump(15, true)");
        // A forced jump reports the end callback first. It then frees every visible row from 5
        // down to 2 and builds rows 15 to 18.
        Assert.Equal("end15 free5 free4 free3 free2 init15 init16 init17 init18", Lua("return ui_take()"));

        // without force the content glides there over frames and the end callback comes when it arrives
        Lua("ui_list:TargetJump(10)");
        TestWorld.Frames(2);
        Assert.DoesNotContain("end", (string)Lua("return ui_take()"));
        TestWorld.Frames(3);
        Assert.Equal(1000f, list.content.anchoredPosition.y, 1);
        Assert.Contains("end10", (string)Lua("return ui_take()"));
        // This forced jump brings rows 16 and 17 back for the clicks, and ui_take discards its
        // log.
        Lua("ui_list:TargetJump(15, true)");
        Lua("ui_take()");

        ExecuteEvents.Execute(list.content.Find("16").gameObject, Pointer(), ExecuteEvents.pointerClickHandler);
        ExecuteEvents.Execute(list.content.Find("17").gameObject, Pointer(), ExecuteEvents.pointerClickHandler);
        // The third argument is the previously clicked index: -1 before any click, then 16.
        Assert.Equal("click16/-1 click17/16", Lua("return ui_take()"));
        Lua("ui_calls = nil ui_take = nil ui_list = nil");
    }

    [Fact]
    public void RichTextParsesItsTagsAndLaysThemOutInAlignedLines()
    {
        ShipBundles(new Dictionary<string, string>
        {
            { "ugui/dynamicfont/mainfont", "Font\tmainfont\n" },
            { "ugui/uiatlas/icons", "UILib.UIAtlasHolder\ticons\n" },
        });
        GameObject go = new GameObject("rich");
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 0);
        UIRichText rich = go.AddComponent<UIRichText>();
        // 20-point latin characters are 10 wide here: ten to a line, broken after the last comma
        Lua(@"local rich = UnityEngine.GameObject.Find('rich'):GetComponent('UIRichText')
            rich.hAlignType = UI.UIRichText.HAlignType.Center
            rich.onRenderEnd = function() ui_rendered = true end
            rich.text = '<text txt=""Hello,world,again"" color=#FF0000FF /><image atlas=icons sprite=coin sWidth=30 sHeight=24 />'
                .. '<newline /><text txt=ok size=40 b=1 />'
            rich:RendererData()");

        List<string> lines = new List<string>();
        foreach (Transform line in go.transform)
        {
            // Only active children with a HorizontalLayoutGroup count as lines. Each line is
            // written as its elements, text in brackets and images as img plus width, followed by
            // the line width.
            if (!line.gameObject.activeSelf || line.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>() == null)
                continue;
            Assert.Equal(TextAnchor.UpperCenter, line.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>().childAlignment);
            List<string> parts = new List<string>();
            foreach (Transform elem in line)
            {
                UILib.Text text = elem.GetComponent<UILib.Text>();
                parts.Add(text != null ? "[" + text.text + "]" : "img" + ((RectTransform)elem).sizeDelta.x);
            }
            lines.Add(string.Join("", parts) + ((RectTransform)line).sizeDelta.x);
        }
        // The line widths are 60, 60, 80 and 40. At 40 points "ok" is 20 per character, so 40 in
        // all, and realRectWidth takes the widest line, 80.
        Assert.Equal(new[] { "[Hello,]60", "[world,]60", "[again]img30[]80", "[ok]40" }, lines);
        // The last child is expected to be the line holding "ok", with the text element as its
        // first child.
        Transform ok = go.transform.GetChild(go.transform.childCount - 1).GetChild(0);
        Assert.Equal(40, ok.GetComponent<UILib.Text>().fontSize);
        Assert.NotNull(ok.GetComponent<UILib.TextBoldEffect>());
        Assert.Equal(Color.red, go.GetComponentInChildren<UILib.Text>().color);
        Assert.Equal(80, rich.realRectWidth);
        Assert.Equal(true, Lua("return ui_rendered"));
        Lua("ui_rendered = nil");
    }

    [Fact]
    public void UITweensFromLuaRunOverFramesToTheirEndValues()
    {
        Image img = new GameObject("img").AddComponent<UILib.Image>();
        LuaState lua = TestWorld.Lua().lua;
        lua["ui_img"] = img;
        lua["ui_rt"] = img.rectTransform;
        // At 0.1 s per frame, the fade lasts ten frames and the 0.5 s move lasts five.
        Lua("DG.Tweening.DOTweenModuleUI.DOFade(ui_img, 0, 1) DG.Tweening.DOTweenModuleUI.DOAnchorPosX(ui_rt, 100, 0.5)");
        // After three frames, or 0.3 s, both tweens are partway. Only ranges are checked, since
        // the eased values are not linear.
        TestWorld.Frames(3);
        Assert.InRange(img.color.a, 0.1f, 0.9f);
        Assert.InRange(img.rectTransform.anchoredPosition.x, 10f, 99f);
        // Eleven frames in all, 1.1 s, outlast both tweens, so they must sit exactly at their end
        // values.
        TestWorld.Frames(8);
        Assert.Equal(0f, img.color.a);
        Assert.Equal(100f, img.rectTransform.anchoredPosition.x);
        Lua("ui_img = nil ui_rt = nil");
    }

    [Fact]
    public void FollowTargetKeepsAUIElementOverItsTargetUntilTheTargetGoes()
    {
        GameObject cam = new GameObject("Main Camera");
        // The tag lets Camera.main find this camera. The target at z = 10 lies straight ahead on
        // the camera's axis, so the element stays at the layer's origin.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(0, 0, 10);
        GameObject hud = new GameObject("hud");
        hud.transform.SetParent(UIManager.Instance.GetUILayerParentNode(UILayer.Bottom).transform, false);
        LuaState lua = TestWorld.Lua().lua;
        lua["ui_hud"] = hud.transform;
        lua["ui_target"] = target.transform;
        Lua("UIFollowTarget.Create(ui_hud, ui_target, true)");
        TestWorld.Frames(2);
        Assert.Equal(Vector3.zero, hud.transform.localPosition);

        // Moving the target right and up on screen must move the element to positive local x and
        // y.
        target.transform.position = new Vector3(2, 1, 10);
        TestWorld.Frames(2);
        Assert.True(hud.transform.localPosition.x > 0 && hud.transform.localPosition.y > 0, hud.transform.localPosition.ToString());

        // After clearTarget, the element is expected to be destroyed within three frames, and
        // Unity's null check then reports it as null.
        Lua("ui_hud:GetComponent('UIFollowTarget'):clearTarget()");
        TestWorld.Frames(3);
        Assert.True(hud == null, "the element goes with its target");
        Lua("ui_hud = nil ui_target = nil");
    }

    [Fact]
    public void PostUIGrayMaterialGraysEveryGraphicUnderItUntilSwitchedOff()
    {
        // The gray shader is registered with ShaderManager before the component is added.
        ShaderManager.GetInstance().AddShader(Shader.Find("UI/DefaultGray"));
        GameObject panel = new GameObject("panel");
        Image a = new GameObject("a").AddComponent<UILib.Image>();
        Image b = new GameObject("b").AddComponent<UILib.Image>();
        a.transform.SetParent(panel.transform, false);
        b.transform.SetParent(a.transform, false);
        Material normal = a.material;
        PostUIGrayMaterial gray = panel.AddComponent<PostUIGrayMaterial>();
        // one gray material, shared by every graphic under the component (and by every such component: it is static)
        Assert.NotSame(normal, b.material);
        // Both the direct child and the grandchild get the same material instance, with the
        // grayscale keyword on and a luminance of 1.
        Assert.Same(a.material, b.material);
        Assert.True(b.material.IsKeywordEnabled("UNITY_UI_GRAYSCALE"));
        Assert.Equal(1f, b.material.GetFloat(UIShaderConst.Luminance));

        TestWorld.Lua().lua["ui_gray"] = gray;
        Lua("ui_gray:SetMaterialEnable(false) ui_gray = nil");
        // Switching the component off gives the graphics back their earlier material.
        Assert.Same(normal, b.material);
    }

    [Fact]
    public void VirtualListInMoveModeTellsLuaWhenItReachesEitherEnd()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        UIVirtualList list = MakeList(UIVirtualList.Arrangement.Horizontal, new Vector2(400, 100), 2);
        TestWorld.Lua().lua["ui_list"] = list;
        // The end callbacks are set before Init, so Init(5) itself reports "min:true" at the
        // starting position.
        Lua(@"
            ui_calls = {}
            ui_list:InitMove()
            ui_list.onMoveToMinPos = function(on) table.insert(ui_calls, 'min:' .. tostring(on)) end
            ui_list.onMoveToMaxPos = function(on) table.insert(ui_calls, 'max:' .. tostring(on)) end
            ui_list:Init(5)
            function ui_take() local s = table.concat(ui_calls, ' ') ui_calls = {} return s end");
        Assert.Equal("min:true", Lua("return ui_take()"));
        // Five 200-wide cells make content 1000 wide in a 400-wide view, so the furthest scroll is
        // -600. Six units of 100 reach exactly that end.
        Wheel(list, -6);
        Assert.Equal(-600f, list.content.anchoredPosition.x);
        Assert.Equal("max:true", Lua("return ui_take()"));
        // Three units back, to x = -300, leave both ends, and the log shows "min:false max:false".
        Wheel(list, 3);
        Assert.Equal("min:false max:false", Lua("return ui_take()"));
        Lua("ui_calls = nil ui_take = nil ui_list = nil");
    }

    [Fact]
    public void VirtualListMoveButtonsStepTheContentACellAtATime()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        UIVirtualList list = MakeList(UIVirtualList.Arrangement.Horizontal, new Vector2(400, 100), 2);
        TestWorld.Lua().lua["ui_list"] = list;
        Lua(@"
            ui_list:InitMove()
            ui_list.onMoveToMinPos = function(on) end
            ui_list.onMoveToMaxPos = function(on) end
            ui_list:Init(5)");
        // Each button press moves the content one 200-wide cell. Five frames, 0.5 s, give the move
        // time to settle within one unit.
        Lua("ui_list:OnRightClick()");
        TestWorld.Frames(5);
        Assert.Equal(-200f, list.content.anchoredPosition.x, 1);
        Lua("ui_list:OnRightClick()");
        TestWorld.Frames(5);
        Assert.Equal(-400f, list.content.anchoredPosition.x, 1);
        Lua("ui_list:OnLeftClick()");
        TestWorld.Frames(5);
        Assert.Equal(-200f, list.content.anchoredPosition.x, 1);
        Lua("ui_list = nil");
    }

    [Fact]
    public void HUDTextPlaysItsCurvesOnItsParentThenCallsLuaOnce()
    {
        // The manager is initialised before the HUD text begins.
        UIManager.Instance.Init();
        GameObject hud = new GameObject("hud");
        GameObject num = new GameObject("num");
        num.transform.SetParent(hud.transform, false);
        Lua(@"ui_hud_done = 0
            HUDText.begin(UnityEngine.GameObject.Find('num'), 0.05, nil, UnityEngine.AnimationCurve.Linear(0, 0, 0.05, 10), nil, nil, function() ui_hud_done = ui_hud_done + 1 end)");
        Assert.True(hud.transform.localPosition.y < 10);
        // The HUD text runs on real time rather than the fixed frame time, so the test waits 100
        // ms, twice the 0.05 duration, before stepping frames.
        System.Threading.Thread.Sleep(100); // the HUD text runs on real time
        TestWorld.Frames(3);
        Assert.Equal(10f, hud.transform.localPosition.y);
        // The done callback must run exactly once, even though three frames pass after the curve
        // ends.
        Assert.Equal(1, System.Convert.ToInt32(Lua("return ui_hud_done")));
        Lua("ui_hud_done = nil");
    }

    [Fact]
    public void RichTextReusedForTextWithoutAHandlerSendsTheClickToTheRichText()
    {
        ShipBundles(new Dictionary<string, string> { { "ugui/dynamicfont/mainfont", "Font\tmainfont\n" } });
        GameObject go = new GameObject("rich");
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 0);
        UIRichText rich = go.AddComponent<UIRichText>();
        rich.globalRaycastTarget = true;
        Lua("ui_clicks = {} ui_rich_click = function() table.insert(ui_clicks, 'rich') end ui_old_click = function() table.insert(ui_clicks, 'old') end");
        LuaState lua = TestWorld.Lua().lua;
        rich.onClick = lua.GetFunction("ui_rich_click");
        // The first text element has its own click function. Rendering it and then clearing lets
        // the next render reuse those elements.
        rich.InsertElementText(Color.white, "a", 20, false, false, false, false, false, false, Color.black, 1, Color.black, 1, -1, Color.white, Color.white, null, lua.GetFunction("ui_old_click"));
        rich.RendererData();
        rich.ClearRenderElements();
        // The second text, "b", is inserted without a click function.
        rich.InsertElementText(Color.white, "b", 20, false, false, false, false, false, false, Color.black, 1, Color.black, 1, -1, Color.white, Color.white);
        rich.RendererData();
        UILib.Text b = null;
        foreach (UILib.Text t in go.GetComponentsInChildren<UILib.Text>())
            if (t.text == "b") b = t;
        Assert.NotNull(b);
        // ExecuteHierarchy walks up from "b" to the nearest handler. The log must hold only
        // "rich", so the handler from the element's earlier use does not fire.
        ExecuteEvents.ExecuteHierarchy(b.gameObject, Pointer(), ExecuteEvents.pointerClickHandler);
        Assert.Equal("rich", Lua("return table.concat(ui_clicks, ' ')"));
        Lua("ui_clicks = nil ui_rich_click = nil ui_old_click = nil");
    }

    [Fact]
    public void ClickListenerCallsLongPressUpAfterThePointerLeftWhilePressed()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject btn = new GameObject("btn");
        TestWorld.Lua().lua["ui_btn"] = btn;
        Lua(@"ui_calls = {}
            local c = UI.ClickLuaListener.Get(ui_btn)
            c.onLongPress = function() table.insert(ui_calls, 'long') end
            c.onLongPressUp = function() table.insert(ui_calls, 'longup') end");
        Send(btn, ExecuteEvents.pointerDownHandler);
        // Eleven frames, 1.1 s, fire the long press. The pointer then leaves before it is
        // released, and onLongPressUp must still be called.
        TestWorld.Frames(11);
        Send(btn, ExecuteEvents.pointerExitHandler);
        Send(btn, ExecuteEvents.pointerUpHandler);
        Assert.Equal("long longup", Lua("return table.concat(ui_calls, ' ')"));
        Lua("ui_calls = nil ui_btn = nil");
    }

    [Fact]
    public void ButtonClickHelperPressesAButtonOnce()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        UnityEngine.UI.Button button = new GameObject("btn").AddComponent<UnityEngine.UI.Button>();
        int clicks = 0;
        button.onClick.AddListener(() => clicks++);
        // The helper is expected to invoke the button's onClick exactly once.
        UIUtil.ExecuteButtonClickEvent(button.gameObject);
        Assert.Equal(1, clicks);
    }
}
