/*
 * Checks level_1's rules. The timer counts only unpaused play, and medal and chest follow fixed
 * time limits, with a tie not counting as a new record. The no-life price turns red below twelve
 * gems, and revives go to the nearest point and are free only once per run. A new attempt clears
 * every boost effect, and boost packs take nothing when gems fall short.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Play {

	static readonly string[] boosts = { "Button_shield", "Button_sleep", "Button_speed" };

	[Fact]
	public void TimerShowsMinutesAndLeavesEveryPauseOut() {
		Load("level_1");
		LevelDataScript level = Find<LevelDataScript>("LevelData");
		level.StartTimer();
		// 30 s of play, 10 s in Pause(true), 30 s of play, 20 s under Escape, then 15.5 s of play:
		// 75.5 s counted, shown as 01:15.
		Host.Run(30);
		level.Pause(true);
		Host.Run(10);
		level.Pause(false);
		Host.Run(30);
		Host.Press(KeyCode.Escape);
		Host.Run(20);
		Host.Press(KeyCode.Escape);
		Host.Run(15.5f);
		Assert.Equal("01:15", level.mnText.text + ":" + level.scText.text);
	}

	[Fact]
	public void MedalsFollowTheLimitsAndATieKeepsTheRecord() {
		PlayerPrefs.SetFloat("best_record1", 17f);
		Load("level_1");
		PanelEndScript end = Find<LevelDataScript>("LevelData").panelEnd;
		end.gameObject.SetActive(true);
		// Calls TimeGame for one time and returns the medal, chest and reward count it shows.
		string Medal(float time) {
			end.TimeGame(time, 0, 0);
			return end.medal.sprite.name + " " + end.chestImg.sprite.name + " " + end.nbrRewardsText.text;
		}
		// Level 1: gold up to 17 s, iron up to 24.
		Assert.Equal("icon_gold gold_close 3", Medal(17f));
		Assert.False(end.newRecordText.activeSelf);
		// A time equal to the saved 17 s best is not a new record, and the best stays 17.00S.
		Assert.Equal("17.00S", end.bestText.text);
		Assert.Equal("medaille fer iron_close 2", Medal(17.01f));
		Assert.Equal("medaille fer iron_close 2", Medal(24f));
		Assert.Equal("medaille bois wood_close 1", Medal(24.01f));
		Assert.False(end.newRecordText.activeSelf);
		// Slower times leave the saved best at 17.
		Assert.Equal(17f, PlayerPrefs.GetFloat("best_record1"));
	}

	[Fact]
	public void NoLifePriceTintAndReviveAtTheNearestPointFreeOnce() {
		Load("level_1");
		PanelNoLifeScript noLife = Find<PanelNoLifeScript>("Panel_life");
		Settings.MyDiamond = 12;
		noLife.Open();
		Assert.Equal(Color.white, noLife.priceButton.color);
		Settings.MyDiamond = 11;
		noLife.Open();
		// The price is white at twelve gems and red at eleven.
		Assert.Equal(Color.red, noLife.priceButton.color);

		Settings.MyDiamond = 7;
		GameObject player = GameObject.Find("Voulpy");
		PanelRezScript rez = Find<PanelRezScript>("Panel_rez");
		Find<LevelDataScript>("LevelData").StartTimer();
		Host.Run(0.1f);
		player.transform.position = new Vector3(55, 0, 0);
		Host.Enter(player, GameObject.Find("Hammer"));
		Host.Run(0.7f);
		Tap(rez.mainGO.transform, "revive");
		// The first death, at x = 55, gets a free revive to 60 and keeps all seven gems.
		Assert.Equal(new Vector3(60, 0, 0), player.transform.position);
		Assert.Equal(7, Settings.MyDiamond);
		player.transform.position = new Vector3(5, 0, 0);
		Host.Enter(player, GameObject.Find("Hammer"));
		Host.Run(0.7f);
		Tap(rez.mainGO.transform, "revive");
		// The second death, at x = 5, is paid with all seven gems and revives at the origin, the
		// nearer point.
		Assert.Equal(0, Settings.MyDiamond);
		Assert.Equal(Vector3.zero, player.transform.position);
	}

	[Fact]
	public void NewAttemptResetsTheBoosts() {
		foreach (string key in new[] { "MyShield", "MySleep", "MySpeed" })
			PlayerPrefs.SetInt(key, 2);
		Load("level_1");
		BoostScript boost = Find<BoostScript>("Boost");
		PlayerController player = Find<PlayerController>("Voulpy");
		// Seeds UnityEngine.Random so any random choice the boosts make is the same on every run.
		Random.InitState(1);
		foreach (string button in boosts)
			Find<Button>(button).onClick.Invoke();
		// With two of each boost saved, pressing all three disables at least one crab and sets the
		// speed icon's material.
		Assert.Contains(boost.Enemy, crab => crab.GetComponent<CrabeScript>().disabled);
		Assert.NotNull(boost.iconSpeed.material);
		Find<LevelDataScript>("LevelData").StartTimer();
		Host.Run(0.5f);
		Host.Enter(player.gameObject, GameObject.Find("GroundKill"));
		Host.Run(3.8f);
		// A death after the timer, then 3.8 s for the restart: a life is spent, and the new
		// attempt undoes each boost. Crabs wake, icons clear, speed returns to 10 and the shield
		// is off.
		Assert.Equal(9, Settings.MyLife);
		Assert.DoesNotContain(boost.Enemy, crab => crab.GetComponent<CrabeScript>().disabled);
		Assert.True(boost.iconShield.material == null && boost.iconSleep.material == null && boost.iconSpeed.material == null);
		Assert.Equal(10f, player.speed);
		Assert.False(boost.shieldScript.shieldGO.activeSelf);
		Host.Run(1.5f);
		Assert.True(boosts.All(button => Find<Button>(button).interactable));
		foreach (string button in boosts)
			Find<Button>(button).onClick.Invoke();
		// 1.5 s later the buttons are usable again, and a second press of each spends the
		// remaining one: 1 + 1 + 1 becomes 0.
		Assert.Equal(0, Settings.MyShield + Settings.MySleep + Settings.MySpeed);
	}

	[Fact]
	public void BoostPackShortOfGemsTakesNothing() {
		Load("level_1");
		PanelBoostScript shop = Find<PanelBoostScript>("Panel_boost");
		// Each pack is tried with a gem count the test expects to be short. After the sleep button
		// is pressed with no sleep boosts, neither gems nor sleep boosts change.
		foreach ((int gems, string pack) in new[] { (18, "small"), (48, "medium"), (87, "big") }) {
			Settings.MyDiamond = gems;
			Find<Button>("Button_sleep").onClick.Invoke();
			Tap(shop.mainGO.transform, pack);
			Assert.Equal(gems, Settings.MyDiamond);
			Assert.Equal(0, Settings.MySleep);
		}
	}
}
