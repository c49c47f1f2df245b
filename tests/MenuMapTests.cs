/*
 * Checks the menu's level map through LevelUnlockManagerScript, whose buttonLevel list is
 * zero-based (index 3 is level 4). Unlock flags enable buttons, and a newunlock flag animates its
 * level after a delay and is saved as a lasting unlock. Boss levels also need enough gold medals
 * and stars. Best times pick each button's medal, and reaching a new world gives an achievement
 * and may ask for a rating.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuMapTests : Play {

	/// <summary>
	/// Looked up on each use, so after a new Load it reads the new scene's manager.
	/// </summary>
	static LevelUnlockManagerScript Map => Find<LevelUnlockManagerScript>("LevelUnlockManager");

	[Fact]
	public void MapShowsUnlockedLevelsAnimatesANewBossLevelAndAsksForARating() {
		PlayerPrefs.SetInt("unlock_level_2", 1);
		PlayerPrefs.SetInt("newunlock_level_4", 1);
		PlayerPrefs.SetInt("MyMedalGold", 2);
		PlayerPrefs.SetInt("MyStars", 6);
		Load("menu");
		LevelUnlockManagerScript map = Map;
		Assert.True(map.buttonLevel[1].enabled && map.infoLevel[1].activeSelf);
		Assert.False(map.buttonLevel[2].enabled || map.buttonLevel[3].enabled);
		// After 0.6 s, level 4's new unlock plays its spawn and unlock animations and is saved as
		// unlock_level_4. Two gold medals and six stars are enough for this boss level.
		Host.Run(0.6f);
		Assert.True(map.buttonLevel[3].enabled && map.infoLevel[3].activeSelf);
		Assert.Equal("infoLevelSpawn", map.infoAnim[3].state);
		Assert.True(map.buttonLevel[3].transform.FindChild("unlock").GetComponent<Animator>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_level_4"));

		PlayGamesPlatform.signInFails = false;
		// With sign-in succeeding, newunlock_level_5 opens the rating panel and records
		// ACHIEVEMENT_FIRST_WORLD_ID.
		Find<GooglePlayGamesScript>("GooglePlayGames").Connect();
		PlayerPrefs.SetInt("newunlock_level_5", 1);
		Load("menu");
		PanelRateScript rate = Find<PanelRateScript>("PanelRate");
		Assert.True(rate.mainGO.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_FIRST_WORLD_ID"));
		Tap(rate.mainGO.transform, "later");

		// Showing at 9 clears "later", so 13 in the same pass asks no rating but still gives its achievement.
		PlayerPrefs.SetInt("newunlock_level_9", 1);
		PlayerPrefs.SetInt("newunlock_level_13", 1);
		Load("menu");
		Assert.True(Find<PanelRateScript>("PanelRate").mainGO.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_SECOND_WORLD_ID"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_THIRD_WORLD_ID"));
	}

	[Fact]
	public void MapMedalsFollowTheBestTimes() {
		PlayerPrefs.SetFloat("best_record1", 17);
		PlayerPrefs.SetFloat("best_record2", 28);
		PlayerPrefs.SetFloat("best_record3", 32.5f);
		Load("menu");
		// Level 4 has no best time and so no medal sprite. Level 1's 17 s meets its gold limit,
		// while levels 2 and 3 fall into iron and wood under their own limits.
		string[] medals = Map.buttonLevel.Take(4).Select(b => b.transform.FindChild("medal").GetComponent<Image>().sprite?.name).ToArray();
		Assert.Equal(new[] { "icon_gold", "medaille fer", "medaille bois", null }, medals);
	}

	[Fact]
	public void EachBossLevelNeedsItsOwnGoldMedalsAndStars() {
		foreach (int n in new[] { 4, 8, 12, 16 })
			PlayerPrefs.SetInt("unlock_level_" + n, 1);
		PlayerPrefs.SetInt("MyMedalGold", 7);
		PlayerPrefs.SetInt("MyStars", 30);
		Load("menu");
		// Boss levels 4, 8, 12 and 16 sit at indices 3, 7, 11 and 15. Seven gold and 30 stars open
		// only levels 4 and 8. Eleven gold with 29 stars also open level 12, so level 12 is held
		// back by gold, not stars.
		Assert.Equal(new[] { true, true, false, false }, new[] { 3, 7, 11, 15 }.Select(i => Map.buttonLevel[i].enabled));
		PlayerPrefs.SetInt("MyMedalGold", 11);
		PlayerPrefs.SetInt("MyStars", 29);
		Load("menu");
		Assert.Equal(new[] { true, true, true, false }, new[] { 3, 7, 11, 15 }.Select(i => Map.buttonLevel[i].enabled));
	}
}
