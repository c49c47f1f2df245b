// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the products the game lists and
// the prices the host set for them. No purchase is ever paid, so ProcessPurchase and OnPurchaseFailed
// are never called.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum ProductType { Consumable, NonConsumable, Subscription }

	/// <summary>What the game listens to: the store's answer to Initialize, and purchases.</summary>
	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public interface IStoreController {
		ProductCollection products { get; }
	}

	/// <summary>The store-specific extensions; the stand-in store has none.</summary>
	public interface IExtensionProvider {
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; }
	}

	public class ProductDefinition {
		public string id { get; }
		public ProductType type { get; }

		internal ProductDefinition (string id, ProductType type) {
			this.id = id;
			this.type = type;
		}
	}

	public class ProductMetadata {
		readonly string id;

		/// <summary>The price the store's list holds for the product now, or empty.</summary>
		public string localizedPriceString {
			get { return UnityPurchasing.prices.GetValueOrDefault(id, string.Empty); }
		}

		internal ProductMetadata (string id) {
			this.id = id;
		}
	}

	public class Product {
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }

		internal Product (ProductDefinition definition, ProductMetadata metadata) {
			this.definition = definition;
			this.metadata = metadata;
		}
	}

	public class ProductCollection {
		readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

		internal ProductCollection (IEnumerable<Product> products) {
			foreach (Product product in products) {
				byId[product.definition.id] = product;
			}
		}

		/// <summary>The product with that id, or null when the store has none.</summary>
		public Product WithID (string id) {
			Product product;
			byId.TryGetValue(id, out product);
			return product;
		}
	}

	public class StandardPurchasingModule {
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		StandardPurchasingModule () {
		}

		public static StandardPurchasingModule Instance () {
			return instance;
		}
	}

	/// <summary>The list of products the game asks the store for.</summary>
	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		ConfigurationBuilder () {
		}

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) {
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct (string id, ProductType type) {
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing {

		/// <summary>Host: the stand-in store's price list, product id -> localized price text; an id
		/// with no price gets an empty price string.</summary>
		public static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

		/// <summary>Answers listener.OnInitialized at once, with the builder's products.</summary>
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			List<Product> products = new List<Product>();
			foreach (ProductDefinition definition in builder.products) {
				products.Add(new Product(definition, new ProductMetadata(definition.id)));
			}
			Store store = new Store(new ProductCollection(products));
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider {
			public ProductCollection products { get; }

			public Store (ProductCollection products) {
				this.products = products;
			}
		}
	}
}
