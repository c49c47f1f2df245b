/*
 * Checks level_1's gold, circle and box missions. Counts made through LevelDataScript show in the
 * pause panel and again in the end panel once the player reaches ButtonStop. Each completed
 * mission adds a star to GameSettingsScript at once, while the star icons appear later.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MissionTests : Play {

	[Fact]
	public void LootCountsTowardTheMissionsAndDoneOnesGiveStars() {
		Load("level_1");
		LevelDataScript level = Find<LevelDataScript>("LevelData");
		level.StartTimer();
		// Four loots of 5 meet the 20 gold target and three circles meet theirs, while one box of
		// two leaves that mission open.
		for (int i = 0; i < 4; i++)
			level.lootGold(5, true);
		for (int i = 0; i < 3; i++)
			level.LootCircle();
		level.BoxExplode();
		Host.Press(KeyCode.Escape);
		Host.Frame();
		string[] progress = { "GOLD  20/20", "CIRCLES  3/3", "BOXES BROKEN  1/2" };
		Assert.Equal(progress, Find<PanelPauseScript>("PanelPause").missionsStr.Select(t => t.text));
		Host.Press(KeyCode.Escape);
		Host.Frame();

		Host.Enter(GameObject.Find("Voulpy"), GameObject.Find("ButtonStop"));
		Host.Run(0.5f);
		PanelEndScript end = level.panelEnd;
		Assert.Equal(progress, end.missionsStr.Select(t => t.text));
		// Two missions done give two stars right away, but no icon is filled until 1.3 s later.
		Assert.Equal(2, Settings.MyStars);
		Assert.Null(end.starsSprite[0].sprite);
		Host.Run(1.3f);
		Assert.Equal(new[] { "stars", "stars", null }, end.starsSprite.Select(s => s.sprite?.name));
	}

	[Fact]
	public void TheThreeStarAchievementNeedsAllThreeMissions() {
		Load("level_1");
		PlayGamesPlatform.signInFails = false;
		Find<GooglePlayGamesScript>("GooglePlayGames").Connect();
		LevelDataScript level = Find<LevelDataScript>("LevelData");
		level.StartTimer();
		level.BoxExplode();
		level.BoxExplode();
		Host.Enter(GameObject.Find("Voulpy"), GameObject.Find("ButtonStop"));
		Host.Run(2.5f);
		// Star slots follow the missions: with only the boxes done, just the third slot shows, and
		// the three-star achievement stays unset.
		Assert.Equal(new[] { null, null, "stars" }, level.panelEnd.starsSprite.Select(s => s.sprite?.name));
		Assert.Equal(0, PlayerPrefs.GetInt("ACHIEVEMENT_STARS_3_ID"));
	}
}
