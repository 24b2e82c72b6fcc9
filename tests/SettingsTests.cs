/*
 * Writes typed values with IOStream under Application.persistentDataPath and reads them back,
 * including appends and short reads, and checks that ClipboardHelper goes through the engine's
 * copy buffer.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Stored data under the persistent folder, and the clipboard.
public class SettingsTests : EngineFixture
{
    [Fact]
    public void IOStreamReadsBackIntsFloatsStringsAndBytes()
    {
        // Paths are taken relative to persistentDataPath, as the comparison with File.ReadAllBytes
        // below shows.
        IOStream w = IOStream.OpenStream("/data/values.bytes", FileMode.Create);
        w.WriteInt(-7);
        w.WriteFloat(2.5f);
        w.WriteString("魔天记");
        w.WriteBool(true);
        w.Close();
        IOStream r = IOStream.OpenStream("/data/values.bytes", FileMode.Open);
        Assert.Equal(new object[] { -7, 2.5f, "魔天记", true }, new object[] { r.ReadInt(), r.ReadFloat(), r.ReadString(), r.ReadBool() });
        r.Close();
        r = IOStream.OpenStream("/data/values.bytes", FileMode.Open);
        // ReadAll on a fresh stream returns the whole file from its start.
        Assert.Equal(File.ReadAllBytes(Application.persistentDataPath + "/data/values.bytes"), r.ReadAll());
        r.Close();

        // A file that holds exactly one value, then one that holds a value and two bytes.
        w = IOStream.OpenStream("/one.bytes", FileMode.Create);
        w.WriteInt(42);
        w.Close();
        r = IOStream.OpenStream("/one.bytes", FileMode.Open);
        Assert.Equal(42, r.ReadInt());
        r.Close();
        // Append keeps the int and adds one byte per bool after it.
        w = IOStream.OpenStream("/one.bytes", FileMode.Append);
        w.WriteBool(true);
        w.WriteBool(true);
        w.Close();
        r = IOStream.OpenStream("/one.bytes", FileMode.Open);
        Assert.Equal(42, r.ReadInt());
        // With only two bytes left, ReadFloat returns 0 instead of throwing.
        Assert.Equal(0f, r.ReadFloat());
        r.Close();
        // Opening a missing file for reading gives null rather than an exception.
        Assert.Null(IOStream.OpenStream("/none.bytes", FileMode.Open));
    }

    [Fact]
    public void ClipboardHelperCopiesThroughTheEngineClipboard()
    {
        ClipboardHelper.clipBoard = "room 1024";
        // systemCopyBuffer is non-public here, so it is read by reflection to see what the helper
        // wrote.
        Assert.Equal("room 1024", typeof(GUIUtility).GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
        Assert.Equal("room 1024", ClipboardHelper.clipBoard);
    }
}
