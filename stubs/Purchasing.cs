// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing), a billing service not rebuilt:
// initialising reports the built products ready, and every purchase answers unpaid, except the one
// after a test's own call to ApproveNextPurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ProductUnavailable,
		PaymentDeclined,
		UserCancelled,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);

		void OnInitializeFailed(InitializationFailureReason error);

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }

		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }

		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }

		public bool availableToPurchase
		{
			// Always true here; in Unity Purchasing this reflects whether the store reported the
			// product as purchasable.
			get { return true; }
		}

		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.FirstOrDefault(i => i.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		private static bool _approveNext;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			store.products.all.AddRange(builder.products.Select(i => new Product { definition = i }));
			Debug.Log("Store: initialised with " + store.products.all.Count + " product(s)");
			// Here the listener is called back before Initialize returns; Unity Purchasing
			// initialises asynchronously and calls back later.
			listener.OnInitialized(store, store);
		}

		/// <summary>
		/// For tests only: the next purchase is paid.
		/// </summary>
		public static void ApproveNextPurchase()
		{
			_approveNext = true;
		}

		private class Store : IStoreController, IExtensionProvider
		{
			private readonly IStoreListener _listener;

			public Store(IStoreListener listener)
			{
				_listener = listener;
			}

			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(Product product)
			{
				if (!_approveNext)
				{
					Debug.Log("Store: " + product.definition.id + " not paid");
					_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				_approveNext = false;
				product.transactionID = Guid.NewGuid().ToString();
				// The returned PurchaseProcessingResult is ignored here, so Pending keeps nothing;
				// Unity Purchasing holds a pending purchase until it is confirmed.
				_listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}
