// Stand-in for Unity IAP (UnityEngine.Purchasing): UnityPurchasing.Initialize answers OnInitialized with a
// controller holding the products added to the builder; every InitiatePurchase is answered unpaid with
// OnPurchaseFailed(PaymentDeclined). Only a test's own call, UnityPurchasing.CompletePurchaseForTest, reaches
// ProcessPurchase. No extension is available on this (Android) store, so GetExtension gives null.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductDefinition(string id) { this.id = id; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		/// <summary>
		/// Always true in this stub, where Unity reports false for products the store could not
		/// offer.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		public PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id)); return this; }
	}

	public static class UnityPurchasing
	{
		static IStoreListener listener;
		static Store store;

		public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
		{
			listener = storeListener;
			store = new Store();
			foreach (var d in builder.products) store.products.all.Add(new Product(d));
			// OnInitialized is called before Initialize returns; Unity answers asynchronously,
			// after the store has replied.
			listener.OnInitialized(store, store);
		}

		/// <summary>Test only: the store reports a paid purchase of productId to the listener.</summary>
		public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
		{
			if (listener == null) throw new InvalidOperationException("Unity IAP is not initialised");
			Product p = store.products.WithID(productId);
			if (p == null) throw new ArgumentException("unknown product " + productId);
			return listener.ProcessPurchase(new PurchaseEventArgs(p));
		}

		class Store : IStoreController, IExtensionProvider
		{
			public ProductCollection products { get; } = new ProductCollection();
			public void InitiatePurchase(Product product)
			{
				Debug.Log("Unity IAP: purchase of " + product.definition.id + " declined (nothing is paid here)");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
			public T GetExtension<T>() where T : IStoreExtension { return default(T); }
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	// src only names this namespace (a using line); this is its one type.
	public class IAPSecurityException : Exception { }
}
