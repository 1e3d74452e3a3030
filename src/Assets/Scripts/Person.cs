/*
 * Holds a person's id, name, ps_IsMan flag and home position for Newtonsoft.Json. The position is
 * serialized as a string in a private field marked JsonProperty. The ignored Vector2 property
 * converts through JsonHelper on every get and set.
 */
using UnityEngine;
using Assets.Scripts.Helpers;
using Newtonsoft.Json;
namespace Assets.Scripts {
    public class Person {
        public int ps_ID;
        public string ps_Name;
        public bool ps_IsMan;
        [JsonProperty]
        private string hompPos;
        public Person(int p_ID, string p_Name, bool p_IsMan, Vector2 p_HomePos) {
            ps_ID = p_ID;
            ps_Name = p_Name;
            ps_IsMan = p_IsMan;
            Ps_HomePos = p_HomePos;
        }

        [JsonIgnore]
        public Vector2 Ps_HomePos 
        {
            get { return JsonHelper.StringToVector2(hompPos); }
            set { hompPos = JsonHelper.Vector2ToString(value); }
        }
    }
}
