/*
 * Plays level_4 from start to results. The timer leaves out paused seconds, and ButtonStop opens
 * the end panel after a short delay. The run's time, medal, chest, loot, unlocks and freeRez flag
 * are saved, and the score goes to the level's Play Games board as milliseconds under the id
 * connected at sign-in.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class RunTests : Play {

	[Fact]
	public void TimedRunLeavesThePauseOutAndOpensTheResults() {
		PlayGamesPlatform.signInFails = false;
		PlayGamesPlatform.playerId = "runner4";
		Load("level_4");
		Find<GooglePlayGamesScript>("GooglePlayGames").Connect();
		// Connect signed in as runner4; the score below is still found under runner4 after
		// playerId changes.
		PlayGamesPlatform.playerId = "player";
		Settings.MyGold = 100;
		LevelDataScript level = Find<LevelDataScript>("LevelData");
		level.StartTimer();
		Assert.False(Find<Button>("Button_shield").interactable);
		level.lootGold(7, false);
		level.LootEmerald();
		Host.Run(3);
		Host.Press(KeyCode.Escape);
		Host.Run(5);
		Host.Press(KeyCode.Escape);
		Host.Run(7.5f);
		// 3 s + 7.5 s of play with 5 s paused gives 10.5 s, shown as 00:10.
		Assert.Equal("00:10", Find<Text>("timer_minute").text + ":" + Find<Text>("timer_second").text);

		Host.Enter(GameObject.Find("Voulpy"), GameObject.Find("ButtonStop"));
		Host.Run(0.3f);
		PanelEndScript end = level.panelEnd;
		// The end panel is still hidden 0.3 s after the finish and shown by 0.5 s.
		Assert.False(end.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.True(end.gameObject.activeSelf);
		float time = float.Parse(end.timerText.text.TrimEnd('S'));
		// float.Parse reads the "S"-trimmed text with the invariant culture set in Play; the time
		// is about 10.5 s.
		Assert.InRange(time, 10.45f, 10.55f);
		Assert.Equal(end.timerText.text, end.bestText.text);
		Assert.Equal(time, PlayerPrefs.GetFloat("best_record4"), 2);
		// Level 4 medal times: wood 54, iron 36, gold 26.
		Assert.Equal("icon_gold", end.medal.sprite.name);
		// 10.5 s is inside the 26 s gold limit, so the chest is gold with three rewards.
		Assert.Equal("gold_close", end.chestImg.sprite.name);
		Assert.Equal("3", end.nbrRewardsText.text);
		Assert.Equal("+7", end.goldText.text);
		Assert.Equal("+1", end.textEmerald.text);
		// The seven gold looted adds to the 100 set before the run.
		Assert.Equal(107, Settings.MyGold);
		Assert.Equal(1, PlayerPrefs.GetInt("newunlock_level_5"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutoFinish"));
		Assert.Equal(0, PlayerPrefs.GetInt("freeRez", 1));
		long sent = -1;
		PlayGamesPlatform.Instance.LoadScores("LEADERBOARD_LEVEL_4_ID", LeaderboardStart.TopScores, 10, LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime, data => {
				foreach (IScore score in data.Scores)
					if (score.userID == "runner4")
						sent = score.value;
			});
		// The score was sent as whole milliseconds: about 10500 for 10.5 s, within 10 either way.
		Assert.InRange(sent, (long)(time * 1000) - 10, (long)(time * 1000) + 10);
	}
}
