using UnityEngine;
using Xunit;

// Voice chat as the game's scripts run it: VoiceInterface over the GCloudVoice stand-in, polled by the engine's frames.
public class VoiceTests : LuaGameFixture
{
    [Fact]
    public void RecordUploadTranslateAndPlayReachTheLuaCallbacksOnTheFrames()
    {
        StartGame(@"
            Voice = { events = {} }
            local v = VoiceInterface.GetIns()
            local function log(...)
                local t = {}
                for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end
                Voice.events[#Voice.events + 1] = table.concat(t, ' ')
            end
            function Voice.Start()
                v:Init('app', 'key')
                v:SetLuaCallback(function(path, id) Voice.id = id log('upload', path == Voice.path) end,
                    function(ok, id) log('text', ok, id == Voice.id) end,
                    function(ok) log('play', ok) end)
                local login = v:Login('user', 2, 30000)
                Voice.path = v:RecordStart()
                local again = v:RecordStart()
                local stop = v:RecordStop()
                v:UnloadVoice(stop[0])
                return login, again, stop[0] == Voice.path, stop.Length
            end
            function Voice.Play(id) v:TranslateVoice(Voice.id) return v:PlayVoice(id or Voice.id) end
            function Voice.Events() local e = table.concat(Voice.events, ',') Voice.events = {} return e end");

        // A second RecordStart while recording is refused and the first recording is kept.
        Assert.Equal(new object[] { 0.0, null, true, 2.0 }, Call("Voice.Start"));
        Assert.Equal("", Call("Voice.Events")[0]);
        FrameLoop.Step();
        Assert.Equal("upload true", Call("Voice.Events")[0]);

        // Not in the cache yet: downloaded on one poll, played on the next; then played from the cache.
        Call("Voice.Play");
        FrameLoop.Step();
        Assert.Equal("text true true", Call("Voice.Events")[0]);
        FrameLoop.Step();
        Assert.Equal("play true", Call("Voice.Events")[0]);
        Call("Voice.Play");
        FrameLoop.Step();
        Assert.Equal("text true true,play true", Call("Voice.Events")[0]);

        // While the app is paused the engine answers nothing.
        Call("Voice.Play", "missing");
        FrameLoop.Pause(true);
        FrameLoop.Run(2);
        Assert.Equal("", Call("Voice.Events")[0]);
        FrameLoop.Pause(false);
        FrameLoop.Step();
        Assert.Equal("text true true,play false", Call("Voice.Events")[0]);
    }
}
