namespace AlvaNia.Json
{
    /// <summary>
    /// A parsed JSON value. Reads by key; ToString gives a string or number as its plain text and
    /// an object or array as JSON.
    /// </summary>
    public class JsonData
    {
        private LitJson.JsonData _data;

        public JsonData(LitJson.JsonData data)
        {
            _data = data;
        }

        public static JsonData ToJsonObject(string json)
        {
            return new JsonData(LitJson.JsonMapper.ToObject(json));
        }

        public bool HasKey(string key)
        {
            return _data != null && _data.IsObject && _data.ContainsKey(key);
        }

        public JsonData this[string key]
        {
            get { return new JsonData(_data[key]); }
        }

        public override string ToString()
        {
            if (_data == null)
                return string.Empty;
            return _data.IsObject || _data.IsArray ? _data.ToJson() : _data.ToString();
        }
    }
}
