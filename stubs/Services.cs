// Stands in for Unity's ad, analytics and in-app purchase services: ads always finish, purchases go unpaid unless a test pays.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		// A non-empty game id makes every placement ready.
		public static void Initialize(string gameId) { if (!string.IsNullOrEmpty(gameId)) isInitialized = true; }
		public static bool IsReady() => isInitialized;
		/// <summary>
		/// The placement id is ignored in this stub, while Unity's Advertisement API reports
		/// readiness per placement.
		/// </summary>
		public static bool IsReady(string placementId) => isInitialized;
		public static void Show() => Show(null, null);
		public static void Show(string placementId) => Show(placementId, null);
		// The ad is watched to the end; its result comes on a later frame, as a real ad's does.
		public static void Show(string placementId, ShowOptions showOptions) => EngineLoop.Later(0, () =>
			showOptions?.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed));
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			// Only logs the event and always returns Ok, while Unity's Analytics sends it to the
			// service and can return other results.
			Debug.Log("Analytics: " + customEventName + (eventData == null ? "" : " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}"));
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.EventSystems
{
	internal static class NamespaceHolder { }
}

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }
	public interface IStoreExtension { }
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum InitializationFailureReason { }
	public enum PurchaseFailureReason { PaymentDeclined }

	public class ProductDefinition
	{
		public string id { get; }
		internal ProductDefinition(string id) => this.id = id;
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }
		internal ProductMetadata(string price) => localizedPriceString = price;
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase => true;
		/// <summary>
		/// Always false in this stub, while Unity reports true for a product that holds a purchase
		/// receipt.
		/// </summary>
		public bool hasReceipt => false;
		internal Product(ProductDefinition definition, string price) { this.definition = definition; metadata = new ProductMetadata(price); }
	}

	public class ProductCollection
	{
		readonly List<Product> all;
		internal ProductCollection(List<Product> all) => this.all = all;
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product product) => purchasedProduct = product;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
		/// <summary>
		/// The product type is dropped here, while Unity keeps it on the ProductDefinition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id)); return this; }
	}

	public static class UnityPurchasing
	{
		// Price strings per product id, as the store would show them; set by the host.
		public static Dictionary<string, string> StorePrices = new Dictionary<string, string>();
		// Only a test may set this: then purchases are paid (ProcessPurchase). Otherwise every purchase is declined.
		public static bool TestPaysPurchases;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products.Select(d => new Product(d, StorePrices.TryGetValue(d.id, out var p) ? p : "")).ToList());
			// Answers at once, inside Initialize, while Unity initializes asynchronously and may
			// call the listener's failure callback instead.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }
			public Store(IStoreListener listener, List<Product> all) { this.listener = listener; products = new ProductCollection(all); }

			// The store answers on a later frame, as Unity's does.
			public void InitiatePurchase(Product product) => EngineLoop.Later(0, () =>
			{
				if (TestPaysPurchases) listener.ProcessPurchase(new PurchaseEventArgs(product));
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			});

			public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;
			// Nothing was ever bought, so there is nothing to restore.
			public void RestoreTransactions(Action<bool> callback) => callback(false);
		}
	}
}
