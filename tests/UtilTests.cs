/*
 * Calls Util the way game Lua scripts do. Each test compiles a Lua chunk, passes C# objects in as
 * varargs and compares the returned values. UtilTests uses a bare Lua state through the local Call
 * helper, while UtilGameTests starts the game with a script and calls that script's functions. Lua
 * numbers come back as double, so integer results are compared as 15.0, 3.0 and so on.
 */
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

// Util as the game's Lua scripts call it.
public class UtilTests : LuaStateFixture
{
    /// <summary>
    /// Wraps body in a vararg function so the arguments are reached with ..., calls it with args,
    /// then disposes the reference to the Lua function; the array holds every Lua return value in
    /// order.
    /// </summary>
    object[] Call(string body, params object[] args)
    {
        LuaFunction f = (LuaFunction)lua.DoString("return function(...) " + body + " end")[0];
        object[] r = f.Call(args);
        f.Dispose();
        return r;
    }

    [Fact]
    public void ConvertsHashesAndEncodesText()
    {
        string file = Path.Combine(Application.persistentDataPath, "a.txt");
        File.WriteAllText(file, "abc");
        object[] r = Call(@"local file = ...
            return Util.Int('12') + Util.Long(3), Util.Float(2.5), Util.Uid('role_1024'), Util.md5('abc'), Util.md5file(file),
                Util.Base64Decode(Util.Base64Encode('魔天记')), Util.Decode(Util.Encode('a b&c')), Util.Encode('a b'),
                Util.IsNumeric('-1.5'), Util.IsNumber('-1.5'), Util.IsNumber('15'), Util.GetFileText(file)", file);
        // Int('12') + Long(3) is 15, returned as 15.0. md5 and md5file give the same hex digest
        // for the same three bytes. Encode turns a space into '+', and Decode undoes it. IsNumeric
        // accepts '-1.5' while IsNumber rejects it and accepts '15'.
        Assert.Equal(new object[] { 15.0, 2.5, "1024", "900150983cd24fb0d6963f7d28e17f72", "900150983cd24fb0d6963f7d28e17f72",
            "魔天记", "a b&c", "a+b", true, false, true, "abc" }, r);
    }

    [Fact]
    public void PrefsKeepValuesUnderTheirKeys()
    {
        object[] r = Call(@"
            Util.SetInt('n', 7)
            Util.SetFloat('f', 1.5)
            Util.SetStringByBase64('s', 'hi')
            local had = Util.HasKey('n')
            Util.RemoveData('n')
            return had, Util.HasKey('n'), Util.GetInt('n', 3), Util.GetFloat('f'), Util.GetString('s'), Util.GetStringByBase64('s')");
        // GetInt falls back to its default 3 once RemoveData has deleted 'n'. GetString returns
        // the stored base64 'aGk=', while GetStringByBase64 decodes it back to 'hi'.
        Assert.Equal(new object[] { true, false, 3.0, 1.5, "aGk=", "hi" }, r);
        // Util stores prefs under the key that Util.GetKey derives from the name, so a direct
        // PlayerPrefs read has to go through it.
        Assert.Equal(1.5f, PlayerPrefs.GetFloat(Util.GetKey("f")));
    }

    [Fact]
    public void FindsChildrenAndSetsTransformsAndLayers()
    {
        GameObject root = new GameObject("root");
        GameObject a = new GameObject("a"), b = new GameObject("button_ok"), c = new GameObject("c");
        a.transform.SetParent(root.transform);
        b.transform.SetParent(root.transform);
        c.transform.SetParent(a.transform);
        object[] r = Call(@"local root, a, components = ...
            Util.SetPos(root, 1, 2, 3)
            Util.SetLocalPos(a, 1, 0, 0)
            Util.Translate(a, 0, 1, 0)
            Util.SetLocalRotation(a, 0, 90, 0)
            Util.RecursiveSetLayer(root, 5)
            return Util.Child(root, 'a/c'), Util.Child(a, 'none'), Util.Peer(a, 'button_ok'), Util.Peer(root, 'a'),
                Util.FindForSubName(components, 'button')", root, a.transform, new Component[] { a.transform, b.transform });
        // Child follows a slash path ('a/c') down the hierarchy and gives null for a missing name.
        // Peer(root, 'a') is null even though a is root's child, so Peer does not search the
        // object's own children.
        Assert.Equal(new object[] { c, null, b, null, b.transform }, r);
        // root at (1,2,3), plus a's local offset (1,0,0) and a translation of (0,1,0), gives
        // (2,3,3); the rotation is applied only after the move.
        Assert.Equal(new Vector3(2, 3, 3), a.transform.position);
        Assert.Equal(90f, a.transform.localEulerAngles.y, 3);
        Assert.Equal(5, c.layer);

        Call("Util.ClearChild(...)", root.transform);
        // ClearChild's removal only shows after a frame, so one frame runs before the child count
        // is read.
        FrameLoop.Run(1);
        Assert.Equal(0, root.transform.childCount);
    }

    [Fact]
    public void AddClickRunsTheLuaFunctionWithTheClickedObject()
    {
        GameObject go = new GameObject("button");
        Call("Util.AddClick(..., function(o) clicked = o end)", go);
        // The click arrives the way NGUI sends it, and the Lua callback receives the clicked
        // GameObject, which it stores in a global.
        go.SendMessage("OnClick");
        Assert.Same(go, lua.DoString("return clicked")[0]);
    }

    /// <summary>
    /// StartMain is left empty, so adding the component sets up LuaClient without its start step
    /// running anything.
    /// </summary>
    class Client : LuaClient
    {
        protected override void StartMain()
        {
        }
    }

    [Fact]
    public void CallMethodCallsTheMainStateFunction()
    {
        // With no LuaClient in the scene yet, CallMethod gives nil.
        Assert.Null(Call("return Util.CallMethod('M', 'add', 2, 3)")[0]);
        GameObject go = new GameObject("lua");
        go.AddComponent<Client>();
        LuaClient.GetMainState().DoString("M = { add = function(a, b) return a + b, 'sum' end }");
        // CallMethod hands back the function's returns as a C# array: r.Length is 2, r[0] is 5 and
        // r[1] is 'sum'. An unknown function name gives nil.
        object[] r = Call("local r = Util.CallMethod('M', 'add', 2, 3) return r.Length, r[0], r[1], Util.CallMethod('M', 'none')");
        Object.DestroyImmediate(go);
        Assert.Equal(new object[] { 2.0, 5.0, "sum", null }, r);
        // Destroying the client's GameObject is expected to clear LuaClient.Instance.
        Assert.Null(LuaClient.Instance);
    }
}

// Util from a script of the started game.
public class UtilGameTests : LuaGameFixture
{
    [Fact]
    public void LoadsAssetsAddsComponentsAndReadsRandomTimeAndPlatformFlags()
    {
        // The prefab and the bundle describe different child names (Icon against Label), so
        // finding the child shows which source an object came from.
        WriteResource("GUI/Item.prefab", "{\"name\": \"Item\", \"children\": [{\"name\": \"Icon\"}]}");
        string bundle = Path.Combine(root, "item.unity3d");
        File.WriteAllText(bundle, "{\"name\": \"Item\", \"children\": [{\"name\": \"Label\"}]}");
        StartGame(@"
            U = {}
            function U.Assets(bundle, go)
                local prefab, fromBundle = Util.LoadPrefab('GUI/Item'), Util.LoadAsset(bundle, 'Item')
                return Util.Child(prefab, 'Icon') ~= nil, Util.Child(fromBundle, 'Label') ~= nil and Util.LoadAsset(bundle, 'NoSuchAsset') == nil, Util.LoadPrefab('GUI/None'),
                    pcall(Util.AddComponent, go, 'Game', 'NoSuchClass'), Util.AddComponent(go, 'Game', 'Core.Common.LuaPanel')
            end
            function U.Values()
                local low, high, whole = 3, 1, true
                for i = 1, 100 do
                    local r = Util.Random(1, 3)
                    low, high, whole = math.min(low, r), math.max(high, r), whole and math.type(r) == 'integer'
                end
                return low >= 1 and high <= 3 and low < high and whole and math.type(Util.Random(0.5, 1)) == 'float', math.abs(Util.GetTime() - os.time() * 1000) < 5000,
                    Util.GetCurrTime():match('^%d%d%d%d%-%d%d%-%d%d %d%d:%d%d:%d%d$') ~= nil, Util.GetPlatForm(),
                    Util.isApplePlatform, Util.DataPath, Util.AppContentPath(), Util.NetAvailable, Util.IsWifi, Util.CheckEnvironment()
            end");
        GameObject go = new GameObject("panel");
        object[] r = Call("U.Assets", AssetBundle.CreateFromFile(bundle), go);
        // pcall is not the last expression in the return list, so Lua keeps only its first result,
        // false. r[4] is the LuaPanel that AddComponent put on go.
        Assert.Equal(new object[] { true, true, null, false }, r[..4]);
        Assert.Same(go.GetComponent<Core.Common.LuaPanel>(), r[4]);
        Assert.NotNull(r[4]);

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        // Random(1, 3) over 100 draws must stay within 1..3, yield more than one value and return
        // Lua integers, while float bounds give a float. GetTime is in milliseconds, checked
        // against os.time() * 1000 within five seconds. The platform enum arrives as a number.
        Assert.Equal(new object[] { true, true, true, (double)(int)RuntimePlatform.LinuxPlayer, false,
            Application.persistentDataPath + "/", Application.streamingAssetsPath + "/", true, false, true }, Call("U.Values"));
        Application.internetReachability = NetworkReachability.NotReachable;
        // Only the last three values (NetAvailable, IsWifi, CheckEnvironment) follow
        // internetReachability. Carrier data counts as available but not Wi-Fi, and NotReachable
        // turns all three false.
        Assert.Equal(new object[] { false, false, false }, Call("U.Values")[7..]);
    }
}
