/*
 * Puts the store's localized price for one product into a Text, picking the product from currID.
 * RefreshPrice returns early while the purchasing controller is unavailable and keeps the existing
 * text when the price string is empty. It runs on Start only if refreshInstant is set;
 * MenuManagerScript also calls it when a shop tab first opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class LocalizePriceScript : MonoBehaviour {

	private Text myText;
	public bool refreshInstant;
	/// <summary>
	/// Static, so one value is shared by every price label; set after any label's refresh gets past
	/// the controller check.
	/// </summary>
	public 	static bool onlyOnce = false;

	public enum id {tier_1, tier_2, tier_3, tier_4, tier_5, tier_6, tier_ads}

	public id currID;

	void Awake () {
		myText = GetComponent<Text>();
	}

	void Start() {
		if(refreshInstant) {
			RefreshPrice();
		}
	}

	public void RefreshPrice() {
		var controller = CompleteProject.Purchaser.GetController();

		if(controller == null)
			return;


		string localized = string.Empty;
		// Each tier maps to one product ID constant, tier_1 to ConsumableA through tier_ads to
		// ConsumableG.
		if(currID == id.tier_1)
			localized = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableA).metadata.localizedPriceString;
		else if(currID == id.tier_2)
			localized = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableB).metadata.localizedPriceString;
		else if(currID == id.tier_3)
			localized = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableC).metadata.localizedPriceString;
		else if(currID == id.tier_4)
			localized = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableD).metadata.localizedPriceString;
		else if(currID == id.tier_5)
			localized = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableE).metadata.localizedPriceString;
		else if(currID == id.tier_6)
			localized = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableF).metadata.localizedPriceString;
		else if(currID == id.tier_ads)
			localized = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableG).metadata.localizedPriceString;

		if(localized != string.Empty)
			myText.text = localized;

		onlyOnce = true;
	}
}
