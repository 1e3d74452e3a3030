/*
 * Bridges Soomla store events to the game's saved settings. Constructing it registers handlers on
 * StoreEvents and publishes the instance as Current. Only currency changes, good changes, store
 * initialization and errors do anything; the other handlers are empty. Purchases are credited by
 * adding amountAdded to Config.Settings, setting GlobalContext.Current.BuySuccesedFlag, saving
 * through GameHelper.Current and showing a message. At store start-up, the store's coin balance is
 * overwritten with the saved total.
 */
using System.Collections.Generic;
using Soomla.Store;
using System;
using Soomla;
using Assets.Scripts.Helpers;
using UnityEngine;
/// <summary>
/// 购物处理类
/// </summary>
public class StoreEventHandler {
	/// <summary>
	/// Points at the most recently constructed handler; every construction adds another set of
	/// subscriptions, so two instances would both react to every event.
	/// </summary>
	public static StoreEventHandler Current;//全局静态唯一实例
	public Action<string> OnGoodBalanceChangedAction;
	public StoreEventHandler() {
		Current = this;
        StoreEvents.OnMarketPurchase +=OnMarketPurchase;
        StoreEvents.OnMarketRefund +=OnMarketRefund;
        StoreEvents.OnItemPurchased +=OnItemPurchased;
        StoreEvents.OnGoodEquipped +=OnGoodEquipped;
        StoreEvents.OnGoodUnEquipped +=OnGoodUnequipped;
        StoreEvents.OnGoodUpgrade +=OnGoodUpgrade;
        StoreEvents.OnBillingSupported +=OnBillingSupported;
        StoreEvents.OnBillingNotSupported +=OnBillingNotSupported;
        StoreEvents.OnMarketPurchaseStarted +=OnMarketPurchaseStarted;
        StoreEvents.OnItemPurchaseStarted +=OnItemPurchaseStarted;
        StoreEvents.OnCurrencyBalanceChanged +=OnCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged +=OnGoodBalanceChanged;
        StoreEvents.OnMarketPurchaseCancelled +=OnMarketPurchaseCancelled;
        StoreEvents.OnRestoreTransactionsStarted +=OnRestoreTransactionsStarted;
        StoreEvents.OnRestoreTransactionsFinished +=OnRestoreTransactionsFinished;
        StoreEvents.OnSoomlaStoreInitialized +=OnSoomlaStoreInitialized;
        StoreEvents.OnUnexpectedStoreError +=OnUnexpectedStoreError;
        StoreEvents.OnIabServiceStarted +=OnIabServiceStarted;
        StoreEvents.OnIabServiceStopped +=OnIabServiceStopped;
	}

	/// <summary>
	///错误处理回调方法
	/// </summary>
	/// <param name="errorCode">Error code.</param>
	public void OnUnexpectedStoreError(int errorCode){
		// Only logs the code; no settings or flags change on a store error.
		SoomlaUtils.LogError("Store", "error with code: " + errorCode);
	}
	/// <summary>
	/// 购买成功回调
	/// </summary>
	/// <param name="pvi">购买的项信息</param>
	/// <param name="payload">支付票据(缩写 "pay load"是航空用语，意思是指飞机或火箭运载的货物)</param>
	public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
    }
	/// <summary>
	/// 退款
	/// </summary>
	/// <param name="pvi">退款的信息.</param>
	public void OnMarketRefund(PurchasableVirtualItem pvi) {	
	}
	/// <summary>
	/// 物品购买成功回调方法
	/// </summary>
	/// <param name="pvi">购买的项.</param>
	/// <param name="payload">支付票据(缩写 "pay load"是航空用语，意思是指飞机或火箭运载的货物).</param>
	public void OnItemPurchased(PurchasableVirtualItem pvi, string payload) {
		
	}
	/// <summary>
	/// Ons the good equipped.
	/// </summary>
	/// <param name="good">Good.</param>
	public void OnGoodEquipped(EquippableVG good) {
	}
	/// <summary>
	/// Ons the good unequipped.
	/// </summary>
	/// <param name="good">Good.</param>
	public void OnGoodUnequipped(EquippableVG good) {
	}
	/// <summary>
	/// Ons the good upgrade.
	/// </summary>
	/// <param name="good">Good.</param>
	/// <param name="currentUpgrade">Current upgrade.</param>
	public void OnGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
	}
	/// <summary>
	/// Ons the billing supported.
	/// </summary>
	public void OnBillingSupported() {
	}
	/// <summary>
	/// An empty body like most handlers here: the event is subscribed but ignored.
	/// </summary>
	public void OnBillingNotSupported() {
	}
	/// <summary>
	/// Ons the market purchase started.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi) {
	}
	/// <summary>
	/// Ons the item purchase started.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	public void OnItemPurchaseStarted(PurchasableVirtualItem pvi) {
	}
	/// <summary>
	/// Ons the market purchase cancelled.
	/// </summary>
	/// <param name="pvi">Pvi.</param>
	public void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
	}
	/// <summary>
	/// 虚拟币更新
	/// </summary>
	/// <param name="virtualCurrency">Virtual currency.</param>
	/// <param name="balance">Balance.</param>
	/// <param name="amountAdded">Amount added.</param>
	public void OnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
        // Adds the delta, not the reported balance: buying the 3000-coin pack adds 3000 to
        // AllCoins whatever the store's balance is, and a negative amountAdded subtracts.
        Config.Settings.AllCoins += amountAdded;
        // Flag 0 marks a coin or gold apple credit; the good handler uses 1 for Time Rush, 11 for
        // Zen and 2 for either blade.
        GlobalContext.Current.BuySuccesedFlag = 0;
        GameHelper.Current.SaveSettings();
        MessageBox.Show(string.Format("Congratulations! You have got {0} coins.", amountAdded), 30, FontStyle.Normal, Color.white, new Color(0, 0, 0, 0.75f), 3f);
    }
    /// <summary>
    /// 虚拟物品更新
    /// </summary>
    /// <param name="good">Good.</param>
    /// <param name="balance">当前余额</param>
    /// <param name="amountAdded">Amount added.</param>
    public void OnGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
        // Dispatch is by item id against the StoreData constants; an id with no case, such as
        // Apples6, changes nothing, but settings are still saved below.
        switch (good.ItemId) {
            case StoreData.GoldApple:
                // Gold apples also accumulate amountAdded, so a balance change from 6 to 12 adds
                // 6; the balance argument is never read.
                Config.Settings.AllGoldApp += amountAdded;
                GlobalContext.Current.BuySuccesedFlag = 0;
                MessageBox.Show(string.Format("Congratulations! You have got {0} golden apples.", amountAdded), 30, FontStyle.Normal, Color.white, new Color(0, 0, 0, 0.75f), 3f);
                break;
            case StoreData.TimeRush:
                // Modes unlock by setting a flag, so a repeated event gives the same result.
                Config.Settings.UnLockTimeRush = true;
                GlobalContext.Current.BuySuccesedFlag = 1;
                MessageBox.Show("Congratulations! You have unlocked Time Rush mode.", 30, FontStyle.Normal, Color.white, new Color(0, 0, 0, 0.75f), 3f);
                break;
            case StoreData.Zen:
                Config.Settings.UnLockZen = true;
                GlobalContext.Current.BuySuccesedFlag = 11;
                MessageBox.Show("Congratulations! You have unlocked Zen mode.", 30, FontStyle.Normal, Color.white, new Color(0, 0, 0, 0.75f), 3f);
                break;
            case StoreData.RainbowBlade:
                // Blades are recorded by adding a knife id to KnifeList: 5 for Rainbow Blade, 19
                // for Watermelon Blade.
                Config.Settings.KnifeList.Add(5);
                GlobalContext.Current.BuySuccesedFlag = 2;
                MessageBox.Show("Congratulations! You have unlocked Rainbow Blade.", 30, FontStyle.Normal, Color.white, new Color(0, 0, 0, 0.75f), 3f);
                break;
            case StoreData.WatermelonBlade:
                Config.Settings.KnifeList.Add(19);
                GlobalContext.Current.BuySuccesedFlag = 2;
                MessageBox.Show("Congratulations! You have unlocked Watermelon Blade.", 30, FontStyle.Normal, Color.white, new Color(0, 0, 0, 0.75f), 3f);
                break;
        }
        GameHelper.Current.SaveSettings();
	}
	public void OnRestoreTransactionsStarted()
    {
    }
	public void OnRestoreTransactionsFinished(bool success)
    {
    }
	/// <summary>
	/// Ons the soomla store initialized.
	/// </summary>
	public void OnSoomlaStoreInitialized() {
        // StoreData registers the currency under the same id as CurrencyItemId, which this lookup
        // uses to force the store's coin balance to the saved AllCoins.
        VirtualItem vi = StoreInfo.GetItemByItemId(StoreData.CurrencyItemId);
        // The false argument asks Soomla not to raise a balance-changed notification, so
        // OnCurrencyBalanceChanged does not add these coins a second time.
        vi.ResetBalance(Config.Settings.AllCoins, false);
    }
	public void OnIabServiceStarted() {
	}
	public void OnIabServiceStopped() {
	}
}
