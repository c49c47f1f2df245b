/*
 * Exercises GooglePlayGamesScript through PlayGamesPlatform's static player fields. SignIn changes
 * the id and name, signs out and reconnects, so scores from several players land on one board. The
 * script records a failed sign-in in CancelGooglePlay and writes board rows as rank, upper-case
 * name and seconds. Leaderboard and achievement calls print to the console.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayGamesTests : Play {

	static GooglePlayGamesScript Games => Find<GooglePlayGamesScript>("GooglePlayGames");

	static void SignIn(string id, string name) {
		PlayGamesPlatform.playerId = id;
		PlayGamesPlatform.playerName = name;
		// Signing out first makes Connect sign in again as the new id and name.
		PlayGamesPlatform.SignOut();
		Games.Connect();
	}

	static Text NewText() => new GameObject("text").AddComponent<Text>();

	[Fact]
	public void PlayGamesRemembersAFailedSignInAndFillsTheBoards() {
		Load("menu");
		PlayGamesPlatform.signInFails = true;
		SignIn("player", "Player");
		PlayGamesPlatform.signInFails = false;
		// A failed sign-in leaves CancelGooglePlay at 1; the next successful one sets it back to
		// 0.
		Assert.Equal(1, PlayerPrefs.GetInt("CancelGooglePlay"));
		SignIn("rival16", "Rival");
		Games.SubmitScore(16, 20f);
		SignIn("player", "Player");
		Assert.Equal(0, PlayerPrefs.GetInt("CancelGooglePlay"));
		Games.SubmitScore(16, 12.3456f);

		LaunchLevelScript launch = Find<LaunchLevelScript>("LaunchLevel");
		Games.PlayerScore(16);
		// 12.3456 s is shown rounded to 12.35s.
		Assert.Equal(("1. PLAYER", "12.35s"), (launch.boardScore_name.text, launch.boardScore_time.text));
		Text names = NewText(), times = NewText(), daily = NewText(), dailyTimes = NewText();
		Games.DefineText(names, times);
		Games.ShowMiniBoard(16);
		Assert.Equal(("1. PLAYER\n2. RIVAL", "12.35s\n20.00s"), (names.text, times.text));
		Games.DefineTextChallenge(daily, dailyTimes);
		Games.DailyRank(16);
		Assert.Equal(("1. PLAYER\n2. RIVAL", "12.35s\n20.00s"), (daily.text, dailyTimes.text));

		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Games.ShowLevelLeaderBoard(16);
		Games.UnlockAchievement(GooglePlayGamesScript.achievements.medal_10);
		Games.UnlockAchievement(GooglePlayGamesScript.achievements.medal_10);
		Console.SetOut(console);
		string output = printed.ToString().Replace("\r", "");
		// Boards hold whole milliseconds, lowest first: 12.3456 s becomes 12345 and 20 s becomes
		// 20000.
		Assert.Contains("[leaderboard] LEADERBOARD_LEVEL_16_ID: 2 scores\n[leaderboard] 1. Player 12345\n[leaderboard] 2. Rival 20000", output);
		// Unlocking the same achievement twice prints one line, and the unlock is saved under
		// ACHIEVEMENT_MEDAL_10_ID.
		Assert.Single(output.Split('\n'), l => l.StartsWith("[achievement]"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_MEDAL_10_ID"));
	}

	[Fact]
	public void BoardNamesAreCutAfterTwelveLettersAndTimesShownInSeconds() {
		Load("menu");
		PlayGamesPlatform.signInFails = false;
		SignIn("long15", "Bartholomew13");
		Games.SubmitScore(15, 61.5f);
		SignIn("twelve15", "Maximilian12");
		Games.SubmitScore(15, 9.871f);
		SignIn("player", "Player");
		Text names = NewText(), times = NewText();
		Games.DefineText(names, times);
		Games.ShowMiniBoard(15);
		// The twelve-character name is kept whole, while the 13-character one is shortened to
		// BARTHOLOM. Times show two decimals: 9.871 becomes 9.87s and 61.5 becomes 61.50s.
		Assert.Equal(("1. MAXIMILIAN12\n2. BARTHOLOM", "9.87s\n61.50s"), (names.text, times.text));
	}
}
