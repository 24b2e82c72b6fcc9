namespace AlvaNia.Json
{
    /// <summary>
    /// JSON text to and from objects and JsonData.
    /// </summary>
    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(LitJson.JsonMapper.ToObject(json));
        }

        public static T ToObject<T>(string json)
        {
            return LitJson.JsonMapper.ToObject<T>(json);
        }

        public static string ToJson(object obj)
        {
            return LitJson.JsonMapper.ToJson(obj);
        }
    }
}
