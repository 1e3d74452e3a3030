// Stand-in for MiniJSON's Json.Deserialize: hands on to Newtonsoft.Json; an object becomes a
// Dictionary<string, object>, an array a List<object>.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) { return Convert(JToken.Parse(json)); }

        private static object Convert(JToken token)
        {
            var obj = token as JObject;
            if (obj != null) return obj.Properties().ToDictionary(p => p.Name, p => Convert(p.Value));
            var array = token as JArray;
            if (array != null) return array.Select(Convert).ToList();
            return ((JValue)token).Value;
        }
    }
}
