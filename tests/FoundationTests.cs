/*
 * Checks the two bases the other tests stand on: TestWorld's frame loop runs a behaviour's Start,
 * Update and its own destruction, and a wrap registered into a fresh LuaState can be called from
 * Lua.
 */
using LuaInterface;
using UnityEngine;
using Xunit;

public class FoundationTests
{
    [Fact]
    public void EngineLoopRunsStartUpdateAndDestroyOfAGameBehaviour()
    {
        TestWorld.Reset();
        GameObject body = new GameObject("body");
        SkinnedMeshRenderer skin = new GameObject("skin").AddComponent<SkinnedMeshRenderer>();
        skin.transform.SetParent(body.transform);
        skin.sharedMaterial = new Material(Shader.Find("T1/Dissolve"));
        DissolveTime_Birth dissolve = body.AddComponent<DissolveTime_Birth>();

        TestWorld.Frames(1);
        float amount = skin.material.GetFloat("_Amount");
        Assert.True(amount > 0f && amount < 1f, "Start set _Amount to 1 and the first Update lowered it: " + amount);

        TestWorld.Frames(30);
        Assert.Equal(0f, skin.material.GetFloat("_Amount"));
        // Unity's overloaded == reports a destroyed component as null even though the C# reference
        // is still held.
        Assert.True(dissolve == null, "the behaviour destroyed itself once dissolved");
        Assert.Null(body.GetComponent<DissolveTime_Birth>());
    }

    [Fact]
    public void WrapRegisteredInALuaStateIsCalledFromLua()
    {
        LuaState lua = new LuaState();
        lua.Start();
        lua.BeginModule(null);
        AStarPointWrap.Register(lua);
        lua.EndModule();
        // p.x becomes 10 and p.y stays 4, so the first result is 14; the second goes through
        // tostring, hence the string "2".
        object[] result = lua.DoString("local p = AStarPoint.New(3, 4) p.x = 10 return p.x + p.y, tostring(AStarPoint.New(1, 2).y)");
        Assert.Equal(14.0, System.Convert.ToDouble(result[0]));
        Assert.Equal("2", result[1]);
        lua.Dispose();
    }
}
