// Stand-in for LitJson (JSON to objects), handed on to Newtonsoft.Json. Like LitJson it fills
// public fields and properties by name, takes numbers for enums, floats and doubles, and
// reads arrays, lists and nested objects; keys the class does not have are skipped.
using Newtonsoft.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            // LitJson assigns a new list or array rather than adding to the one a field starts with.
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }
    }
}
