/*
 * Wraps Newtonsoft.Json with one shared setting, and converts a Vector2 to and from "x,y" text.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Assets.Scripts.Helpers
{
    public class JsonHelper
    {
        /// <summary>
        /// Replace makes deserialized collections replace the ones a constructor filled, so
        /// defaults such as FruitSetting's lists are not appended to.
        /// </summary>
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings()
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static string Vector2ToString(Vector2 v)
        {
            return v.x + "," + v.y;
        }

        public static Vector2 StringToVector2(string str)
        {
            string[] xy = str.Split(',');
            return new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
        }
    }
}
