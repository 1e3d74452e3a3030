/*
 * Checks mode select and the unlock rules: a test sets play counts and unlock flags in
 * Config.Settings, enters a mode by slicing its fruit on the mode select screen, and checks unlock
 * messages, sprites, scene changes and time scale. Unlock state is read from those counts, so each
 * test writes the counts it needs before the scene that evaluates them loads.
 */
using Assets.Scripts.Helpers;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ModeTests
    {
        [Fact]
        public void ModeSelectStartsClassicAndExplainsALockedModeWhosePurchaseStaysUnpaid()
        {
            Game.Menu();
            // With 3 Classic games played, the message gives 10 - 3 = 7 games still needed.
            Config.Settings.PlayClassicTimes = 3;
            Config.Settings.UnLockTimeRush = false;
            Game.Run("click MenuButtonClickEvent.OnPlayBtnClick", "wait 0.2", "slice JiShi");
            Assert.Equal(" Reach 350 points 10 times in Classic mode to unlock Time Rush mode,left 7 times", Game.Get("UnlockMessage.unlockMsg.text"));
            // The game stands still while the unlock message is open; closing it brings timeScale
            // back to 1.
            Assert.Equal(0f, Time.timeScale);

            string shown = Game.Run("click UnlockMessage.OnUnlockBtnClick", "wait 1");
            // No purchase result follows the started purchase, so Time Rush stays locked and Mode5
            // keeps its locked sprite.
            Assert.Contains("market purchase started: TimeRush", shown);
            Assert.False(Config.Settings.UnLockTimeRush);
            Assert.Equal("Images/ModeSelect/mode/5_unlock", Game.Get("Mode5.SpriteRenderer.sprite.name"));

            Game.Run("click UnlockMessage.OnCloseBtnClick");
            Assert.Equal(1f, Time.timeScale);
            Config.Settings.UnLockDarts = false;
            Game.Run("slice FeiBiaoXZ", "click UnlockMessage.OnCloseBtnClick");
            Assert.Equal(Vector2.zero, Game.Get("UnlockMessage.btnUnlock.transform.anchoredPosition"));
            // Slicing the Classic fruit passes through PlaySplashScreen and reaches ClassicScreen
            // within six seconds.
            shown = Game.Run("slice ShuiMiTao", "wait 6");
            Assert.Contains("scene: PlaySplashScreen", shown);
            Assert.Equal("ClassicScreen", Application.loadedLevelName);
            Game.NoErrors();
        }

        [Fact]
        public void ModesUnlockByPlayCounts()
        {
            Game.Menu();
            Config.Settings.UnLockTimeRush = Config.Settings.UnLockDarts = Config.Settings.UnLockZen = Config.Settings.UnlockAction = false;
            Config.Settings.PlayClassicTimes = 9;
            Config.Settings.PlayTimeRushTimes = 0;
            // With 9 Classic games and no Time Rush games, the counts left are 1, 21 and 20, which
            // fit thresholds of 10 and 30 Classic games and 20 Time Rush games; Classic needs
            // none.
            Assert.Equal(1, GameHelper.Current.HaiCha(SenceName.TimeRushScreen));
            Assert.Equal(21, GameHelper.Current.HaiCha(SenceName.ActionScreen));
            Assert.Equal(20, GameHelper.Current.HaiCha(SenceName.ZenScreen));
            Assert.Equal(0, GameHelper.Current.HaiCha(SenceName.ClassicScreen));
            Config.Settings.PlayClassicTimes = 10;
            Config.Settings.PlayTimeRushTimes = 20;
            // The unlock flags change only when ModeSelectScreen loads again and runs a frame with
            // the new counts.
            Game.Go("ModeSelectScreen");
            Game.Wait(0.1f);
            // At 10 Classic games Action stays locked, while Time Rush, Darts and Zen open.
            Assert.True(Config.Settings.UnLockTimeRush && Config.Settings.UnLockDarts && Config.Settings.UnLockZen);
            Assert.False(Config.Settings.UnlockAction);
            Assert.Equal("Images/ModeSelect/mode/5", Game.Get("Mode5.SpriteRenderer.sprite.name"));
            Assert.Equal("Images/ModeSelect/mode/4_unlock", Game.Get("Mode4.SpriteRenderer.sprite.name"));
        }

        [Fact]
        public void ClassicCountsAGameTowardsUnlockingOnlyFrom350Points()
        {
            Game.Play("ShuiMiTao", "ClassicScreen");
            Config.Settings.PlayClassicTimes = 0;
            ScoreSprite score = Object.FindObjectOfType<ClassicUI>().scoreSprite;
            // 349 is one point short of the 350 needed, so ending the game leaves the count at 0
            // while the score itself is kept.
            score.SetNumber(349);
            PlayerControl.Current.SaveMeCallBack(false);
            Game.Wait(0.1f);
            Assert.Equal(0, Config.Settings.PlayClassicTimes);
            Assert.Equal(349, PlayerControl.Current.CurrentScore);

            Game.Play("ShuiMiTao", "ClassicScreen");
            Object.FindObjectOfType<ClassicUI>().scoreSprite.SetNumber(350);
            // Exactly 350 counts, raising the Classic count from 0 to 1.
            PlayerControl.Current.SaveMeCallBack(false);
            Assert.Equal(1, Config.Settings.PlayClassicTimes);
        }

        [Theory]
        [InlineData("FeiBiaoXZ", "DartsScreen")]
        [InlineData("YangTao", "ActionScreen")]
        public void DartsAndActionSpawnTheirFruitsScoreAndLeaveThroughPause(string modeFruit, string screen)
        {
            Game.Menu();
            // Counts high enough to unlock both Darts and Action before mode select loads.
            Config.Settings.PlayClassicTimes = 30;
            Config.Settings.PlayTimeRushTimes = 20;
            Game.Play(modeFruit, screen);
            // Waits for the mode's own first fruit, so it is running, before random waves stop.
            Game.Until(() => GlobalContext.Current.FruitBeCreateList.Count > 0, 10);
            Game.Quiet();
            GameObject fruit = Game.Launch("App");
            Game.Slice(fruit);
            // The range allows for how many points one apple gives in each mode.
            Assert.InRange(Object.FindObjectOfType<ClassicUI>().scoreSprite.CurrentNumber, 1, 9);
            Game.Run("click Btn_Pause", "click Btn_Menu");
            Assert.Equal("MenuSreen", Application.loadedLevelName);
            Assert.Equal(1f, Time.timeScale);
            Game.NoErrors();
        }
    }
}
