using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// Supplies the store catalog. Every item id used below has to be unique and listed in one of these
/// arrays.
/// </summary>
public class StoreData : IStoreAssets {
    /// <summary>
    /// IStoreAsests 的版本,一般不修改
    /// </summary>
    /// <returns>The version.</returns>
    public int GetVersion() { return 0; }

    /// <summary>
    /// 虚拟币的配置
    /// </summary>
    /// <returns>The currencies.</returns>
    public VirtualCurrency[] GetCurrencies () {
	    // This is the only currency. Its item id, coin, must equal CurrencyItemId and the currency
	    // id of every pack.
	    return new VirtualCurrency[]{Currency};
	}
    /// <summary>
    /// 虚拟物品配置
    /// </summary>
    /// <returns>The goods.</returns>
	public VirtualGood[] GetGoods() {
        // GoldAppleVG must stay listed, because every apple pack credits the GoldApple item id.
        return new VirtualGood[] {GoldAppleVG, GoldApples6VG, GoldApples36VG, GoldApples60VG, GoldApples210VG ,GoldApples1000VG, TimeRushVG, ZenVG, RainbowBladeVG, WatermelonBladeVG };
    }
    /// <summary>
    /// 虚拟币充值包配置
    /// </summary>
    /// <returns>The currency packs.</returns>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
        // Buying a pack adds its amount to the coin balance. The price per 1000 coins falls from
        // about 0.66 (3000 for 1.99) to about 0.40 (250000 for 99.99).
        return new VirtualCurrencyPack[] {Coins250000Pack,
                Coins120000Pack,Coins45000Pack,Coins20000Pack,
                Coins8000Pack,Coins3000Pack};
    }
    /// <summary>
    /// 虚拟商品分类
    /// </summary>
    /// <returns>The categories.</returns>
	public VirtualCategory[] GetCategories() {
        // General starts with an empty item list.
        return new VirtualCategory[] { General };
    }
	
	public static VirtualCurrency Currency = new VirtualCurrency(
		"Coins",					//name
		"",							//description
		"coin"					//item id
	);
	
	/// <summary>
	/// The fifth argument must equal the currency's item id, coin, or the pack has no currency to
	/// credit.
	/// </summary>
	public static VirtualCurrencyPack Coins250000Pack = new VirtualCurrencyPack(
		"250000 coins",                           // name
		"250000 coins", 					   // description
		"coins250000",                                  // item id
		250000,                                     // number of currencies in the pack
		"coin",					   // the currency associated with this pack
		new PurchaseWithMarket ("com.melrarel.fruit.coins.250000", 99.99)  // purchase type
	);
	public static VirtualCurrencyPack Coins120000Pack = new VirtualCurrencyPack(
		"120000 coins",                           // name
		"120000 coins", 					   // description
		"coins120000",                                  // item id
		120000,                                     // number of currencies in the pack
		"coin",					   // the currency associated with this pack
		new PurchaseWithMarket ("com.melrarel.fruit.coins.120000", 49.99)  // purchase type
	);
	public static VirtualCurrencyPack Coins45000Pack = new VirtualCurrencyPack(
		"45000 coins",                           // name
		"45000 coins", 					   // description
		"coins45000",                                  // item id
		45000,                                     // number of currencies in the pack
		"coin",					   // the currency associated with this pack
		new PurchaseWithMarket ("com.melrarel.fruit.coins.45000", 19.99)  // purchase type
	);
	public static VirtualCurrencyPack Coins20000Pack = new VirtualCurrencyPack(
		"20000 coins",                           // name
		"20000 coins", 					   // description
		"coins20000",                                  // item id
		20000,                                     // number of currencies in the pack
		"coin",					   // the currency associated with this pack
		new PurchaseWithMarket ("com.melrarel.fruit.coins.20000", 9.99)  // purchase type
	);		
	public static VirtualCurrencyPack Coins8000Pack = new VirtualCurrencyPack(
		"8000 coins",                           // name
		"8000 coins", 					   // description
		"coins8000",                                  // item id
		8000,                                     // number of currencies in the pack
		"coin",					   // the currency associated with this pack
		new PurchaseWithMarket ("com.melrarel.fruit.coins.8000", 4.99)  // purchase type
	);
	public static VirtualCurrencyPack Coins3000Pack = new VirtualCurrencyPack(
		"3000 coins",                           // name
		"3000 coins", 					   // description
		"coins3000",                                  // item id
		3000,                                     // number of currencies in the pack
		"coin",					   // the currency associated with this pack
		new PurchaseWithMarket ("com.melrarel.fruit.coins.3000", 1.99)  // purchase type
	);	
	
	/* Static Virtual Goods */
	public const string GoldApple = "GoldApple";
	/// <summary>
	/// These strings must equal the item ids given to the goods below. StoreEventHandler switches
	/// on them.
	/// </summary>
	public const string Apples6 = "Apples6";
	public const string Apples36 = "Apples36";
	public const string Apples60 = "Apples60";
	public const string Apples210 = "Apples210";
	public const string Apples1000 = "Apples1000";
	
	public const string TimeRush = "TimeRush";
	public const string Zen = "Zen";
	public const string RainbowBlade = "RainbowBlade";
	public const string WatermelonBlade = "WatermelonBlade";
	
	// Item ids
	public const string CurrencyItemId = "coin";
	//大类
	public static VirtualCategory General = new VirtualCategory(
        "General", new List<string>()  { }
    );
	/// <summary>
	/// 物品定义
	/// </summary>
	public static VirtualGood GoldAppleVG = new SingleUseVG (
	"gold apple", 						// name
	"gold apple",							// description
	"GoldApple", 									// item id
	new PurchaseWithMarket ("com.melrarel.fruit.apple", 0.99)                      // the way this virtual good is purchased
	);
	/// <summary>
	/// The first argument is the single good's item id. Buying adds 6 to GoldApple's balance, so
	/// the handler sees GoldApple with amountAdded 6.
	/// </summary>
	public static VirtualGood GoldApples6VG = new SingleUsePackVG (
        "GoldApple", 						// 项的ID
		6,
		"6 gold apples", 						// name
		"6 gold apples",							// description
		"Apples6", 									// item id
		new PurchaseWithMarket ("com.melrarel.fruit.apples.6", 1.99)                      // the way this virtual good is purchased
	);
	/// <summary>
	/// Each apple here costs about 0.19 (6.99 / 36), against 0.99 for a single apple.
	/// </summary>
	public static VirtualGood GoldApples36VG = new SingleUsePackVG (
		"GoldApple", 						// 项的ID
		36,
		"36 gold apples", 						// name
		"36 gold apples",							// description
		"Apples36", 									// item id
		new PurchaseWithMarket ("com.melrarel.fruit.apples.36", 6.99)                      // the way this virtual good is purchased
	);
	public static VirtualGood GoldApples60VG = new SingleUsePackVG (
		"GoldApple", 						// 项的ID
		60,
		"60 gold apples", 						// name
		"60 gold apples",							// description
		"Apples60", 									// item id
		new PurchaseWithMarket ("com.melrarel.fruit.apples.60", 9.99)                      // the way this virtual good is purchased
	);
	
	public static VirtualGood GoldApples210VG = new SingleUsePackVG (
		"GoldApple", 						// 项的ID
		210,
		"210 gold apples", 						// name
		"210 gold apples",							// description
		"Apples210", 									// item id
		new PurchaseWithMarket ("com.melrarel.fruit.apples.210", 29.99)                      // the way this virtual good is purchased
	);
	
	/// <summary>
	/// The largest pack brings the price to about 0.10 per apple (99.99 / 1000).
	/// </summary>
	public static VirtualGood GoldApples1000VG = new SingleUsePackVG (
		"GoldApple", 						// 项的ID
		1000,
		"1000 gold apples", 						// name
		"1000 gold apples",							// description
		"Apples1000", 									// item id
		new PurchaseWithMarket ("com.melrarel.fruit.apples.1000", 99.99)                      // the way this virtual good is purchased
	);
	/// <summary>
	/// A LifetimeVG is bought once and then stays owned. Its balance change unlocks the mode in
	/// StoreEventHandler.
	/// </summary>
	public static VirtualGood TimeRushVG = new LifetimeVG (
    "Time Rush", 						// name
    "Time Rush",							// description
    "TimeRush", // item id
    new PurchaseWithMarket ("com.melrarel.fruit.mode.1", 2.99)                      // the way this virtual good is purchased
    );

	public static VirtualGood ZenVG = new LifetimeVG (
	"Zen", 						// name
	"Zen",							// description
	"Zen", // item id
	new PurchaseWithMarket ("com.melrarel.fruit.mode.2", 4.99)                      // the way this virtual good is purchased
	);
	public static VirtualGood RainbowBladeVG = new LifetimeVG (
	"Rainbow Blade", 						// name
	"Rainbow Blade",							// description
	"RainbowBlade", // item id
	new PurchaseWithMarket ("com.melrarel.fruit.blade.1", 4.99)                      // the way this virtual good is purchased
	);
	public static VirtualGood WatermelonBladeVG = new LifetimeVG (
	"Watermelon Blade", 						// name
	"Watermelon Blade",							// description
	"WatermelonBlade", // item id
	new PurchaseWithMarket ("com.melrarel.fruit.blade.2", 9.99)                      // the way this virtual good is purchased
	);
}
