/*
 * Exercises the menu's gem spending. Gold packs cost 10, 80 and 700 gems, and ten lives cost 12.
 * The need-emerald pop-up turns a gold shortfall into a gem price and messages the object it was
 * given. Escape closes the open panels and brings up quit, store prices fill the shop, and
 * purchases short of gems take nothing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play {

	/// <summary>
	/// Receives PanelNeedEmeraldScript's messages: GetBackInfo after a paid use, ClosePanel when
	/// the gems fall short.
	/// </summary>
	class Sender : MonoBehaviour {
		public string told;
		void GetBackInfo() { told = "paid"; }
		void ClosePanel() { told = "closed"; }
	}

	[Fact]
	public void MenuShopsTradeGemsAndEscapeClosesThePanels() {
		Load("menu");
		MenuManagerScript menu = Find<MenuManagerScript>("MenuManager");
		PanelShopScript shop = Find<PanelShopScript>("PanelShop");
		PanelLifeMenuScript lives = Find<PanelLifeMenuScript>("PanelLifeMenu");
		Settings.MyDiamond = 22;
		Settings.MyLife = 0;
		Tap(shop, "gold_500");
		Tap(lives, "open");
		Tap(lives.mainGO.transform, "buy");
		// From 22 gems, the 500 gold pack takes 10 and ten lives take 12, leaving 0.
		Assert.Equal((500, 10, 0), (Settings.MyGold, Settings.MyLife, Settings.MyDiamond));
		Assert.False(lives.mainGO.activeSelf);
		Tap(shop, "gold_5000");
		// With no gems, the 5000 pack scrolls the menu to the shop's gems part at y = 577 instead.
		Assert.Equal(("shopPos", 577f), (menu.mainAnim.state, menu.contentShop.localPosition.y));

		PanelNeedEmeraldScript need = Find<PanelNeedEmeraldScript>("PanelNeedEmerald");
		Sender sender = new GameObject("sender").AddComponent<Sender>();
		Settings.MyDiamond = 10;
		need.ActivatePopEmerald(500, sender.gameObject);
		Tap(need.popUp.transform, "use");
		// 500 gold short costs 10 gems at two per hundred. Ten gems pay it, gold goes from 500 to
		// 1000, and the sender hears GetBackInfo.
		Assert.Equal(("paid", 1000, 0), (sender.told, Settings.MyGold, Settings.MyDiamond));
		need.ActivatePopEmerald(500, sender.gameObject);
		Tap(need.popUp.transform, "use");
		// With 0 gems the same request buys nothing, sends ClosePanel and hides the pop-up.
		Assert.Equal(("closed", 1000), (sender.told, Settings.MyGold));
		Assert.False(need.popUp.activeSelf);

		PanelGemsScript gems = Find<PanelGemsScript>("PanelGems");
		PanelRateScript rate = Find<PanelRateScript>("PanelRate");
		PanelQuitScript quit = Find<PanelQuitScript>("PanelQuit");
		gems.Show();
		rate.Show();
		Tap(lives, "open");
		Host.Press(KeyCode.Escape);
		Host.Frame();
		// One Escape closes the gem, rate and life panels together, saves rateLater as 1 and opens
		// the quit panel.
		Assert.False(gems.mainGO.activeSelf || rate.mainGO.activeSelf || lives.mainGO.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("rateLater"));
		Assert.True(quit.mainGO.activeSelf);

		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Settings.MyDiamond = 700;
		// 700 gems buy the 50000 pack, which logs an analytics event; rate opens the store page
		// and yes quits, each printed to the console.
		Tap(shop, "gold_50000");
		Tap(rate.mainGO.transform, "rate");
		Tap(quit.mainGO.transform, "yes");
		Console.SetOut(console);
		Assert.Contains("[app] open market://details?id=com.zenvatragames.lilkraken", printed.ToString());
		Assert.Contains("[app] quit", printed.ToString());
		Assert.Contains("[analytics] emerald_gold_high from=gold", printed.ToString());
	}

	[Fact]
	public void ShopPricesComeFromTheStoreAndAnEmptyOneKeepsThePlaceholder() {
		string[] shown = { "0,99 €", "4,99 €", "9,99 €", "19,99 €", "49,99 €", "...", "2,49 €" };
		string[] ids = { "gems_tier_1", "gems_tier_2", "gems_tier_3", "gems_tier_4", "gems_tier_5", "gems_tier_6", "no_ads" };
		for (int i = 0; i < ids.Length; i++)
			UnityPurchasing.prices[ids[i]] = shown[i] == "..." ? "" : shown[i];
		Load("menu");
		MenuManagerScript menu = Find<MenuManagerScript>("MenuManager");
		Tap(menu, "tab_0");
		Assert.Equal(shown, menu.localizePrice.Select(p => p.GetComponent<Text>().text));
	}

	[Fact]
	public void GemsForAGoldShortfallCostTwoPerHundredAtLeastTwo() {
		Load("menu");
		PanelNeedEmeraldScript need = Find<PanelNeedEmeraldScript>("PanelNeedEmerald");
		Settings.MyDiamond = 23;
		need.ActivatePopEmerald(1200, need.gameObject);
		// 1200 gold is twelve hundreds at two gems each, so the price is 24, red at 23 gems. For
		// 30 gold the price is the minimum of two, white at 23 gems.
		Assert.Equal(("24", Color.red), (need.valueEmerald.text, need.valueEmerald.color));
		need.ActivatePopEmerald(30, need.gameObject);
		Assert.Equal(("2", Color.white), (need.valueEmerald.text, need.valueEmerald.color));
		Settings.MyDiamond = 24;
		need.ActivatePopEmerald(1200, need.gameObject);
		// At 24 gems the 1200 gold price turns white.
		Assert.Equal(Color.white, need.valueEmerald.color);
	}

	[Fact]
	public void LifePriceTurnsWhiteAgainOnceThePlayerCanPay() {
		Load("menu");
		PanelLifeMenuScript lives = Find<PanelLifeMenuScript>("PanelLifeMenu");
		Settings.MyDiamond = 11;
		Tap(lives, "open");
		Assert.Equal(Color.red, lives.textPrice.color);
		Settings.MyDiamond = 12;
		Tap(lives, "open");
		// Reopening the panel updates the colour: red at eleven gems, white at twelve.
		Assert.Equal(Color.white, lives.textPrice.color);
	}

	[Fact]
	public void BuyingWithTooFewGemsTakesNothing() {
		Load("menu");
		PanelShopScript shop = Find<PanelShopScript>("PanelShop");
		foreach ((string pack, int gems) in new[] { ("gold_500", 9), ("gold_5000", 79), ("gold_50000", 699) }) {
			Settings.MyDiamond = gems;
			Tap(shop, pack);
			// Each gold pack is tried with one gem below its price, and neither gems nor gold
			// change.
			Assert.Equal((gems, 0), (Settings.MyDiamond, Settings.MyGold));
		}
		Settings.MyDiamond = 11;
		Settings.MyLife = 2;
		Tap(Find<PanelLifeMenuScript>("PanelLifeMenu").mainGO.transform, "buy");
		// Eleven gems are one short of the twelve that ten lives cost, so lives stay at two.
		Assert.Equal((11, 2), (Settings.MyDiamond, Settings.MyLife));
	}
}
