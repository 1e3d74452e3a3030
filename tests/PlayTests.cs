/*
 * Checks play in the game modes: Classic enters Classic mode and stops random waves, so only the
 * fruits a test launches with Game.Launch fly; Game.Slice cuts them, and the tests read the score,
 * the missed weight, Config.Settings, the play state and scene changes. Several tests set counts
 * such as golden apples or bomb deflections first, because the outcome depends on what is left.
 */
using System.Linq;
using Assets.Scripts.Pause;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PlayTests
    {
        private static ScoreSprite Score { get { return Object.FindObjectOfType<ClassicUI>().scoreSprite; } }
        /// <summary>
        /// The missed weight, read by path from ChengControl; save me opens when it reaches 10.
        /// </summary>
        private static int Weight { get { return (int)Game.Get("ChengControl.temp"); } }

        private static void Classic()
        {
            Game.Play("ShuiMiTao", "ClassicScreen");
            Game.Quiet();
        }

        [Fact]
        public void ClassicScoresSlicesKeepsTheBestAndWaitsForSaveMeAtTenMissed()
        {
            Classic();
            // A best score of 0 lets one slice make it 1; the saved JSON under SettingKey shows it
            // is written to the prefs file at once.
            Config.Settings.SenceDataDic[SenceName.ClassicScreen].BestScore = 0;
            Game.Slice(Game.Launch("App"));
            Assert.Equal(1, Score.CurrentNumber);
            Assert.Equal(1, Config.Settings.SenceDataDic[SenceName.ClassicScreen].BestScore);
            string saved = (string)Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(Game.PrefsFile))["SettingKey"];
            Assert.Contains("\"ClassicScreen\":{\"BestScore\":1", saved);

            Game.Launch("XiGua");
            // A missed watermelon adds 5 to the weight, and the lost weight display then grows
            // past 1.1; save me is not open yet.
            Game.Until(() => Weight == 5, 5);
            Game.Until(() => Object.FindObjectOfType<LostWeightController>().transform.localScale.x > 1.1f, 1);
            Assert.False(SaveController.IsActive);
            Game.Launch("XiGua");
            // A second missed watermelon makes 5 + 5 = 10, which opens save me and puts the game
            // in WaitSaveMe.
            Game.Until(() => SaveController.IsActive, 5);
            Assert.Equal(10, Weight);
            Assert.Equal(GameState.WaitSaveMe, PlayerControl.Current.GameCurrentState);
            Game.NoErrors();
        }

        [Fact]
        public void ABombShakesTheScreenAndThenEndsTheGameUnlessOneIsLeftToDeflect()
        {
            Classic();
            // One deflection left, so the first bomb is turned away: it survives uncut, the count
            // drops to 0, and the game is not over.
            Config.Settings.AllDefBombs = 1;
            FruitManager manager = Object.FindObjectOfType<FruitManager>();
            typeof(FruitManager).GetMethod("CreateBomb", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(manager, null);
            GameObject bomb = GlobalContext.Current.FruitBeCreateList.Last();
            Game.Until(() => Camera.main.WorldToScreenPoint(bomb.transform.position).y > 60, 3);
            Game.Slice(bomb);
            Assert.True(bomb != null && !bomb.GetComponent<FruitControl>().FirstBeCut);
            Game.Until(() => Config.Settings.AllDefBombs == 0, 10);
            DefBombController defBomb = Object.FindObjectOfType<DefBombController>();
            Assert.True(defBomb != null);
            Assert.False(PlayerControl.Current.IsBombOver);
            Game.Wait(0.5f);
            // Setting the display's count to 0 must not hide it within the next 0.6 seconds.
            defBomb.SetLeftNumber(0, defBomb.transform.parent);
            Game.Wait(0.6f);
            Assert.True(defBomb.gameObject.activeSelf);

            manager.GetType().GetMethod("CreateBomb", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(manager, null);
            bomb = GlobalContext.Current.FruitBeCreateList.Last();
            Game.Until(() => Camera.main.WorldToScreenPoint(bomb.transform.position).y > 60, 3);
            Game.Slice(bomb);
            // With no deflection left the second bomb ends the game, and save me follows within a
            // second, not at once.
            Assert.True(PlayerControl.Current.IsBombOver);
            Assert.False(SaveController.IsActive);
            Game.Until(() => SaveController.IsActive, 1);
            Game.NoErrors();
        }

        [Fact]
        public void FrozenCherryFreezesForTenSecondsAndTomatoFiresForEightAddingTheHitsAfter()
        {
            Classic();
            Game.Slice(Game.Launch("BinDCheLiZi", true));
            Game.Wait(1.1f);
            // Freeze lowers fruit gravity from -150 to -50 for ten seconds.
            Assert.Equal(PlayManagerState.Freeze, PlayerControl.Current.PlayManagerState);
            Assert.Equal(-50, GlobalContext.Current.FruitGravity.y);
            Game.Wait(10f);
            Assert.Equal(PlayManagerState.Normal, PlayerControl.Current.PlayManagerState);
            Assert.Equal(-150, GlobalContext.Current.FruitGravity.y);

            int before = Score.CurrentNumber;
            Game.Slice(Game.Launch("HYXiHongShi", true));
            Game.Wait(1.1f);
            Assert.Equal(PlayManagerState.Fire, PlayerControl.Current.PlayManagerState);
            Game.Slice(Game.Launch("App"), Game.Launch("Li"));
            // The two fruits cut during fire are counted, and once fire ends the score rises by 3
            // over its value before.
            Assert.Equal(2, Object.FindObjectOfType<FireComboController>().TotalCount);
            Game.Wait(8f);
            Assert.Equal(PlayManagerState.Normal, PlayerControl.Current.PlayManagerState);
            Game.Wait(0.5f);
            Assert.Equal(before + 3, Score.CurrentNumber);
            Game.NoErrors();
        }

        [Fact]
        public void SpecialFruitsGivePointsApplesCoinsAndCombos()
        {
            Classic();
            Config.Settings.AllSuperFruits = 1;
            int apples = Config.Settings.AllGoldApp, coins = Config.Settings.AllCoins;
            GameObject near = Game.Launch("Li");
            GameObject pitaya = Game.Launch("TSHuoLongG");
            // Puts the pear 10 units from the dragon fruit, so cutting the dragon fruit also
            // destroys it; one super fruit is used and the score reaches 7.
            pitaya.transform.position = near.transform.position + new Vector3(10, 0, 0);
            Game.Slice(pitaya);
            Assert.Equal(0, Config.Settings.AllSuperFruits);
            Assert.True(near == null);
            Assert.Equal(7, Score.CurrentNumber);

            Game.Slice(Game.Launch("AppJin"));
            Game.Slice(Game.Launch("JinBi"));
            Assert.Equal(apples + 1, Config.Settings.AllGoldApp);
            // A golden apple adds 1 apple and a coin adds 10 coins, with no change to the score.
            Assert.Equal(coins + 10, Config.Settings.AllCoins);
            Assert.Equal(7, Score.CurrentNumber);

            // Three fruits cut in one slice bring up the combo display.
            Game.Slice(Game.Launch("App"), Game.Launch("Li"), Game.Launch("JuZi"));
            Assert.True(Object.FindObjectOfType<CombosController>() != null);
            Game.NoErrors();
        }

        [Fact]
        public void SaveMeCostsDoublingApplesAndWithoutEnoughLeadsToTheAppleShop()
        {
            Classic();
            Config.Settings.AllGoldApp = 0;
            PlayerControl.Current.IsLostOver = true;
            Game.Wait(0.5f);
            // With no apples, save me costs 1; pressing it shows the 1 missing and leads to the
            // shop's apple tab, not coins.
            Assert.Equal("1", Game.Get("SaveController.Txt_Need.text"));
            Game.Run("click SaveController.OnSaveMe");
            Assert.Equal("Your golden apple not enough Need 1 more", Game.Get("NotEnoughController.NotEnoughMSG.text"));
            Game.Run("click NotEnoughController.OnGetMore");
            Assert.True((bool)Game.Get("StoreController.AppObj.activeSelf"));
            Assert.False((bool)Game.Get("StoreController.CoinsObj.activeSelf"));

            Config.Settings.AllGoldApp = 3;
            Game.Run("click StoreController.OnClose");
            Assert.False(SaveController.IsActive);
            // Closing the shop with 3 apples applies save me: 3 - 1 = 2 apples, weight back to 0,
            // play resumes.
            Assert.Equal(2, Config.Settings.AllGoldApp);
            Assert.Equal(0, Weight);
            Assert.Equal(GameState.Play, PlayerControl.Current.GameCurrentState);

            PlayerControl.Current.IsLostOver = true;
            Game.Wait(0.5f);
            // The second save me costs 2, using up 2 - 2 = 0 apples.
            Assert.Equal("2", Game.Get("SaveController.Txt_Need.text"));
            Game.Run("click SaveController.OnSaveMe");
            Assert.Equal(0, Config.Settings.AllGoldApp);

            PlayerControl.Current.IsLostOver = true;
            // A third loss with no apples ends at GameOverScreen within seven seconds.
            Game.Until(() => Application.loadedLevelName == "GameOverScreen", 7);
            Game.NoErrors();
        }

        [Fact]
        public void EscapeAtSaveMeEndsTheGame()
        {
            Classic();
            PlayerControl.Current.IsLostOver = true;
            Game.Wait(0.5f);
            // Escape at save me goes straight to game over.
            Game.Run("key Escape", "wait 0.1");
            Assert.Equal("GameOverScreen", Application.loadedLevelName);
        }

        [Fact]
        public void PauseStopsFruitsAndTimersAndItsButtonsWork()
        {
            Classic();
            GameObject fruit = Game.Launch("App");
            Game.Run("click Btn_Pause");
            Vector3 at = fruit.transform.position;
            Game.Wait(1f);
            // While paused a fruit does not move, and cutting it scores nothing.
            Assert.Equal(at, fruit.transform.position);
            Assert.True((bool)Game.Get("PauseLayer.activeSelf"));
            Game.Slice(fruit);
            Assert.Equal(0, Score.CurrentNumber);

            bool sound = Config.Settings.SoundOpen;
            // Btn_Sound flips sound; going on lets the fruit move again.
            Game.Run("click Btn_Sound", "click Btn_GoOn");
            Assert.Equal(!sound, Config.Settings.SoundOpen);
            Assert.NotEqual(at, fruit.transform.position);
            Game.Slice(Game.Launch("Li"));
            Assert.Equal(1, Score.CurrentNumber);

            Game.Run("click Btn_Pause", "click Btn_Replay");
            // Replay starts over from 0 with time running.
            Assert.Equal(0, Score.CurrentNumber);
            Assert.Equal(1f, Time.timeScale);
            // Two music clicks return music to where it was.
            Game.Run("click Btn_Pause", "click Btn_Muisc", "click Btn_Muisc", "click Btn_Menu");
            Assert.Equal("MenuSreen", Application.loadedLevelName);
            // Sound goes back on for later tests, whichever way the Btn_Sound click left it.
            Config.Settings.SoundOpen = true;
            Game.NoErrors();
        }

        [Fact]
        public void TimeRushCountsDownLosesTenForATimeBombGainsTenForAClockAndEndsInSaveMe()
        {
            Game.Menu();
            // 10 Classic games unlock Time Rush, and the one super time is used by the clock
            // below.
            Config.Settings.PlayClassicTimes = 10;
            Config.Settings.AllSuperTimes = 1;
            Game.Play("JiShi", "TimeRushScreen");
            Game.Quiet();
            Game.Wait(2f);
            Assert.Equal("57", Game.Get("TimeDJS.Text.text"));
            Game.Slice(Game.Launch("JiaShi"));
            Assert.Equal("59", Game.Get("TimeDJS.Text.text"));
            Assert.Equal(0, Config.Settings.AllSuperTimes);
            Game.Slice(Game.Launch("ShiJianZD"));
            int left = int.Parse((string)Game.Get("TimeDJS.Text.text"));
            Game.Wait(0.5f);
            // A time bomb takes 10 seconds off within half a second.
            Assert.Equal(left - 10, int.Parse((string)Game.Get("TimeDJS.Text.text")));
            Game.Until(() => SaveController.IsActive, 60);
            Assert.Equal("0", Game.Get("TimeDJS.Text.text"));
            Config.Settings.AllGoldApp = 1;
            Game.Run("click SaveController.OnSaveMe");
            // Save me with one apple restarts the countdown at 29.
            Assert.Equal("29", Game.Get("TimeDJS.Text.text"));
            Game.NoErrors();
        }

        [Fact]
        public void ZenRunsEightyNineSecondsWithoutBombsThenShowsTimeUpAndEnds()
        {
            Game.Menu();
            // 20 Time Rush games unlock Zen.
            Config.Settings.PlayTimeRushTimes = 20;
            Game.Play("BoLuo", "ZenScreen");
            Assert.Equal("89", Game.Get("TimeDJS.Text.text"));
            bool bombs = false;
            // bombs |= keeps any bomb seen in any frame; the loop stops at a bomb or at Time Up,
            // with 95 seconds against Zen's 89.
            Game.Until(() => (bombs |= Object.FindObjectsOfType<FruitControl>().Any(f => Example.Scenes.Bombs.Contains(f.ModeName)))
                || Object.FindObjectOfType<LostWeightController>() != null
                && Object.FindObjectOfType<LostWeightController>().WeightNumber.text == "Time Up", 95);
            Assert.False(bombs);
            Assert.Equal("ZenScreen", Application.loadedLevelName);
            Game.Until(() => Application.loadedLevelName == "GameOverScreen", 3);
            // The game ends at GameOverScreen with OverType 2.
            Assert.Equal(2, PlayerControl.Current.OverType);
            Game.NoErrors();
        }
    }
}
