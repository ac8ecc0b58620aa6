/*
 * Declares the store catalogue: one lifetime good, the game unlock, bought once through the market
 * for 1.9, and no currencies, packs or categories.
 */
using Soomla.Store;

public class Payment : IStoreAssets {

	public const string GameUnlock = "animalpuzzle3d_unlock";

	public Payment() {}
	
	public static VirtualGood Unlock = new LifetimeVG ("GameUnlock", "GameUnlock", GameUnlock, new PurchaseWithMarket(GameUnlock, 1.9));
	
	/** IStoreAssets **/
	
	public int GetVersion() {
		return 3;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	
	public VirtualGood[] GetGoods() {
		// The only item the store offers.
		return new VirtualGood[]{Unlock};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
}
