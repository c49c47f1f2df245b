/*
 * Steps the loading scene frame by frame. It shows 25% after its first update and sends a new
 * player to level_1. Once tutoFinish is set, it reaches the menu within five frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : Play {

	[Fact]
	public void LoadingScreenSendsANewPlayerToTheFirstLevelThenTheMenu() {
		Load("loading");
		Host.Frame();
		Assert.Equal("25%", Find<LoadingScreenScript>("LoadingScreen").valuePercent.text);
		while (SceneManager.GetActiveScene().name == "loading")
			Host.Frame();
		Assert.Equal("level_1", SceneManager.GetActiveScene().name);

		PlayerPrefs.SetInt("tutoFinish", 1);
		Load("loading");
		for (int i = 0; i < 5; i++)
			Host.Frame();
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
	}
}
