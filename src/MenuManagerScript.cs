/*
 * Drives the main menu. Each tab method resets all tab buttons, shows one, cross-fades the main
 * animator to that panel's state and, except for the map, logs a Firebase Analytics event. On
 * Start it opens the challenge or map tab depending on settings, then scrolls the level map to the
 * last level unless PosContentMap(int) already ran. Shop prices are fetched from the store only
 * the first time a shop tab opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManagerScript : MonoBehaviour {

	public Image backgroundMap;
	public RectTransform contentScroll;
	private RectTransform rectTransform;
	private GameSettingsScript settings;

	public Animator mainAnim;
	/// <summary>
	/// Set by PosContentMap(int) so Start's default scroll does not replace a position chosen
	/// earlier.
	/// </summary>
	private bool dontMove;
	private bool priceRefreshed;
	public ButtonMenuScript[] onglets;

	public RectTransform contentShop;
	public ShopCardsScript shopCardsScript;
	public LocalizePriceScript[] localizePrice;

	public PanelChallengeScript panelChallenge;

	void Awake () {
		rectTransform = backgroundMap.rectTransform;
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
	}

	void Start () {
		Firebase.Analytics.Parameter[] parameters = {
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("MenuScene", parameters);

		if(settings.challenge) {
			GoChallenge();
			panelChallenge.Refresh();
		}
		else {
			GoMap();
		}
		if(!dontMove)
			PosContentMap();
	}

	/// <summary>
	/// Maps a normalized scroll value to the background's x: pos.x 0 gives 300, 0.5 gives 0 and 1
	/// gives -300.
	/// </summary>
	public void ScrollChange(Vector2 pos) {
		rectTransform.localPosition = new Vector3(
			pos.x *-600f +300,
			rectTransform.localPosition.y,
			rectTransform.localPosition.z
		);
	}

	/// <summary>
	/// Uses settings.lastLevel, falling back to the saved LastLevelLaunch when it is 0 or in
	/// challenge mode. The content moves 578 units per level, e.g. level 5 puts it at x = -2312.
	/// </summary>
	private void PosContentMap() {
		int level = settings.lastLevel;
		if(level == 0 || settings.challenge) {
			level = PlayerPrefs.GetInt("LastLevelLaunch", 0);
		}
		contentScroll.localPosition = new Vector3(
			(level - 1) * -578,
			contentScroll.localPosition.y,
			contentScroll.localPosition.z
		);
	}

	/// <summary>
	/// LevelUnlockManagerScript passes its 0-based index here, so index 4 gives x = (4 - 1) * -578
	/// = -1734.
	/// </summary>
	public void PosContentMap(int level) {
		dontMove = true;
		contentScroll.localPosition = new Vector3(
			(level - 1) * -578,
			contentScroll.localPosition.y,
			contentScroll.localPosition.z
		);
	}

	public void GoShop() {
		ResetOnglets();
		onglets[0].Show();
		mainAnim.CrossFade("shopPos", 0.2f);
		shopCardsScript.StopNotif();
		RefreshPrice();

		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter("from", "normal")
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Show_shop", parameters);
	}

	public void GoShopGems() {
		ResetOnglets();
		onglets[0].Show();
		mainAnim.CrossFade("shopPos", 0.2f);
		// Moves the shop list to a fixed y offset; GoShopGold does the same with its own offset.
		contentShop.localPosition = new Vector3(contentShop.localPosition.x, 577, contentShop.localPosition.z);
		shopCardsScript.StopNotif();
		RefreshPrice();
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter("from", "gems")
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Show_shop", parameters);
	}

	public void GoShopGold() {
		ResetOnglets();
		onglets[0].Show();
		mainAnim.CrossFade("shopPos", 0.2f);
		contentShop.localPosition = new Vector3(contentShop.localPosition.x, 1152.41f, contentShop.localPosition.z);
		shopCardsScript.StopNotif();
		RefreshPrice();
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter("from", "gold")
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Show_shop", parameters);
	}

	/// <summary>
	/// priceRefreshed is set after the first pass whatever the labels found, so later shop visits
	/// skip the store lookup.
	/// </summary>
	private void RefreshPrice() {
		if(priceRefreshed)
			return;

		for (int i = 0; i < localizePrice.Length; i++) {
			localizePrice[i].RefreshPrice();
		}
		priceRefreshed = true;
	}

	public void GoUpgrade() {
		ResetOnglets();
		onglets[1].Show();
		mainAnim.CrossFade("upgradePos", 0.2f);

		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter("from", "normal")
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Show_upgrade", parameters);
	}

	public void GoMap() {
		ResetOnglets();
		onglets[2].Show();
		mainAnim.CrossFade("mapPos", 0.2f);
	}

	public void GoChallenge() {
		ResetOnglets();
		onglets[3].Show();
		mainAnim.CrossFade("challengePos", 0.2f);
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter("from", "normal")
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Show_challenge", parameters);
	}

	public void GoSettings() {
		ResetOnglets();
		onglets[4].Show();
		mainAnim.CrossFade("settingsPos", 0.2f);
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter("from", "normal")
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Show_settings", parameters);
	}

	/// <summary>
	/// Called first by every tab method so each starts with all tabs reset.
	/// </summary>
	void ResetOnglets() {
		for (int i = 0; i < onglets.Length; i++) {
			onglets[i].Reset();
		}
	}
}
