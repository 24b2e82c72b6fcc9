/*
 * Checks that DelegateFactory turns Lua functions into .NET delegates that can be called, combined
 * and removed. A plain Lua closure and a method bound to a self table are joined into one
 * Action<int>, and their effects are read back from Lua. A Lua comparator then sorts Transforms.
 * Last come removal by function and by an equal delegate, and an Action<string> that cannot be
 * made from the same function.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Xunit;

public class DelegateFactoryTests : LuaStateFixture
{
    [Fact]
    public void LuaFunctionsBecomeDelegatesCalledWithAndWithoutSelf()
    {
        object[] r = lua.DoString(@"
            got = {}
            counter = {n = 10}
            function counter.add(self, i) self.n = self.n + i end
            return function(i) got[#got + 1] = i end, counter.add, counter,
                function(a, b) return #tostring(b) - #tostring(a) end");
        LuaFunction log = (LuaFunction)r[0], add = (LuaFunction)r[1];
        Action<int> both = (Action<int>)DelegateFactory.CreateDelegate(typeof(Action<int>), log)
            + (Action<int>)DelegateFactory.CreateDelegate(typeof(Action<int>), add, (LuaTable)r[2]);
        both(3);
        both(4);
        // Both calls run both Lua functions: got collects 3 and 4, and counter.n goes 10 + 3 + 4 =
        // 17, which comes back as a Lua number, the double 17.0.
        Assert.Equal(new object[] { "3,4", 17.0 }, lua.DoString("return table.concat(got, ','), counter.n"));

        // A non-void delegate returns the Lua result converted: longest name first.
        List<Transform> list = new List<Transform> { new GameObject("ab").transform, new GameObject("abcd").transform, new GameObject("a").transform };
        list.Sort((Comparison<Transform>)DelegateFactory.CreateDelegate(typeof(Comparison<Transform>), (LuaFunction)r[3]));
        Assert.Equal("abcd,ab,a", string.Join(",", list.ConvertAll(t => t.name)));

        // Removing by function drops every delegate that calls it, on any self; a delegate
        // made anew from the same function and self removes its like.
        both += (Action<int>)DelegateFactory.CreateDelegate(typeof(Action<int>), log);
        Delegate rest = DelegateFactory.RemoveDelegate(both, log);
        // Three delegates were joined (log, add on counter, log again); removing log drops both
        // log entries and leaves only add.
        Assert.Single(rest.GetInvocationList());
        // The removed delegate is only equal to the remaining add entry, so taking it away leaves
        // no delegate at all, which is null.
        Assert.Null(DelegateFactory.RemoveDelegate(rest, DelegateFactory.CreateDelegate(typeof(Action<int>), add, (LuaTable)r[2])));
        Assert.Throws<LuaException>(() => DelegateFactory.CreateDelegate(typeof(Action<string>), log));
    }
}
