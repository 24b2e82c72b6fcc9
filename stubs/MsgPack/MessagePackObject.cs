// MsgPack-CLI stand-in: a MessagePack value (nil, scalar, string, array or map) and the map type.
using System.Collections;
using System.Collections.Generic;

namespace MsgPack
{
    public struct MessagePackObject
    {
        readonly object _value;

        public MessagePackObject(IList<MessagePackObject> array)
        {
            _value = array;
        }

        public MessagePackObject(MessagePackObjectDictionary map)
        {
            _value = map;
        }

        MessagePackObject(object value)
        {
            _value = value;
        }

        public bool IsArray { get { return _value is IList<MessagePackObject>; } }

        public bool IsList { get { return IsArray; } }

        public bool IsMap { get { return _value is MessagePackObjectDictionary; } }

        public bool IsDictionary { get { return IsMap; } }

        public IList<MessagePackObject> AsList()
        {
            return (IList<MessagePackObject>)_value;
        }

        public MessagePackObjectDictionary AsDictionary()
        {
            return (MessagePackObjectDictionary)_value;
        }

        public object ToObject()
        {
            return _value;
        }

        public override string ToString()
        {
            return _value == null ? string.Empty : _value.ToString();
        }

        public static implicit operator MessagePackObject(string value)
        {
            return new MessagePackObject((object)value);
        }

        public static implicit operator MessagePackObject(int value)
        {
            return new MessagePackObject((object)value);
        }
    }

    public class MessagePackObjectDictionary : IEnumerable<KeyValuePair<MessagePackObject, MessagePackObject>>
    {
        readonly List<KeyValuePair<MessagePackObject, MessagePackObject>> _entries = new List<KeyValuePair<MessagePackObject, MessagePackObject>>();

        /// <summary>
        /// Entries are only appended, so a duplicate key is kept beside the first one and nothing
        /// is looked up by key; MsgPack-CLI's dictionary throws when a key it already holds is
        /// added.
        /// </summary>
        public void Add(MessagePackObject key, MessagePackObject value)
        {
            _entries.Add(new KeyValuePair<MessagePackObject, MessagePackObject>(key, value));
        }

        public IEnumerator<KeyValuePair<MessagePackObject, MessagePackObject>> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
