using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It starts at scene 0 as the app does and plays one short
/// session as a new player would, printing after each step what the screens show; every figure
/// comes from the game's scripts.
/// </summary>
public static class Program {

	static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	static void Show(string screen, params string[] lines) {
		Console.WriteLine("== " + screen);
		foreach (string line in lines)
			Console.WriteLine("   " + line);
	}

	/// <summary>Frames until the scene that is asked for is on screen.</summary>
	static void PlayUntil(string scene) {
		while (SceneManager.GetActiveScene().name != scene) {
			Host.Frame();
			if (GameObject.Find("LoadingScreen"))
				Show("loading", Find<LoadingScreenScript>("LoadingScreen").valuePercent.text);
		}
		Host.Frame();
	}

	public static void Main() {
		Scenes.Add();
		SceneManager.LoadScene(0);
		PlayUntil("level_1");

		LevelDataScript level = Find<LevelDataScript>("LevelData");
		BoostScript boost = Find<BoostScript>("Boost");
		GameSettingsScript settings = Find<GameSettingsScript>("GameSettings");
		GameObject player = GameObject.Find("Voulpy");
		Show("level_1", "timer " + level.mnText.text + ":" + level.scText.text,
			"boosts shield " + boost.shieldTxt.text + ", sleep " + boost.monsterTxt.text + ", speed " + boost.speedTxt.text,
			"Bernard: " + GameObject.Find("Bernard").GetComponent<BernardScript>().valueText.text);

		// The controller's first touch starts the run.
		level.StartTimer();
		Host.Run(2f);
		for (int i = 0; i < 4; i++)
			level.lootGold(5, true);
		level.LootEmerald();
		level.LootCircle();
		Host.Press(KeyCode.Escape);
		Host.Frame();
		PanelPauseScript pause = Find<PanelPauseScript>("PanelPause");
		Show("pause", new[] { "gold time " + pause.timeSec.text, "gold " + level.goldText.text }.Concat(pause.missionsStr.Select(t => t.text)).ToArray());
		Host.Press(KeyCode.Escape);
		Host.Frame();

		Host.Enter(player, GameObject.Find("BonusGrounder").transform.FindChild("pick_up").gameObject);
		GrounderScript tnt = player.GetComponent<GrounderScript>();
		// The controller's smash: the blast, then one use of three.
		tnt.DamageAround();
		tnt.UseGrounder();
		Host.Frame();
		Show("TNT", "crab_0 " + (GameObject.Find("crab_0") ? "alive" : "blown up"), "box_0 " + (GameObject.Find("box_0") ? "whole" : "broken"),
			"uses left " + tnt.grounderSlider.value);

		Host.Run(8f);
		Show("running", "timer " + level.mnText.text + ":" + level.scText.text);
		Host.Enter(player, GameObject.Find("ButtonStop"));
		Host.Run(2f);
		PanelEndScript end = level.panelEnd;
		Show("results", new[] { "time " + end.timerText.text, "best " + end.bestText.text, "medal " + end.medal.sprite.name,
			"rewards " + end.nbrRewardsText.text, "gold " + end.goldText.text + ", emeralds " + end.textEmerald.text,
			"stars " + string.Join(" ", end.starsSprite.Select(s => s.sprite ? s.sprite.name : "-")) }
			.Concat(end.missionsStr.Select(t => t.text)).ToArray());
		GameObject.Find("PanelEnd").transform.FindChild("share").GetComponent<Button>().onClick.Invoke();

		// Back to the menu through the loading screen, as the app does.
		SceneManager.LoadScene(0);
		PlayUntil("menu");
		Host.Run(1f);
		LevelUnlockManagerScript map = Find<LevelUnlockManagerScript>("LevelUnlockManager");
		Show("menu", "level 1 medal " + map.buttonLevel[0].transform.FindChild("medal").GetComponent<Image>().sprite.name,
			"level 2 " + (map.buttonLevel[1].enabled ? "unlocked" : "locked") + ", " + map.infoAnim[1].state,
			"level 3 " + (map.buttonLevel[2].enabled ? "unlocked" : "locked"),
			"lives " + settings.MyLife + ", gold " + settings.MyGold + ", gems " + settings.MyDiamond + ", stars " + settings.MyStars);
	}
}
