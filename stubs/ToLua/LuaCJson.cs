// Lua host stand-in: the cjson module (encode, decode) over System.Text.Json.
using System;
using System.IO;
using System.Text.Json;
using KeraLua;

namespace LuaInterface
{
    static class LuaCJson
    {
        const int MaxDepth = 1000;

        internal static int Encode(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            ToLua.CheckArgsCount(L, 1);
            MemoryStream stream = new MemoryStream();
            // The relaxed encoder leaves '/' as it is, where lua-cjson writes it with a backslash
            // before it.
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(l, writer, 1, 0);
            l.PushBuffer(stream.ToArray());
            return 1;
        }

        static void Write(Lua l, Utf8JsonWriter writer, int index, int depth)
        {
            if (depth > MaxDepth)
                throw new LuaException("Cannot serialise, excessive nesting");
            l.CheckStack(3, "cjson");
            switch (l.Type(index))
            {
                case LuaType.Nil:
                    writer.WriteNullValue();
                    break;
                case LuaType.Boolean:
                    writer.WriteBooleanValue(l.ToBoolean(index));
                    break;
                case LuaType.Number:
                    if (l.IsInteger(index))
                        writer.WriteNumberValue(l.ToInteger(index));
                    else
                        writer.WriteNumberValue(l.ToNumber(index));
                    break;
                case LuaType.String:
                    writer.WriteStringValue(LuaState.ToStr(l, index));
                    break;
                case LuaType.LightUserData when l.ToUserData(index) == IntPtr.Zero:
                    writer.WriteNullValue();
                    break;
                case LuaType.Table:
                    WriteTable(l, writer, index, depth);
                    break;
                default:
                    throw new LuaException("Cannot serialise " + l.TypeName(l.Type(index)));
            }
        }

        // A table whose keys are exactly 1..n is an array, any other an object.
        static void WriteTable(Lua l, Utf8JsonWriter writer, int index, int depth)
        {
            long n = (long)l.RawLen(index);
            long count = 0;
            bool array = n > 0;
            l.PushNil();
            while (l.Next(index))
            {
                count++;
                array = array && l.IsInteger(-2) && l.ToInteger(-2) >= 1 && l.ToInteger(-2) <= n;
                l.Pop(1);
            }
            // Any gap or extra key in 1..n makes the table an object with string keys here;
            // lua-cjson by default still writes a mildly sparse array with null in the holes and
            // raises an error for an excessively sparse one.
            if (array && count == n)
            {
                writer.WriteStartArray();
                for (long i = 1; i <= n; i++)
                {
                    l.RawGetInteger(index, i);
                    Write(l, writer, l.GetTop(), depth + 1);
                    l.Pop(1);
                }
                writer.WriteEndArray();
                return;
            }
            writer.WriteStartObject();
            l.PushNil();
            while (l.Next(index))
            {
                if (!l.IsStringOrNumber(-2))
                    throw new LuaException("Cannot serialise table key " + l.TypeName(l.Type(-2)));
                l.PushCopy(-2);
                writer.WritePropertyName(LuaState.ToStr(l, -1));
                l.Pop(1);
                Write(l, writer, l.GetTop(), depth + 1);
                l.Pop(1);
            }
            writer.WriteEndObject();
        }

        internal static int Decode(IntPtr L)
        {
            ToLua.CheckArgsCount(L, 1);
            using (JsonDocument document = JsonDocument.Parse(ToLua.CheckString(L, 1) ?? "", new JsonDocumentOptions { MaxDepth = MaxDepth }))
                Push(Lua.FromIntPtr(L), document.RootElement);
            return 1;
        }

        static void Push(Lua l, JsonElement e)
        {
            l.CheckStack(3, "cjson");
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    l.NewTable();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        LuaState.PushString(l, p.Name);
                        Push(l, p.Value);
                        l.RawSet(-3);
                    }
                    break;
                case JsonValueKind.Array:
                    l.NewTable();
                    int i = 0;
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        Push(l, item);
                        l.RawSetInteger(-2, ++i);
                    }
                    break;
                case JsonValueKind.String:
                    LuaState.PushString(l, e.GetString());
                    break;
                case JsonValueKind.Number:
                    long n;
                    if (e.TryGetInt64(out n))
                        l.PushInteger(n);
                    else
                        l.PushNumber(e.GetDouble());
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    l.PushBoolean(e.GetBoolean());
                    break;
                default:
                    l.PushLightUserData(IntPtr.Zero);
                    break;
            }
        }
    }
}
