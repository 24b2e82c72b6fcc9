/*
 * Turns a MsgPack map into MessagePack bytes. ToPlain rebuilds it recursively as dictionaries,
 * object arrays and scalars, and MessagePackSerializer then writes the result as object-typed
 * values.
 */
using System.Collections.Generic;
using MessagePack;
using MsgPack;

namespace AlvaNia.Net
{
    /// <summary>
    /// 把 MessagePackObjectDictionary 打包成 MessagePack 字节
    /// </summary>
    public static class MsgPackSerializeHelp
    {
        public static byte[] Serialize(MessagePackObjectDictionary dict)
        {
            return MessagePackSerializer.Serialize<object>(ToPlain(new MessagePackObject(dict)));
        }

        static object ToPlain(MessagePackObject ob)
        {
            if (ob.IsMap)
            {
                Dictionary<object, object> d = new Dictionary<object, object>();
                // Keys are converted as well, so two keys that become equal plain values make
                // Dictionary.Add throw.
                foreach (KeyValuePair<MessagePackObject, MessagePackObject> kp in ob.AsDictionary())
                    d.Add(ToPlain(kp.Key), ToPlain(kp.Value));
                return d;
            }
            if (ob.IsArray)
            {
                List<object> l = new List<object>();
                foreach (MessagePackObject o in ob.AsList())
                    l.Add(ToPlain(o));
                // Arrays come out as object[], and nested maps and arrays inside them are
                // converted the same way.
                return l.ToArray();
            }
            return ob.ToObject();
        }
    }
}
