/*
 * Gathers helpers that the game reaches through the one shared instance in Current. It loads and
 * saves the settings object as JSON in PlayerPrefs under Config.SettingKey, strips the clone
 * suffix from object names, counts the plays left before a mode unlocks, and opens the store and
 * mail links. GetSettings also puts what it loads into Config.Settings, which SaveSettings and
 * HaiCha then read.
 */
using System;
using UnityEngine;
using Assets.Scripts.Entity;

namespace Assets.Scripts.Helpers
{
    public class GameHelper
    {
        public const string MoreGameURL = "market://search?q=pub:Melrarel";
        public const string ReviewURL = "market://details?id=com.melrarel.fruit";
        public const string FeedbackURL = "mailto:support@melrarel.com?subject=Fruit";

        private static GameHelper _current;
        /// <summary>
        /// Made on the first read and reused after that.
        /// </summary>
        public static GameHelper Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new GameHelper();
                }
                return _current;
            }
        }

        /// <summary>
        /// 读取保存的数据,第一次运行时创建默认数据
        /// </summary>
        public FruitSetting GetSettings()
        {
            string json = PlayerPrefs.GetString(Config.SettingKey, string.Empty);
            // A missing or empty string, as on a first run, gives a new default FruitSetting;
            // either way the result also replaces Config.Settings.
            Config.Settings = string.IsNullOrEmpty(json) ? new FruitSetting() : JsonHelper.Deserialize<FruitSetting>(json);
            return Config.Settings;
        }

        public void SaveSettings()
        {
            PlayerPrefs.SetString(Config.SettingKey, JsonHelper.Serialize(Config.Settings));
            // Save writes PlayerPrefs out at once instead of waiting for the application to quit.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 模型名称(去掉Clone)
        /// </summary>
        public string GetModeName(GameObject go)
        {
            // For example "Apple(Clone)" gives "Apple"; every "(Clone)" is removed, so a clone of
            // a clone comes back to the bare name as well.
            return go.name.Replace("(Clone)", string.Empty).Trim();
        }

        /// <summary>
        /// 还差几次解锁该模式
        /// </summary>
        public int HaiCha(SenceName senceName)
        {
            string[] unlock;
            switch (senceName)
            {
                case SenceName.TimeRushScreen:
                    unlock = Config.UnlockTimeRush;
                    break;
                case SenceName.DartsScreen:
                    unlock = Config.UnlockDarts;
                    break;
                case SenceName.ZenScreen:
                    unlock = Config.UnlockZen;
                    break;
                case SenceName.ActionScreen:
                    unlock = Config.UnlockAction;
                    break;
                default:
                    return 0;
            }
            // unlock[1] holds the number of plays needed, and unlock[2] says which plays count:
            // "Classic" for classic plays, anything else for time rush plays. For example, "5"
            // with 3 classic plays gives 2, and 7 plays gives 0 through Math.Max. A scene the
            // switch doesn't list needs no plays at all; int.Parse throws on a non-numeric count.
            int playTimes = unlock[2] == "Classic" ? Config.Settings.PlayClassicTimes : Config.Settings.PlayTimeRushTimes;
            return Math.Max(0, int.Parse(unlock[1]) - playTimes);
        }

        public void OpenMoregameURL()
        {
            Application.OpenURL(MoreGameURL);
        }

        public void Review()
        {
            Application.OpenURL(ReviewURL);
        }

        public void Feedback()
        {
            Application.OpenURL(FeedbackURL);
        }
    }
}
