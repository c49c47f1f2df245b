/*
 * Sells one of three boosts for emeralds, stored as MyDiamond. Show picks the boost (0 shield, 1
 * sleep, 2 speed), fills texts and icons and marks unaffordable prices red; the Buy methods act on
 * the boost that Show remembered. Each tier is a fixed price and amount: 19 for 3, 49 for 9, 88
 * for 18. A purchase deducts the price, adds the amount, logs an analytics event with the tier
 * size, refreshes BoostScript and closes the panel.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class PanelBoostScript : MonoBehaviour {
	public Text title, description;
	public Image[] icon;
	public Text[] priceText;
	public Color colorRed;

	public GameObject mainGO;

	public PanelGemsScript panelGems;

	Animator myAnimator;
	int currValue;
	GameSettingsScript settings;
	BoostScript boostScript;

	void Awake() {
		myAnimator = mainGO.GetComponent<Animator>();
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		boostScript = GameObject.Find("Boost").GetComponent<BoostScript>();
	}

	/// <summary>
	/// Escape closes the panel; the handler is removed in OnDestroy so the static event stops
	/// calling it once the object is destroyed.
	/// </summary>
	void Start() {
		PanelManagerScript.OnEscape += Hide;
	}

	void OnDestroy() {
		PanelManagerScript.OnEscape -= Hide;
	}

	void ChangeIcon(string str) {
		for(int i = 0;i < icon.Length;i++) {
			icon[i].sprite = Resources.Load<Sprite>(str);
		}
	}

	public void Show(int value) {
		currValue = value;
		// Colours reset to white first because the panel is reused; a price made red on an earlier
		// showing would otherwise stay red.
		priceText[0].color = Color.white;
		priceText[1].color = Color.white;
		priceText[2].color = Color.white;
		if(value == 0) {
			title.text = LanguageScript.get_string(21);
			description.text = LanguageScript.get_string(68);
			ChangeIcon("shield");
		}else if(value == 1) {
			title.text = LanguageScript.get_string(22);
			description.text = LanguageScript.get_string(69);
			ChangeIcon("sleep");
		}else if(value == 2) {
			title.text = LanguageScript.get_string(23);
			description.text = LanguageScript.get_string(70);
			ChangeIcon("speed");
		}

		// Each threshold equals the price checked in the matching Buy method, e.g. 30 emeralds
		// leaves the small price white and the other two red.
		if(settings.MyDiamond < 19) {
			priceText[0].color = colorRed;
		}
		if(settings.MyDiamond < 49) {
			priceText[1].color = colorRed;
		}
		if(settings.MyDiamond < 88) {
			priceText[2].color = colorRed;
		}

		mainGO.SetActive(true);
		myAnimator.Play("popUpPanelUpgrade",0,0f);
	}

	public void Hide() {
		mainGO.SetActive(false);
	}

	public void BuySmall() {
		// Short of the price, nothing is deducted; the gem shop opens and this panel closes.
		if(settings.MyDiamond < 19) {
			panelGems.Show();
			Hide();
			return;
		}
		settings.MyDiamond -= 19;
		if(currValue == 0) {
			settings.MyShield += 3;
			Parameter[] parameters = {
				new Parameter("size","small"),
			};

			FirebaseAnalytics.LogEvent("emerald_shield",parameters);

		}else if(currValue == 1) {
			settings.MySleep += 3;
			Parameter[] parameters = {
				new Parameter("size","small"),
			};

			FirebaseAnalytics.LogEvent("emerald_sleep",parameters);
		}else if(currValue == 2) {
			settings.MySpeed += 3;
			Parameter[] parameters = {
				new Parameter("size","small"),
			};

			FirebaseAnalytics.LogEvent("emerald_speed",parameters);
		}
		boostScript.RefreshValue();
		Hide();
	}

	/// <summary>
	/// Same flow as BuySmall at the medium tier: 49 emeralds for 9 units.
	/// </summary>
	public void BuyMedium() {
		if(settings.MyDiamond < 49) {
			panelGems.Show();
			Hide();
			return;
		}
		settings.MyDiamond -= 49;
		if(currValue == 0) { 
			settings.MyShield += 9;
			Parameter[] parameters = {
				new Parameter("size","medium"),
			};

			FirebaseAnalytics.LogEvent("emerald_shield",parameters);

		}else if(currValue == 1) { 
			settings.MySleep += 9;
			Parameter[] parameters = {
				new Parameter("size","medium"),
			};

			FirebaseAnalytics.LogEvent("emerald_sleep",parameters);
		}else if(currValue == 2) { 
			settings.MySpeed += 9;
			Parameter[] parameters = {
				new Parameter("size","medium"),
			};

			FirebaseAnalytics.LogEvent("emerald_speed",parameters);
		}
		boostScript.RefreshValue();
		Hide();
	}

	/// <summary>
	/// Largest tier: 88 emeralds for 18 units, logged with size big.
	/// </summary>
	public void BuyBiggie() {
		if(settings.MyDiamond < 88) {
			panelGems.Show();
			Hide();
			return;
		}
		settings.MyDiamond -= 88;
		if(currValue == 0) { 
			settings.MyShield += 18;
			Parameter[] parameters = {
				new Parameter("size","big"),
			};

			FirebaseAnalytics.LogEvent("emerald_shield",parameters);

		}else if(currValue == 1) { 
			settings.MySleep += 18;
			Parameter[] parameters = {
				new Parameter("size","big"),
			};

			FirebaseAnalytics.LogEvent("emerald_sleep",parameters);
		}else if(currValue == 2) { 
			settings.MySpeed += 18;
			Parameter[] parameters = {
				new Parameter("size","big"),
			};

			FirebaseAnalytics.LogEvent("emerald_speed",parameters);
		}
		boostScript.RefreshValue();
		Hide();
	}
}
