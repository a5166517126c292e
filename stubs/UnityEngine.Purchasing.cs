// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid. Initialize hands
// back the builder's products, each priced by its place, none with a receipt unless a test added
// one (or fails while a test makes the store unavailable); a purchase fails unless a test approved
// that product id.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {

	public enum ProductType { NonConsumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T> ();
	}

	public interface IAppleExtensions {
		void RestoreTransactions (Action<bool> callback);
	}

	public class StandardPurchasingModule {

		public static StandardPurchasingModule Instance () {
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder {

		internal readonly List<string> ids = new List<string> ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) {
			return new ConfigurationBuilder ();
		}

		public ConfigurationBuilder AddProduct (string id, ProductType type) {
			if (!ids.Contains (id)) {
				ids.Add (id);
			}
			return this;
		}
	}

	public class ProductDefinition {

		public string id { get; internal set; }
	}

	public class ProductMetadata {

		public string localizedPriceString { get; internal set; }
		public decimal localizedPrice { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
	}

	public class Product {

		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }

		public bool hasReceipt {
			get { return !string.IsNullOrEmpty (receipt); }
		}

		/// <summary>Paid for: the receipt and transaction the store hands back.</summary>
		internal void Receive () {
			receipt = "receipt-" + definition.id;
			transactionID = "transaction-" + definition.id;
		}
	}

	public class ProductCollection {

		internal readonly List<Product> all = new List<Product> ();

		public Product WithID (string id) {
			foreach (Product product in all) {
				if (product.definition.id == id) {
					return product;
				}
			}
			return null;
		}
	}

	public class PurchaseEventArgs {

		public Product purchasedProduct { get; internal set; }
	}

	public static class UnityPurchasing {

		class Store : IStoreController, IExtensionProvider, IAppleExtensions {

			readonly ProductCollection collection = new ProductCollection ();
			readonly IStoreListener listener;

			public Store (IStoreListener listener, ConfigurationBuilder builder) {
				this.listener = listener;
				// Each product has its own price: 0.99 more for each place down the builder's list.
				for (int i = 0; i < builder.ids.Count; i++) {
					string id = builder.ids[i];
					decimal price = 0.99m * (i + 1);
					Product product = new Product ();
					product.definition = new ProductDefinition { id = id };
					product.metadata = new ProductMetadata { localizedPriceString = "$" + price.ToString (System.Globalization.CultureInfo.InvariantCulture), localizedPrice = price, isoCurrencyCode = "USD" };
					product.availableToPurchase = true;
					if (receipts.Contains (id)) {
						product.Receive ();
					}
					collection.all.Add (product);
				}
			}

			public ProductCollection products {
				get { return collection; }
			}

			public void InitiatePurchase (Product product) {
				if (approvals.Remove (product.definition.id)) {
					product.Receive ();
					listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				} else {
					UnityEngine.Debug.Log ("Store: payment declined for " + product.definition.id);
					listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T> () {
				return (T)(object)this;
			}

			public void RestoreTransactions (Action<bool> callback) {
				callback (true);
			}
		}

		static readonly HashSet<string> approvals = new HashSet<string> ();
		static readonly HashSet<string> receipts = new HashSet<string> ();

		/// <summary>Test: the store cannot be reached, so Initialize answers OnInitializeFailed.</summary>
		public static bool Unavailable;

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			if (Unavailable) {
				listener.OnInitializeFailed (InitializationFailureReason.PurchasingUnavailable);
				return;
			}
			Store store = new Store (listener, builder);
			listener.OnInitialized (store, store);
		}

		/// <summary>Test: the next purchase of this product id is paid (one approval per purchase).</summary>
		public static void Approve (string id) {
			approvals.Add (id);
		}

		/// <summary>Test: the next Initialize reports this product id with a receipt (bought before).</summary>
		public static void AddReceipt (string id) {
			receipts.Add (id);
		}

		/// <summary>Test: the store reachable, no approval, no receipt.</summary>
		public static void ResetStandIn () {
			Unavailable = false;
			approvals.Clear ();
			receipts.Clear ();
		}
	}
}
