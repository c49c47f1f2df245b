/*
 * Checks the Escape pause in timed runs: time stops and the panel shows the level's gold time.
 * Leaving for the menu while dead costs a life and goes through the loading scene, and the pause
 * also works in level_2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTests : Play {

	[Fact]
	public void EscapePausesWithTheGoldTimeAndTheMenuCostsALifeWhileDead() {
		Load("level_1");
		LevelDataScript level = Find<LevelDataScript>("LevelData");
		PanelPauseScript pause = Find<PanelPauseScript>("PanelPause");
		level.StartTimer();
		Host.Run(1.5f);
		Host.Press(KeyCode.Escape);
		Host.Run(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.mainGO.activeSelf);
		// 17s is level 1's gold time, and the clock still reads 01 after 2 s paused, since
		// timeScale is 0.
		Assert.Equal("17s", pause.timeSec.text);
		Assert.Equal("01", level.scText.text);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.mainGO.activeSelf);

		Host.Enter(GameObject.Find("Voulpy"), GameObject.Find("Hammer"));
		Host.Press(KeyCode.Escape);
		Host.Frame();
		// The hammer death opens pause, and its menu button spends a life, ten to nine.
		Tap(pause.mainGO.transform, "menu");
		Assert.Equal(9, Settings.MyLife);
		Assert.Equal("loading", SceneManager.GetActiveScene().name);

		Load("level_2");
		level = Find<LevelDataScript>("LevelData");
		level.StartTimer();
		Host.Run(1.5f);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Assert.True(Find<PanelPauseScript>("PanelPause").mainGO.activeSelf);
		// In level_2, 1.5 s of play also shows 01.
		Assert.Equal("01", level.scText.text);
	}
}
