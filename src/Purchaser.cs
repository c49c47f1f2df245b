/*
 * Registers the shop's product ids as consumables with Unity IAP and keeps the controller the
 * store returns in a static field. Because that field is static, it is shared by every Purchaser
 * instance. Each instance's Start asks the store to initialise only while no controller has been
 * received yet. The purchase and failure callbacks only log.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject {

	/// <summary>
	/// Initialises the store with the seven consumable products of the shop and keeps its
	/// controller, from which the shop reads the prices.
	/// </summary>
	public class Purchaser : MonoBehaviour, IStoreListener {

		/// <summary>
		/// Set only by OnInitialized. It stays null before that and after a failed initialisation,
		/// so GetController returns null and the next Start tries again.
		/// </summary>
		private static IStoreController m_StoreController;

		public static string kProductIDConsumableA = "gems_tier_1";
		public static string kProductIDConsumableB = "gems_tier_2";
		public static string kProductIDConsumableC = "gems_tier_3";
		public static string kProductIDConsumableD = "gems_tier_4";
		public static string kProductIDConsumableE = "gems_tier_5";
		public static string kProductIDConsumableF = "gems_tier_6";
		public static string kProductIDConsumableG = "no_ads";

		void Start () {
			if(m_StoreController == null) {
				ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
				builder.AddProduct(kProductIDConsumableA, ProductType.Consumable);
				builder.AddProduct(kProductIDConsumableB, ProductType.Consumable);
				builder.AddProduct(kProductIDConsumableC, ProductType.Consumable);
				builder.AddProduct(kProductIDConsumableD, ProductType.Consumable);
				builder.AddProduct(kProductIDConsumableE, ProductType.Consumable);
				builder.AddProduct(kProductIDConsumableF, ProductType.Consumable);
				builder.AddProduct(kProductIDConsumableG, ProductType.Consumable);
				UnityPurchasing.Initialize(this, builder);
			}
		}

		/// <summary>The store controller once initialised, null before.</summary>
		public static IStoreController GetController() {
			return m_StoreController;
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
			m_StoreController = controller;
		}

		public void OnInitializeFailed(InitializationFailureReason error) {
			// The failure is only logged and the controller stays null.
			Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
			Debug.Log("ProcessPurchase: " + args.purchasedProduct.definition.id);
			// Returning Complete tells the store the purchase is finished, so it is not handed to
			// ProcessPurchase again.
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
			Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
		}
	}
}
