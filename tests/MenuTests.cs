/*
 * Walks the menu's tabs after returning from level_3. The map shows scrolled to x = −1156, and a
 * horizontal scroll moves its background. The shop tab reads store prices once, and its gold and
 * gems buttons scroll the list. The settings tab highlights only its own tab, and a pending
 * challenge opens the challenge tab with that challenge's medal.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void MenuTabsHighlightOneFetchPricesOnceAndPlaceTheMap() {
		Load("level_3");
		Load("menu");
		MenuManagerScript menu = Find<MenuManagerScript>("MenuManager");
		Assert.Equal("mapPos", menu.mainAnim.state);
		Assert.Equal(-1156, menu.contentScroll.localPosition.x);
		menu.ScrollChange(new Vector2(1, 0));
		// A horizontal scroll value of 1 moves the map background to x = −300.
		Assert.Equal(-300, menu.backgroundMap.transform.localPosition.x);

		UnityPurchasing.prices["gems_tier_1"] = "0,99 €";
		Tap(menu, "tab_0");
		Assert.Equal("shopPos", menu.mainAnim.state);
		Assert.False(menu.shopCardsScript.notif.activeSelf);
		Text price = menu.localizePrice[0].GetComponent<Text>();
		Assert.Equal("0,99 €", price.text);
		// The price changes after the shop opened, but the shown text stays 0,99 €, so prices are
		// read only once.
		UnityPurchasing.prices["gems_tier_1"] = "1,09 €";
		Tap(menu, "gold");
		Assert.Equal("0,99 €", price.text);
		Assert.Equal(1152.41f, menu.contentShop.localPosition.y);
		Tap(menu, "gems");
		Assert.Equal(577, menu.contentShop.localPosition.y);

		Tap(menu, "tab_4");
		Assert.Equal("settingsPos", menu.mainAnim.state);
		Color on = menu.onglets[4].color[1];
		// Only the selected tab takes its highlight colour; every other tab background stays
		// white.
		Assert.Equal(new[] { Color.white, Color.white, Color.white, Color.white, on }, menu.onglets.Select(o => o.background.color));

		PlayerPrefs.SetInt("lastChallenge", 2);
		Settings.challenge = true;
		Load("menu");
		menu = Find<MenuManagerScript>("MenuManager");
		Assert.Equal("challengePos", menu.mainAnim.state);
		Assert.Equal("icon_gold", menu.panelChallenge.medal.sprite.name);
	}
}
