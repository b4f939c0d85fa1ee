// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in that answers unpaid. Initialization succeeds at
// once with the configured products (no receipts), and every purchase fails with PaymentDeclined.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			storeSpecificId = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }
		public string localizedTitle { get; }

		public ProductMetadata(string priceString, string title)
		{
			localizedPriceString = priceString;
			localizedTitle = title;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase => true;
		public bool hasReceipt { get; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			// Price and title are fixed here, and the title is the product id, unlike Unity IAP,
			// which fills metadata from the store's catalogue.
			metadata = new ProductMetadata("$0.99", definition.id);
		}
	}

	public class ProductCollection
	{
		public Product[] all { get; }

		internal ProductCollection(Product[] products)
		{
			all = products;
		}

		/// <summary>The product with that id, or null.</summary>
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	/// <summary>Handed to ProcessPurchase by a paying store; this one never pays.</summary>
	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() => instance;
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Calls listener.OnInitialized at once with the builder's products.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products.Select(d => new Product(d)).ToArray());
			// OnInitialized runs synchronously inside Initialize in this stub, whereas Unity IAP
			// reports initialization later, once the store has answered.
			listener.OnInitialized(store, store);
		}

		/// <summary>No transactions are kept between runs, so there is nothing to clear.</summary>
		public static void ClearTransactionLog()
		{
			Debug.Log("UnityPurchasing: transaction log cleared");
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;

			public ProductCollection products { get; }

			public Store(IStoreListener listener, Product[] products)
			{
				this.listener = listener;
				this.products = new ProductCollection(products);
			}

			public void InitiatePurchase(Product product)
			{
				// Each purchase fails at once with PaymentDeclined, unlike Unity IAP, which opens
				// the store's purchase flow.
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default(T);

			/// <summary>
			/// The callback always gets false here.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback) => callback(false);
		}
	}
}
