/*
 * Defines the player's saved data and its first-run defaults: counts of currencies and props,
 * owned and selected indexes, mode unlocks, play counts and sound switches. The constructor gives
 * each scene in Config.PlayScreenNameList an empty record of best score and play count.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Entity
{
    /// <summary>
    /// 玩家保存的数据,第一次运行时的默认值
    /// </summary>
    public class FruitSetting
    {
        public int AllCoins;
        public int AllGoldApp;
        public int AllTickets;
        public int AllDefBombs;
        public int AllSuperFruits;
        public int AllSuperDarts;
        public int AllSuperTimes;

        public Dictionary<SenceName, BeSaveSenceData> SenceDataDic = new Dictionary<SenceName, BeSaveSenceData>();

        /// <summary>
        /// KnifeList and BGList start out holding 0, which matches the default current indexes of
        /// 0.
        /// </summary>
        public List<int> KnifeList = new List<int>() { 0 };
        public List<int> BGList = new List<int>() { 0 };
        public int DaoFengCurrentIndex;
        public int BackGroundCurrentIndex;

        public bool UnLockTimeRush;
        public bool UnLockDarts;
        public bool UnLockZen;
        public bool UnlockAction;
        public int PlayClassicTimes;
        public int PlayTimeRushTimes;

        public int SaveMeTimes;
        public bool IsKG;
        public bool SoundOpen = true;
        public bool MusicOpen = true;
        public bool IsRateUs;
        public string PlayerName = string.Empty;

        public FruitSetting()
        {
            // A name listed twice in Config.PlayScreenNameList would make Add throw
            // ArgumentException.
            foreach (SenceName senceName in Config.PlayScreenNameList)
            {
                SenceDataDic.Add(senceName, new BeSaveSenceData());
            }
        }
    }

    /// <summary>
    /// 每个游戏场景保存的数据
    /// </summary>
    public class BeSaveSenceData
    {
        public int BestScore;
        public int PlayGameTimes;
    }

    public class TempData
    {
    }
}
