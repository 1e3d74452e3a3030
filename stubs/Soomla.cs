// Stand-in for the Soomla store SDK (a billing service). It keeps the store's items and balances and raises the
// store events, but the market never pays: BuyItem starts a market purchase that stays unpaid, so nothing is
// credited. Only a test's own call to StoreInventory.PayPendingPurchase completes one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla
{
    public static class SoomlaUtils
    {
        public static void LogError(string tag, string message) { UnityEngine.Debug.Log("ERROR " + tag + ": " + message); }
    }
}

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public string ProductId;
        public double Price;
        public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
    }

    public abstract class VirtualItem
    {
        public string Name, Description, ItemId;
        internal int Balance;
        protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
        /// <summary>
        /// This stub ignores notify and raises no balance event; in Soomla, a reset with notify
        /// true raises the balance-changed event.
        /// </summary>
        public int ResetBalance(int balance, bool notify) { return Balance = balance; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) { PurchaseType = purchaseType; }
        // What a paid purchase delivers: the item, the number given, and which event tells of it.
        internal virtual void Give()
        {
            Balance++;
            StoreEvents.GoodBalanceChanged((VirtualGood)this, Balance, 1);
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public int CurrencyAmount;
        public string CurrencyItemId;
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; }
        internal override void Give()
        {
            var currency = (VirtualCurrency)StoreInfo.GetItemByItemId(CurrencyItemId);
            currency.Balance += CurrencyAmount;
            StoreEvents.CurrencyBalanceChanged(currency, currency.Balance, CurrencyAmount);
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class EquippableVG : LifetimeVG
    {
        public EquippableVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class UpgradeVG : VirtualGood
    {
        public UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class SingleUsePackVG : VirtualGood
    {
        public string GoodItemId;
        public int GoodAmount;
        public SingleUsePackVG(string goodItemId, int amount, string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { GoodItemId = goodItemId; GoodAmount = amount; }
        internal override void Give()
        {
            var good = (VirtualGood)StoreInfo.GetItemByItemId(GoodItemId);
            good.Balance += GoodAmount;
            StoreEvents.GoodBalanceChanged(good, good.Balance, GoodAmount);
        }
    }

    public class VirtualCategory
    {
        public string Name;
        public List<string> GoodItemIds;
        public VirtualCategory(string name, List<string> goodItemIds) { Name = name; GoodItemIds = goodItemIds; }
    }

    public static class StoreInfo
    {
        internal static readonly Dictionary<string, VirtualItem> Items = new Dictionary<string, VirtualItem>();
        public static VirtualItem GetItemByItemId(string itemId)
        {
            VirtualItem item;
            // An unknown id throws KeyNotFoundException in this stub, whereas Soomla throws its
            // own VirtualItemNotFoundException.
            if (!Items.TryGetValue(itemId, out item)) throw new KeyNotFoundException("no store item " + itemId);
            return item;
        }
    }

    public static class SoomlaStore
    {
        public static void Initialize(IStoreAssets assets)
        {
            StoreInfo.Items.Clear();
            foreach (VirtualItem item in assets.GetCurrencies().Cast<VirtualItem>().Concat(assets.GetGoods()).Concat(assets.GetCurrencyPacks()))
                StoreInfo.Items[item.ItemId] = item;
            StoreEvents.Raise(StoreEvents.OnSoomlaStoreInitialized);
        }
    }

    public static class StoreInventory
    {
        private static readonly List<PurchasableVirtualItem> pending = new List<PurchasableVirtualItem>();

        public static void BuyItem(string itemId)
        {
            var item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
            pending.Add(item);
            UnityEngine.Debug.Log("market purchase started: " + itemId);
            if (StoreEvents.OnMarketPurchaseStarted != null) StoreEvents.OnMarketPurchaseStarted(item);
        }

        /// <summary>For tests only: the market pays the purchase of this item that BuyItem started.</summary>
        public static bool PayPendingPurchase(string itemId)
        {
            var item = pending.FirstOrDefault(p => p.ItemId == itemId);
            if (item == null) return false;
            pending.Remove(item);
            // The payload is always the fixed text "payload" here, whereas Soomla passes on the
            // payload given when the purchase started.
            if (StoreEvents.OnMarketPurchase != null) StoreEvents.OnMarketPurchase(item, "payload", new Dictionary<string, string>());
            item.Give();
            if (StoreEvents.OnItemPurchased != null) StoreEvents.OnItemPurchased(item, "payload");
            return true;
        }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem> OnMarketRefund;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<EquippableVG> OnGoodEquipped;
        public static Action<EquippableVG> OnGoodUnEquipped;
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static Action OnBillingSupported;
        public static Action OnBillingNotSupported;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action OnRestoreTransactionsStarted;
        public static Action<bool> OnRestoreTransactionsFinished;
        public static Action OnSoomlaStoreInitialized;
        public static Action<int> OnUnexpectedStoreError;
        public static Action OnIabServiceStarted;
        public static Action OnIabServiceStopped;

        internal static void Raise(Action e) { if (e != null) e(); }
        internal static void CurrencyBalanceChanged(VirtualCurrency c, int balance, int added) { if (OnCurrencyBalanceChanged != null) OnCurrencyBalanceChanged(c, balance, added); }
        internal static void GoodBalanceChanged(VirtualGood g, int balance, int added) { if (OnGoodBalanceChanged != null) OnGoodBalanceChanged(g, balance, added); }
    }
}
