/*
 * Drives the running game through the Game helper to test the shops and the game-over screen from
 * end to end. Each test loads scenes, slices fruits and clicks handlers, then checks
 * Config.Settings, on-screen text and the loaded level. Most tests start at Game.Menu and end with
 * Game.NoErrors. Several set coins or owned lists first, so that prices and shortfall messages
 * come out as fixed numbers. GameOverWith reaches the game-over screen with a chosen score and is
 * called again before each exit path that is tested.
 */
using System.Linq;
using Assets.Scripts.Entity;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Forces a game over with the given score. It writes the score display directly and marks
        /// the player as lost. Escape after half a second must then land on GameOverScreen.
        /// </summary>
        private static void GameOverWith(int score)
        {
            Game.Play("ShuiMiTao", "ClassicScreen");
            Game.Quiet();
            Object.FindObjectOfType<ClassicUI>().scoreSprite.SetNumber(score);
            PlayerControl.Current.IsLostOver = true;
            Game.Run("wait 0.5", "key Escape", "wait 0.1");
            Assert.Equal("GameOverScreen", Application.loadedLevelName);
        }

        [Fact]
        public void GameOverShowsTheResultPaysTenPercentOnceSavesTheNameAndLeadsOn()
        {
            Game.Menu();
            int coins = Config.Settings.AllCoins;
            // A score of 123 pays 10 percent rounded down, which is 12 coins. Both the saved total
            // and the resources bar text must show that amount.
            GameOverWith(123);
            Assert.Equal("OverTypeArray0", Game.Get("GameOverController.CurrentImage.sprite.name"));
            // Only the digit sprites for 1, 2 and 3 are active, in that order.
            Assert.Equal(new[] { "Sprite_Num1", "Sprite_Num2", "Sprite_Num3" },
                Object.FindObjectOfType<GameOverController>().ScoreSpriteObj.GetComponent<ScoreSprite>().Score_Tran.Where(t => t.activeSelf).Select(t => t.GetComponent<Image>().sprite.name));
            Assert.Equal(coins + 12, Config.Settings.AllCoins);
            Assert.Equal((coins + 12).ToString(), Game.Get("ResourcesBarController.txt_Coins.text"));
            // Reloading the game-over screen must not pay the reward a second time.
            Game.Go("GameOverScreen");
            Assert.Equal(coins + 12, Config.Settings.AllCoins);

            // Submitting the name stores it in the settings and also writes it to the prefs file
            // on disk.
            Game.Run("type PlayerName Bob", "click GameOverController.OnSubmit");
            Assert.Equal("Bob", Config.Settings.PlayerName);
            Assert.Contains("Bob", System.IO.File.ReadAllText(Game.PrefsFile));

            // Each fruit on the game-over screen leads somewhere different. YangTao restarts
            // ClassicScreen after the wait, DaoJu opens the props shop and ShanZu opens the blade
            // shop.
            Game.Run("slice YangTao", "wait 6");
            Assert.Equal("ClassicScreen", Application.loadedLevelName);
            GameOverWith(0);
            Game.Run("slice DaoJu", "wait 1");
            Assert.Equal("PropsBuyScreen", Application.loadedLevelName);
            GameOverWith(0);
            Game.Run("slice ShanZu", "wait 1");
            Assert.Equal("KnifeBuyScreen", Application.loadedLevelName);
            GameOverWith(0);
            Game.Run("click GameOverController.OnMenu", "wait 0.1");
            Assert.Equal("MenuSreen", Application.loadedLevelName);
            Game.NoErrors();
        }

        [Fact]
        public void StoreScreenFruitsLeadToTheShops()
        {
            Game.Menu();
            // Slicing AppJin opens the apples panel and removes that fruit. After the store
            // closes, a new AppJin clone sits under FruitModeLayer and the store is no longer
            // marked active.
            Game.Run("click MenuButtonClickEvent.OnStoreBtnClick", "wait 0.2", "slice AppJin", "wait 1");
            Assert.True((bool)Game.Get("ShopCanvas.StoreController.AppObj.activeSelf"));
            Assert.True(GameObject.Find("AppJin") == null);
            Game.Run("click StoreController.OnClose");
            Assert.Equal("FruitModeLayer", GameObject.Find("AppJin(Clone)").transform.parent.name);
            Assert.False(GlobalContext.StoreActive);

            Game.Run("slice DaoJu", "wait 1");
            Assert.Equal("PropsBuyScreen", Application.loadedLevelName);
            Game.Go("StoreScreen");
            Game.Run("slice ShanZu", "wait 1");
            Assert.Equal("KnifeBuyScreen", Application.loadedLevelName);
            Game.Go("StoreScreen");
            // The text that Run returns is split into lines, and exactly one line must contain
            // this message.
            string shown = Game.Run("slice *", "wait 1");
            Assert.Single(shown.Split('\n'), line => line.Contains("等一会到"));
            Game.Run("click StoreController.OnClose");
            Game.NoErrors();
        }

        [Fact]
        public void PropsShopSellsForCoinsOnlyWhenThereAreEnough()
        {
            Game.Menu();
            Game.Go("PropsBuyScreen");
            Game.Wait(0.1f);
            // ButtonPanel holds one child for each prop plus one extra child.
            Assert.Equal(Config.PropsList.Count, GameObject.Find("ButtonPanel").transform.childCount - 1);
            // With 500 coins and prop 3 priced at 300, the first purchase leaves 200 and the
            // second falls 100 short.
            Config.Settings.AllCoins = 500;
            int fruits = Config.Settings.AllSuperFruits;
            Game.Run("click 3");
            Assert.Equal(Config.PropsList[3].P_Dis, Game.Get("PropsClickEvent.DisplayMsg.text"));
            Assert.Equal("300", Game.Get("PropsClickEvent.Price.text"));

            // Slicing ShuiMiTao confirms the purchase, and prop 3 adds two super fruits. The
            // sliced fruit comes back as a clone only after about a second.
            Game.Run("slice ShuiMiTao");
            Assert.Equal(fruits + 2, Config.Settings.AllSuperFruits);
            Assert.Equal(200, Config.Settings.AllCoins);
            Assert.Equal("200", Game.Get("ResourcesBarController.txt_Coins.text"));
            Assert.True(GameObject.Find("ShuiMiTao(Clone)") == null);
            Game.Wait(1f);
            Assert.True(GameObject.Find("ShuiMiTao(Clone)") != null);

            Game.Run("slice ShuiMiTao");
            Assert.Equal(fruits + 2, Config.Settings.AllSuperFruits);
            Assert.Equal(200, Config.Settings.AllCoins);
            Assert.Equal("Your coins not enough Need 100 more", Game.Get("NotEnoughController.NotEnoughMSG.text"));
            // The get-more button opens the coins panel of the store.
            Game.Run("click NotEnoughController.OnGetMore");
            Assert.True((bool)Game.Get("StoreController.CoinsObj.activeSelf"));
            Game.NoErrors();
        }

        [Fact]
        public void BladeShopBuysOnceSelectsAndChangesTheTrail()
        {
            Game.Menu();
            // The blade shop starts with only item 0 of each list owned and selected. Child 2 of
            // an item's button is scaled to zero once the item is owned and to one while it is
            // still for sale.
            Config.Settings.KnifeList = new System.Collections.Generic.List<int> { 0 };
            Config.Settings.BGList = new System.Collections.Generic.List<int> { 0 };
            Config.Settings.DaoFengCurrentIndex = Config.Settings.BackGroundCurrentIndex = 0;
            Config.Settings.AllCoins = 1500;
            Game.Go("KnifeBuyScreen");
            Game.Wait(0.1f);
            Transform panel = GameObject.Find("ButtonPanel").transform;
            Assert.Equal(Vector3.zero, panel.GetChild(0).GetChild(2).localScale);
            Assert.Equal(Vector3.one, panel.GetChild(1).GetChild(2).localScale);

            // Blade 1 costs 1200, so 1500 coins leave 300. The player's trail switches to DaoFeng1
            // at once.
            Game.Run("click 1", "slice ShuiMiTao");
            Assert.Contains(1, Config.Settings.KnifeList);
            Assert.Equal(1, Config.Settings.DaoFengCurrentIndex);
            Assert.Equal(300, Config.Settings.AllCoins);
            Assert.Equal("DaoFeng1", PlayerControl.Current.DaoFeng.name);
            Assert.Equal(Vector3.zero, panel.GetChild(1).GetChild(2).localScale);

            // Choosing a blade that is already owned only selects it. Coins stay at 300 and no
            // duplicate entry is added to KnifeList.
            Game.Run("click 0", "slice ShuiMiTao");
            Assert.Equal(0, Config.Settings.DaoFengCurrentIndex);
            Assert.Equal(300, Config.Settings.AllCoins);
            Assert.Equal("DaoFeng0", PlayerControl.Current.DaoFeng.name);
            Assert.Equal(new[] { 0, 1 }, Config.Settings.KnifeList);

            // Background 1 costs 2000, so with 300 coins the shortfall is 1700 and nothing is
            // bought. With exactly 2000 coins the purchase succeeds and leaves 0.
            Game.Run("click 1 2", "slice ShuiMiTao");
            Assert.DoesNotContain(1, Config.Settings.BGList);
            Assert.Equal("Your coins not enough Need 1700 more", Game.Get("NotEnoughController.NotEnoughMSG.text"));
            Config.Settings.AllCoins = 2000;
            Game.Run("click NotEnoughController.OnClose", "slice ShuiMiTao");
            Assert.Contains(1, Config.Settings.BGList);
            Assert.Equal(1, Config.Settings.BackGroundCurrentIndex);
            Assert.Equal(0, Config.Settings.AllCoins);
            // Selecting background 0 again, which is already owned, adds nothing to BGList.
            Game.Run("click 0 2", "slice ShuiMiTao");
            Assert.Equal(new[] { 0, 1 }, Config.Settings.BGList);
            Game.NoErrors();
        }

        [Fact]
        public void ResourcesBarShowsCountsAndJumpsToThePropsShop()
        {
            Game.Menu();
            // A bomb count of 3 appears as text. The bomb button opens the props shop with prop 1
            // selected, the time button selects the next-to-last prop, and the coins button opens
            // the coins panel.
            Config.Settings.AllDefBombs = 3;
            Game.Go("StoreScreen");
            Game.Wait(0.1f);
            Assert.Equal("3", Game.Get("ResourcesBarController.txt_Bombs.text"));
            Game.Run("click ResourcesBarController.OnBomb", "wait 0.1");
            Assert.Equal("PropsBuyScreen", Application.loadedLevelName);
            Assert.Equal(Config.PropsList[1].P_Dis, Game.Get("PropsClickEvent.DisplayMsg.text"));
            Game.Run("click ResourcesBarController.OnTime");
            Assert.Equal(Config.PropsList[Config.PropsList.Count - 2].P_Dis, Game.Get("PropsClickEvent.DisplayMsg.text"));
            Game.Run("click ResourcesBarController.OnCoins");
            Assert.True((bool)Game.Get("StoreController.CoinsObj.activeSelf"));
            Game.NoErrors();
        }

        [Fact]
        public void ResourcesBarInTheBladeShopPicksItsPropInThePropsShop()
        {
            Game.Menu();
            Game.Go("KnifeBuyScreen");
            // The fruit button in the blade shop lands on prop 4 in the props shop.
            Game.Run("click ResourcesBarController.OnFruit", "wait 0.1");
            Assert.Equal("PropsBuyScreen", Application.loadedLevelName);
            Assert.Equal(Config.PropsList[4].P_Dis, Game.Get("PropsClickEvent.DisplayMsg.text"));
            Game.NoErrors();
        }

        [Fact]
        public void BackKeyLeavesTheShopsForWhereTheyWereEnteredAndWhatWasBoughtIsKept()
        {
            Game.Menu();
            Config.Settings.AllCoins = 500;
            int bombs = Config.Settings.AllDefBombs;
            // The test enters through the store, the blade shop and then the props shop. Escape
            // must walk back the same route: props shop to blade shop, then to the store, then to
            // the menu.
            Game.Run("click MenuButtonClickEvent.OnStoreBtnClick", "wait 0.2", "slice ShanZu", "wait 1",
                "click ResourcesBarController.OnBomb", "wait 0.1", "key Escape", "wait 0.1");
            Assert.Equal("KnifeBuyScreen", Application.loadedLevelName);
            // Prop 0 costs all 500 coins and gives two bombs.
            Game.Run("key Escape", "wait 0.1", "slice DaoJu", "wait 1", "click 0", "slice ShuiMiTao", "key Escape", "wait 0.1");
            Assert.Equal("StoreScreen", Application.loadedLevelName);
            Game.Run("key Escape", "wait 0.1");
            Assert.Equal("MenuSreen", Application.loadedLevelName);

            // Both values are read again after Restart, which shows that the purchase was saved.
            Game.Restart();
            Assert.Equal(0, Config.Settings.AllCoins);
            Assert.Equal(bombs + 2, Config.Settings.AllDefBombs);
            Game.NoErrors();
        }

        [Fact]
        public void MarketPurchasesStayUnpaidUntilPaidThenCreditThroughTheStoreHandler()
        {
            // A market click only logs that the purchase started, and coins change only after
            // PayPendingPurchase settles it. Paying a second time returns false because nothing is
            // pending any more.
            Game.Menu();
            Config.Settings.UnLockTimeRush = false;
            Config.Settings.PlayClassicTimes = 0;
            Game.Go("StoreScreen");
            int coins = Config.Settings.AllCoins, apples = Config.Settings.AllGoldApp;
            Game.Run("click ResourcesBarController.OnCoins");
            string shown = Game.Run("click StoreController.OnButtonClick coins3000", "wait 1");
            Assert.Contains("market purchase started: coins3000", shown);
            Assert.Equal(coins, Config.Settings.AllCoins);

            Assert.True(StoreInventory.PayPendingPurchase("coins3000"));
            Game.Wait(0.1f);
            Assert.Equal(coins + 3000, Config.Settings.AllCoins);
            Assert.Equal((coins + 3000).ToString(), Game.Get("ResourcesBarController.txt_Coins.text"));
            Assert.False(StoreInventory.PayPendingPurchase("coins3000"));

            // Apples6 follows the same flow and credits six gold apples once paid.
            Game.Run("click StoreController.OnShow false", "click StoreController.OnButtonClick Apples6");
            StoreInventory.PayPendingPurchase("Apples6");
            Assert.Equal(apples + 6, Config.Settings.AllGoldApp);

            Game.Run("click StoreController.OnClose");
            Game.Go("ModeSelectScreen");
            // Unlocking the time-rush mode also waits for payment. After payment the flag is set,
            // the mode icon changes and time runs at normal speed again.
            Game.Run("slice JiShi", "click UnlockMessage.OnUnlockBtnClick");
            StoreInventory.PayPendingPurchase("TimeRush");
            Game.Wait(1f);
            Assert.True(Config.Settings.UnLockTimeRush);
            Assert.Equal("Images/ModeSelect/mode/5", Game.Get("Mode5.SpriteRenderer.sprite.name"));
            Assert.Equal(1f, Time.timeScale);

            // A purchase started directly through StoreInventory, without the UI, still adds blade
            // 5 once it is paid.
            StoreInventory.BuyItem(StoreData.RainbowBlade);
            StoreInventory.PayPendingPurchase(StoreData.RainbowBlade);
            Assert.Contains(5, Config.Settings.KnifeList);
            Game.NoErrors();
        }
    }
}
