/*
 * Drives the menu as a player would, through Game's typed commands: each test returns to the menu,
 * sets the Config.Settings values it depends on, runs clicks, page messages and waits, and then
 * checks the printed output, the settings and values read by path with Game.Get. The engine and
 * the settings file outlive a single test, so a test sets its starting values itself instead of
 * relying on defaults, and some put a changed value back at the end.
 */
using System.Linq;
using Assets.Scripts.Helpers;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartGoesFromSplashToMenuWithOnePlayerTheStoreAndTheVersion()
        {
            string shown = null;
            Game.Restart(() =>
            {
                // Runs inside the splash scene, before Restart waits for the menu; the message
                // command hands the version JSON to splashscene's Message handler, whose
                // versionName must reach the label.
                shown = Game.Run("wait 0.5", "message splashscene Message {\"versionCode\":3,\"versionName\":\"1.2\"}");
                Assert.Equal("1.2", Game.Get("splashscene.lb_version.text"));
            });
            Assert.Equal("MenuSreen", Application.loadedLevelName);
            // Exactly one PlayerControl must exist after the restart, so starting the program
            // again must not add a second one.
            Assert.Single(Object.FindObjectsOfType<PlayerControl>());
            Assert.Equal("coin", StoreInfo.GetItemByItemId(StoreData.CurrencyItemId).ItemId);
            Assert.DoesNotContain("exception", shown);
        }

        [Fact]
        public void MenuSettingsFlipMusicSoundAndWeightUnit()
        {
            Game.Menu();
            // Both flags start on, so each click is known to turn its setting off whatever earlier
            // tests left behind.
            Config.Settings.MusicOpen = Config.Settings.SoundOpen = true;
            Config.Settings.IsKG = false;
            string shown = Game.Run("click MenuButtonClickEvent.OnMusicBtnClick", "click MenuButtonClickEvent.OnSoundBtnClick", "click MenuButtonClickEvent.OnKG_LBBtnClick");
            Assert.Contains("music stopped: Audios/Background", shown);
            Assert.False(Config.Settings.MusicOpen);
            Assert.False(Config.Settings.SoundOpen);
            Assert.True(Config.Settings.IsKG);
            Assert.Equal("music_OFF", Game.Get("MenuButtonClickEvent.btn_Music.image.sprite.name"));
            Assert.Equal("sound_OFF", Game.Get("MenuButtonClickEvent.btn_Sound.image.sprite.name"));
            Assert.Equal("KG_ON", Game.Get("MenuButtonClickEvent.btn_KG.image.sprite.name"));

            // Trace from music off and sound off: music on prints the background track, sound on
            // prints the click sound, and the third click turns music off again, so MusicOpen ends
            // false.
            shown = Game.Run("click MenuButtonClickEvent.OnMusicBtnClick", "click MenuButtonClickEvent.OnSoundBtnClick", "click MenuButtonClickEvent.OnMusicBtnClick");
            Assert.Contains("music: Audios/Background", shown);
            Assert.Contains("sound: Audios/0", shown);
            Assert.False(Config.Settings.MusicOpen);
        }

        [Fact]
        public void RatingGivesThreeGoldenApplesOnceAndOnlyAfterGoingToRate()
        {
            Game.Menu();
            // Clears the rated flag so the bonus can be earned; the first round closes without
            // going to rate and must give nothing.
            Config.Settings.IsRateUs = false;
            int apples = Config.Settings.AllGoldApp;
            Game.Run("click MenuButtonClickEvent.OnRateUsBtnClick", "click MenuButtonClickEvent.OnCloseRate");
            Assert.Equal(apples, Config.Settings.AllGoldApp);

            string shown = Game.Run("click MenuButtonClickEvent.OnRateUsBtnClick", "click MenuButtonClickEvent.OnGoRate", "click MenuButtonClickEvent.OnCloseRate");
            Assert.Contains("url: " + GameHelper.ReviewURL, shown);
            Assert.Equal(apples + 3, Config.Settings.AllGoldApp);
            Assert.Equal("Congratulations! You have got 3 golden apples.", Game.Get("MessageBox.Message.text"));

            // A second trip to the rate page gives no more apples, and the bonus marker stays
            // hidden.
            Game.Run("click MenuButtonClickEvent.OnRateUsBtnClick", "click MenuButtonClickEvent.OnGoRate", "click MenuButtonClickEvent.OnCloseRate");
            Assert.Equal(apples + 3, Config.Settings.AllGoldApp);
            Assert.False((bool)Game.Get("MenuButtonClickEvent.rateBonus.activeSelf"));
        }

        [Fact]
        public void LinksOpenAndFreeGamesShowsTheWebViewUntilThePageAnswers()
        {
            Game.Menu();
            string shown = Game.Run("click MenuButtonClickEvent.OnAEBtnClick", "click MenuButtonClickEvent.OnContactBtnClick", "click MenuButtonClickEvent.OnFreeGameBtnClick");
            Assert.Contains("url: " + GameHelper.MoreGameURL, shown);
            Assert.Contains("url: " + GameHelper.FeedbackURL, shown);
            Assert.Equal(UnityWebViewManager.Url, Game.Get("UnityWebView.WebViewObject.url"));
            Assert.True((bool)Game.Get("UnityWebView.WebViewObject.visibility"));

            // The page's close message hides the web view and the free games layer together.
            Game.Run("message UnityWebView Call {'close':1}");
            Assert.False((bool)Game.Get("UnityWebView.WebViewObject.visibility"));
            Assert.False((bool)Game.Get("MenuButtonClickEvent.FreeGameLayer.activeSelf"));

            shown = Game.Run("click MenuButtonClickEvent.OnFreeGameBtnClick",
                "message UnityWebView Call {'click':1,'packageId':'com.a.b','utmSource':'s','utmMedium':'m','utmTerm':'t','utmContent':'c','utmCampaign':'k','anid':'n'}");
            // The click message becomes a Play Store link whose referrer packs the utm fields and
            // anid, with = written as %3D and & as %26.
            Assert.Contains("url: https://play.google.com/store/apps/details?id=com.a.b&referrer=utm_source%3Ds%26utm_medium%3Dm%26utm_term%3Dt%26utm_content%3Dc%26utm_campaign%3Dk%26anid%3Dn", shown);
        }

        [Fact]
        public void QuitDialogShowsHidesOnCancelAndQuitsOnYes()
        {
            Game.Menu();
            Game.Run("click QuiteController.ShowQuit true", "wait 0.5");
            Assert.True((bool)Game.Get("QuitLayer.activeSelf"));
            Game.Run("click QuiteController.OnClickCancle", "wait 0.5");
            Assert.False((bool)Game.Get("QuiteController.gameObject.activeSelf"));
            Game.Run("click QuiteController.ShowQuit true", "click QuiteController.OnClickYes");
            Assert.True(Engine.QuitRequested);
            // QuitRequested stays set on the engine across tests, so it is cleared here.
            Engine.QuitRequested = false;
        }

        [Fact]
        public void SettingsSurviveARestart()
        {
            Game.Menu();
            Config.Settings.AllCoins = 4321;
            Config.Settings.AllDefBombs = 7;
            Config.Settings.UnLockZen = true;
            Config.Settings.SenceDataDic[SenceName.ClassicScreen].BestScore = 99;
            Config.Settings.PlayerName = "Ann";
            Config.Settings.SoundOpen = false;
            int knives = Config.Settings.KnifeList.Count;
            Game.Go("MenuSreen");

            // Restart reads the settings back from Game's temporary PlayerPrefs file, so every
            // value set above must have been saved there.
            Game.Restart();
            Assert.Equal(4321, Config.Settings.AllCoins);
            Assert.Equal(7, Config.Settings.AllDefBombs);
            Assert.True(Config.Settings.UnLockZen);
            Assert.Equal(99, Config.Settings.SenceDataDic[SenceName.ClassicScreen].BestScore);
            Assert.Equal("Ann", Config.Settings.PlayerName);
            Assert.False(Config.Settings.SoundOpen);
            Assert.Equal(knives, Config.Settings.KnifeList.Count);
            // Sound goes back on because later tests read the same saved settings.
            Config.Settings.SoundOpen = true;
        }
    }
}
