// Stands in for Unibill (Unibiller, PurchasableItem, ProductDefinition, PurchaseType,
// UnibillState, PurchaseEvent, PurchaseFailedEvent), the in-app billing library that
// StoreController calls. Written from those calls. No store is reached: Initialise makes the
// products it is given and reports the biller ready; every purchase fails unpaid; counts are 0 and
// a restore finds nothing, unless a test itself called RecordPurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Unibill
{
	public enum PurchaseType { Consumable, NonConsumable, Subscription }

	public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

	public class ProductDefinition
	{
		public string Id { get; private set; }
		public PurchaseType Type { get; private set; }
		public ProductDefinition(string id, PurchaseType type) { Id = id; Type = type; }
	}

	public class PurchasableItem
	{
		public string Id { get; private set; }
		public string name { get; private set; }
		public PurchaseType PurchaseType { get; private set; }
		public string receipt { get; private set; }
		internal PurchasableItem(string id, PurchaseType type) { Id = id; name = id; PurchaseType = type; receipt = string.Empty; }
		public override string ToString() { return Id; }
	}

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }
		public string Receipt { get; private set; }
		internal PurchaseEvent(PurchasableItem item) { PurchasedItem = item; Receipt = item.receipt; }
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }
		public string Reason { get; private set; }
		internal PurchaseFailedEvent(PurchasableItem item, string reason) { PurchasedItem = item; Reason = reason; }
	}

	public static class Unibiller
	{
		static PurchasableItem[] items = new PurchasableItem[0];
		static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

		public static event Action<UnibillState> onBillerReady;
		public static event Action<PurchasableItem> onPurchaseComplete;
		public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
		public static event Action<PurchaseFailedEvent> onPurchaseFailed;
		public static event Action<PurchasableItem> onPurchaseDeferred;
		public static event Action<PurchasableItem> onPurchaseRefunded;
		public static event Action<bool> onTransactionsRestored;

		public static bool Initialised { get; private set; }

		public static PurchasableItem[] AllSubscriptions { get { return Of(PurchaseType.Subscription); } }
		public static PurchasableItem[] AllConsumablePurchasableItems { get { return Of(PurchaseType.Consumable); } }
		public static PurchasableItem[] AllNonConsumablePurchasableItems { get { return Of(PurchaseType.NonConsumable); } }

		/// <summary>Makes the given products and reports the biller ready.</summary>
		public static void Initialise(List<ProductDefinition> products)
		{
			items = products.Select(p => new PurchasableItem(p.Id, p.Type)).ToArray();
			Initialised = true;
			if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
		}

		/// <summary>No payment can be taken here: the purchase fails, unpaid.</summary>
		public static void initiatePurchase(PurchasableItem item, string developerPayload)
		{
			if (onPurchaseFailed != null) onPurchaseFailed(new PurchaseFailedEvent(item, "unpaid"));
		}

		public static int GetPurchaseCount(PurchasableItem item)
		{
			int n;
			return item != null && purchases.TryGetValue(item.Id, out n) ? n : 0;
		}

		/// <summary>Reports the recorded purchases of known products, then that the restore ended.</summary>
		public static void restoreTransactions()
		{
			foreach (PurchasableItem item in items.Where(i => purchases.ContainsKey(i.Id)))
			{
				if (onPurchaseComplete != null) onPurchaseComplete(item);
				if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(item));
			}
			if (onTransactionsRestored != null) onTransactionsRestored(true);
		}

		public static void clearTransactions() { purchases.Clear(); }

		/// <summary>For tests only: records one purchase of the product, as if it had been paid.</summary>
		public static void RecordPurchase(string productId)
		{
			int n;
			purchases.TryGetValue(productId, out n);
			purchases[productId] = n + 1;
		}

		static PurchasableItem[] Of(PurchaseType type) { return items.Where(i => i.PurchaseType == type).ToArray(); }
	}
}
