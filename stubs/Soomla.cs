// Stand-in for the Soomla store plug-in, a billing service not rebuilt here: it keeps the goods
// it is given and sells nothing, so every good stays unpaid.
using System.Collections.Generic;

namespace Soomla.Store {

	public interface IStoreAssets {
		VirtualGood[] GetGoods();
	}

	public class VirtualCurrency {}
	public class VirtualCurrencyPack {}
	public class VirtualCategory {}
	public class PurchaseType {}

	public class PurchaseWithMarket : PurchaseType {
		public string productId;
		public double price;
		public PurchaseWithMarket(string productId, double price) { this.productId = productId; this.price = price; }
	}

	public class VirtualGood {
		public string itemId;
		public PurchaseType purchaseType;
		public VirtualGood(string itemId, PurchaseType purchaseType) { this.itemId = itemId; this.purchaseType = purchaseType; }
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(itemId, purchaseType) {}
	}

	public static class SoomlaStore {
		// The goods the store knows, by item id.
		public static Dictionary<string, VirtualGood> goods = new();

		public static void Initialize(IStoreAssets assets) {
			foreach(VirtualGood good in assets.GetGoods()){
				goods[good.itemId] = good;
			}
		}
	}
}
