/*
 * Runs level 1 in challenge mode. The pause panel shows the challenge's time and hides the
 * missions, and touching the hammer leaves the player alive with ten lives. A 15 s finish earns
 * iron and records the challenge, but no best record.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : Play {

	[Fact]
	public void ChallengeShowsItsTimeKeepsTheResultAndCostsNoLife() {
		Load("level_1");
		Settings.challenge = true;
		Load("level_1");
		LevelDataScript level = Find<LevelDataScript>("LevelData");
		PanelPauseScript pause = Find<PanelPauseScript>("PanelPause");
		GameObject player = GameObject.Find("Voulpy");
		// Escape toggles the pause panel, and a frame is run after each press so that it takes
		// effect.
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("13s", pause.timeSec.text);
		Assert.False(pause.missionsGO.activeSelf);
		Host.Press(KeyCode.Escape);
		Host.Frame();

		level.StartTimer();
		Host.Run(0.5f);
		Host.Enter(player, GameObject.Find("Hammer"));
		Host.Run(3.8f);
		Assert.False(player.GetComponent<PlayerController>().dead);
		Assert.Equal("00", level.scText.text);
		Assert.Equal(10, Settings.MyLife);

		// 15 s: a gold medal in a normal run of level 1, iron against the challenge's 19 and 13.
		level.StartTimer();
		Host.Run(15);
		Host.Enter(player, GameObject.Find("ButtonStop"));
		Host.Run(0.5f);
		Assert.Equal("medaille fer", level.panelEnd.medal.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("lastChallenge", -1));
		Assert.False(PlayerPrefs.HasKey("best_record1"));
	}
}
