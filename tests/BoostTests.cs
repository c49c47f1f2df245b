/*
 * Presses level 1's boost buttons against stocks set in PlayerPrefs. Each boost works once per
 * attempt, and a press with none left opens the boost shop. The shop trades gems for packs, or
 * opens the gems panel when the gems fall short.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoostTests : Play {

	[Fact]
	public void BoostsWorkOncePerAttemptAndAnEmptyOneOpensTheShop() {
		PlayerPrefs.SetInt("MyShield", 2);
		PlayerPrefs.SetInt("MySleep", 1);
		PlayerPrefs.SetInt("MySpeed", 1);
		Load("level_1");
		GameObject player = GameObject.Find("Voulpy");
		GameObject shop = GameObject.Find("Panel_boost").transform.FindChild("main").gameObject;
		Button shield = Find<Button>("Button_shield");
		// One press spends one of the two shields; the second press, in the same attempt, spends
		// nothing and opens no shop.
		shield.onClick.Invoke();
		Assert.Equal("1", shield.transform.FindChild("value").GetComponent<Text>().text);
		Host.Enter(player, GameObject.Find("Hammer"));
		Assert.False(player.GetComponent<PlayerController>().dead);
		shield.onClick.Invoke();
		Assert.Equal(1, Settings.MyShield);
		Assert.False(shop.activeSelf);

		// The seed fixes the random draws, so the count of sleeping monsters stays the same from
		// run to run.
		Random.InitState(1);
		Find<Button>("Button_sleep").onClick.Invoke();
		int asleep = Find<BoostScript>("Boost").Enemy.Count(crab => crab.GetComponent<CrabeScript>().disabled);
		Assert.Equal(2, asleep);
		Assert.Equal("2 monsters asleep", Find<Text>("MonsterRemovedText").text);

		Button speed = Find<Button>("Button_speed");
		speed.onClick.Invoke();
		Assert.Equal(13f, player.GetComponent<PlayerController>().speed, 3);
		Assert.False(shop.activeSelf);
		// The one speed boost is already spent, so this press finds none left and opens the shop.
		speed.onClick.Invoke();
		Assert.True(shop.activeSelf);
	}

	[Fact]
	public void BoostShopSellsPacksForGemsAndSendsTheShortToTheGemsPanel() {
		Load("level_1");
		Settings.MyDiamond = 20;
		Find<Button>("Button_shield").onClick.Invoke();
		PanelBoostScript shop = Find<PanelBoostScript>("Panel_boost");
		Assert.True(shop.mainGO.activeSelf);
		Assert.Equal(new[] { Color.white, Color.red, Color.red }, shop.priceText.Select(t => t.color));
		Tap(shop.mainGO.transform, "small");
		// The small pack takes 19 of the 20 gems and leaves three shields.
		Assert.Equal(1, Settings.MyDiamond);
		Assert.Equal(3, Settings.MyShield);
		Assert.Equal("3", Find<BoostScript>("Boost").shieldTxt.text);
		Assert.False(shop.mainGO.activeSelf);

		shop.Show(0);
		Tap(shop.mainGO.transform, "medium");
		Assert.True(GameObject.Find("PanelGems").transform.FindChild("main").gameObject.activeSelf);
		Assert.Equal(1, Settings.MyDiamond);
	}
}
