/*
 * VersionFileInfo maps file paths to a string value. A repeated path keeps its first value and
 * logs an error beginning with 'path exist'. Clone gives a copy that can be added to without
 * changing the original.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VersionFileInfoTests : EngineFixture
{
    [Fact]
    public void KeepsOneChecksumPerPathAndClonesIndependently()
    {
        List<string> errors = new List<string>();
        Application.logMessageReceived += (msg, stack, type) => { if (type == LogType.Error && msg.StartsWith("path exist")) errors.Add(msg); };
        VersionFileInfo info = ScriptableObject.CreateInstance<VersionFileInfo>();
        info.AddItem("a.lua", "m1");
        info.AddItem("b.lua", "m2");
        info.AddItem("a.lua", "m3");

        Assert.Equal(new[] { "path exist:a.lua" }, errors);
        Assert.Equal("m1", info.GetVersionSize("a.lua"));
        Assert.Null(info.GetVersionSize("c.lua"));
        VersionFileInfo copy = info.Clone();
        copy.AddItem("c.lua", "m4");
        Assert.Null(info.GetVersionSize("c.lua"));
        Assert.Equal(new Dictionary<string, string> { { "a.lua", "m1" }, { "b.lua", "m2" }, { "c.lua", "m4" } }, copy.ToDic());
    }
}
