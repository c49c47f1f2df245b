/*
 * Plays deaths in level_1 and checks what follows each one. A kill before the timer costs a life
 * and restarts the player at once. A death in a timed run opens the revive offer, which is free
 * the first time and priced the second. Letting the offer lapse costs a life and restarts the run,
 * and with no lives left it leads to the no-life panel. The second test buys ten lives there and
 * leaves for the menu through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DeathTests : Play {

	/// <summary>
	/// GameObject.Find only finds active objects, so the panel object must stay active while its
	/// "main" child is what shows or hides.
	/// </summary>
	static bool Shown(string panel) => GameObject.Find(panel).transform.FindChild("main").gameObject.activeSelf;

	[Fact]
	public void DeathOffersAReviveThenCountsWhenTheOfferLapses() {
		Load("level_1");
		LevelDataScript level = Find<LevelDataScript>("LevelData");
		GameObject player = GameObject.Find("Voulpy");
		PlayerController controller = player.GetComponent<PlayerController>();
		PanelRezScript rez = Find<PanelRezScript>("Panel_rez");
		Animator offer = rez.mainGO.GetComponent<Animator>();
		GameObject hammer = GameObject.Find("Hammer");
		player.transform.position = new Vector3(20, 0, 0);
		// Falling into GroundKill before the timer starts still costs a life: a new player's ten
		// lives drop to nine, and the player comes back alive at the origin.
		Host.Enter(player, GameObject.Find("GroundKill"));
		Assert.False(controller.dead);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.Equal(9, Settings.MyLife);

		level.StartTimer();
		// After 1.5 s of timed play, the hammer kills the player at x = 70. The offer is still in
		// hidePanel at 0.6 s and pops up by 0.7 s.
		Host.Run(1.5f);
		player.transform.position = new Vector3(70, 0, 0);
		Host.Enter(player, hammer);
		Assert.True(controller.dead);
		Host.Run(0.6f);
		Assert.Equal("hidePanel", offer.state);
		Host.Run(0.1f);
		Assert.Equal("popUpPanelUpgrade", offer.state);
		// The first revive of a run is free: the free button shows and the price does not.
		Assert.True(rez.freeGO.activeSelf);
		Assert.False(rez.priceGO.activeSelf);
		Tap(rez.mainGO.transform, "revive");
		Assert.False(controller.dead);
		// The death was at x = 70 and the revive is at 60; RuleTests shows 55 also goes to 60
		// while 5 goes to the origin.
		Assert.Equal(new Vector3(60, 0, 0), player.transform.position);

		Host.Enter(player, hammer);
		Host.Run(0.7f);
		// A second death in the same run shows the price. This new player's gems do not cover it,
		// so revive opens the gem shop and the player stays dead.
		Assert.True(rez.priceGO.activeSelf);
		Tap(rez.mainGO.transform, "revive");
		Assert.True(Shown("PanelGems"));
		Assert.True(controller.dead);
		Assert.Equal("02", level.scText.text);
		Host.Run(3.1f);
		// Letting the offer lapse for 3.1 s costs a life (nine to eight), resets the seconds to 00
		// and restarts the player alive at the origin.
		Assert.Equal(8, Settings.MyLife);
		Assert.Equal("00", level.scText.text);
		Assert.False(controller.dead);
		Assert.Equal(Vector3.zero, player.transform.position);

		// With one life left, a lapsed death 3.8 s later opens the no-life panel instead of a
		// restart.
		Settings.MyLife = 1;
		level.StartTimer();
		Host.Run(0.1f);
		Host.Enter(player, hammer);
		Host.Run(3.8f);
		Assert.True(Shown("Panel_life"));
	}

	[Fact]
	public void NoLifePanelSellsTenLivesOrLeavesForTheMenu() {
		Load("level_1");
		PanelNoLifeScript panel = Find<PanelNoLifeScript>("Panel_life");
		Settings.MyLife = 0;
		Settings.MyDiamond = 12;
		panel.Open();
		Assert.True(panel.mainGO.activeSelf);
		// With twelve gems and no lives, buy spends all twelve, sets ten lives and closes the
		// panel.
		Tap(panel.mainGO.transform, "buy");
		Assert.Equal(10, Settings.MyLife);
		Assert.Equal(0, Settings.MyDiamond);
		Assert.False(panel.mainGO.activeSelf);

		panel.Open();
		// Now with no gems, buy opens the gem shop and leaves the ten lives as they are.
		Tap(panel.mainGO.transform, "buy");
		Assert.True(Shown("PanelGems"));
		Assert.Equal(10, Settings.MyLife);
		Tap(panel.mainGO.transform, "menu");
		// 0.08 s after the menu button, level_1 is still the active scene.
		Host.Run(0.08f);
		Assert.Equal("level_1", SceneManager.GetActiveScene().name);
		// No frame past the load: the loading screen would start loading the next scene.
		for (int i = 0; i < 3 && SceneManager.GetActiveScene().name == "level_1"; i++)
			Host.Frame();
		Assert.Equal("loading", SceneManager.GetActiveScene().name);
	}
}
