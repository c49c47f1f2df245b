/*
 * Wraps Google Play Games sign-in, leaderboards and achievements in one object that survives scene
 * loads. Awake keeps the first instance and destroys later copies. Start signs in unless a stored
 * preference records a failed attempt, and each load of the menu scene rebinds the leaderboard
 * Text fields from LaunchLevelScript. Score queries map a level number to a leaderboard ID and
 * load scores asynchronously; LoadUsersAndShow then resolves player names and writes ranked name
 * and time columns into either the menu texts or the challenge texts. Scores travel as
 * thousandths: multiplied by 1000 on submit and divided by 1000 for display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GooglePlayGamesScript : MonoBehaviour {

	public LaunchLevelScript launchLevel;
	/// <summary>
	/// Static flag shared by all instances. The first instance to wake sets it and nothing here
	/// clears it, so every later copy destroys itself.
	/// </summary>
	static bool exist = false; 
	public enum achievements { first_medal,medal_10,medal_100,stars_3,stars_50,stars_100,first_world,second_world,third_world,gold_coin_retained}
	private Text text_name;
	private Text text_time;
	private Text challenge_name;
	private Text challenge_time;
	/// <summary>
	/// Rank labels "1." to "10." used as row prefixes; the ten entries cover the ten rows the
	/// top-score queries request.
	/// </summary>
	private string[] posString;

	string space = " ";
	string jumpLine = "\n";

	void Awake () {
		if (!exist) {
			exist = true;
			DontDestroyOnLoad (this.gameObject);
		} else {
			// The return skips the rest of Awake, so the destroyed copy does not subscribe to
			// OnValueChange.
			DestroyImmediate (this.gameObject);
			return;
		}

		posString = new string [10];
		posString [0] = "1.";
		posString [1] = "2.";
		posString [2] = "3.";
		posString [3] = "4.";
		posString [4] = "5.";
		posString [5] = "6.";
		posString [6] = "7.";
		posString [7] = "8.";
		posString [8] = "9.";
		posString [9] = "10.";

		// Adds an empty handler so the static event has a subscriber once an instance has woken.
		OnValueChange += NoNull;
	}

	void OnEnable () {
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable () {
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	/// <summary>
	/// Menu scene objects are new after each load, so the LaunchLevelScript reference and its score
	/// texts are fetched again whenever a scene named "menu" finishes loading.
	/// </summary>
	void OnLevelFinishedLoading (Scene scene, LoadSceneMode mode) {
		if (scene.name == "menu") {
			if (GameObject.Find ("LaunchLevel")) {
				launchLevel = GameObject.Find ("LaunchLevel").GetComponent<LaunchLevelScript> ();
			}
				text_name = launchLevel.boardScore_name;
				text_time = launchLevel.boardScore_time;
		}
	}

	public delegate  void RefreshValue();
	/// <summary>
	/// Static event raised after a successful sign-in, letting other code refresh what it shows.
	/// </summary>
	public static event RefreshValue OnValueChange;

	void NoNull() {

	}

	/// <summary>
	/// Only DailyRank fills the challenge texts, so this must be called before DailyRank.
	/// </summary>
	public void DefineTextChallenge (Text names , Text times) {
		challenge_name = names;
		challenge_time = times;
	}

	public void DefineText (Text names, Text times) {
		text_name = names;
		text_time = times;
	}

	void Start () {
		// GetInt returns 0 when the key is absent, so a first launch always tries to sign in. Once
		// Connect has stored 1 after a failed sign-in, later launches skip the automatic attempt
		// until a direct Connect call succeeds.
		if (PlayerPrefs.GetInt ("CancelGooglePlay", 0) == 0) {
			Connect ();
		}
	}

	//AUTENTIFICATION 

	public void Connect(){
		PlayGamesPlatform.Activate ();
		// Authentication finishes in a callback, so the preference is written there, not when
		// Connect returns.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				if (OnValueChange != null) {
					OnValueChange ();
				}	
				PlayerPrefs.SetInt ("CancelGooglePlay", 0);
			} else {
				// Disconnected
				PlayerPrefs.SetInt ("CancelGooglePlay", 1);
			}
		});
	}

	/// <summary>
	/// Loads the single all-time entry centred on the signed-in player. Levels without a
	/// leaderboard give an empty ID and return early.
	/// </summary>
	public void PlayerScore (int level){
		if (GetBackLevelID(level)==string.Empty) {
			return;
		}
		PlayGamesPlatform.Instance.LoadScores (
			GetBackLevelID(level),
			LeaderboardStart.PlayerCentered,
			1,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime,
			(LeaderboardScoreData data) => {
				if (data.ApproximateCount>0) {
					// The localized header appears at once; LoadUsersAndShow replaces both texts
					// later, when the profiles arrive.
					text_name.text=LanguageScript.get_string(18).ToUpper();
					LoadUsersAndShow (data, false);
				} else {
					text_name.text=string.Empty;
					text_time.text=string.Empty;
				}
			});


	}

	/// <summary>
	/// Same flow as PlayerScore, but loads the weekly top 10 into the menu texts.
	/// </summary>
	public void ShowMiniBoard (int level ) {
		if (GetBackLevelID(level)==string.Empty) {
			return;
		}
		PlayGamesPlatform.Instance.LoadScores (
			GetBackLevelID(level),
			LeaderboardStart.TopScores,
			10,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.Weekly,
			(LeaderboardScoreData data) => {
				if (data.ApproximateCount>0) {
					text_name.text=LanguageScript.get_string(18).ToUpper();	
					text_time.text=string.Empty;
					LoadUsersAndShow (data, false);
				} else {
					text_name.text=string.Empty;
					text_time.text=string.Empty;
				}


			});
		
	}

	/// <summary>
	/// Loads the daily top 10 for the level into the challenge texts set by DefineTextChallenge.
	/// </summary>
	public void DailyRank (int level){

		PlayGamesPlatform.Instance.LoadScores (
			GetBackLevelID(level),
			LeaderboardStart.TopScores,
			10,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.Daily,
			(LeaderboardScoreData data) => {
				if (data.ApproximateCount>0) {
					challenge_name.text=LanguageScript.get_string(18).ToUpper();
					challenge_time.text=string.Empty;
					LoadUsersAndShow (data, true);
				} else {
					challenge_name.text=string.Empty;
					challenge_time.text=string.Empty;
				}

			});
	}

	/// <summary>
	/// Works in two asynchronous steps: the scores are already loaded, then profiles for their user
	/// IDs are fetched. The columns are built only in that second callback, so the texts change
	/// after this method has returned.
	/// </summary>
	internal void LoadUsersAndShow(LeaderboardScoreData lb, bool challenge) {
		List<string> userids = new List<string>();
		foreach (IScore score in lb.Scores) {
			userids.Add(score.userID);
		}

		Social.LoadUsers(userids.ToArray(), (users) => {
			string names = string.Empty; 
			string times = string.Empty; 
			int i = 0; 
			// Builds two newline-joined columns in score order, so row i of names matches row i of
			// times. Example: values 12345 and 20000 give times "12.35" and "20.00", each followed
			// by localized string 36; "n2" formatting follows the current culture.
			foreach (IScore score in lb.Scores) 
			{ 
				IUserProfile user = FindUser(users, score.userID);

				if (i!=0) { 
					names += jumpLine;
					times += jumpLine;
				}

				// A score whose profile was not returned falls back to a fixed label.
				names = names + posString[i] + space + ((user != null) ? TruncateString(user.userName).ToUpper() : "PhanNone"); 
				times +=(score.value/1000f).ToString("n2")+LanguageScript.GetLowerString(36); 
				i++;
			}

			if (challenge) {
				challenge_name.text = names;
				challenge_time.text = times;
			} else {
				text_name.text = names;
				text_time.text = times;
			}
		});
	}

	/// <summary>
	/// Names longer than 12 characters are cut to their first 9. A 15-character name becomes 9
	/// characters, while a 12-character name is kept whole.
	/// </summary>
	private string TruncateString (string name){
		if (name.Length>12) {
			return name.Substring (0, 9);
		}
		return name;
	}

	/// <summary>
	/// Linear search by ID; returns null when no loaded profile matches.
	/// </summary>
	IUserProfile FindUser(IUserProfile[] users, string userid) {
		foreach( IUserProfile user in users) {
			if (user.id==userid) return user;
		}
		return null;
	}
		
	/// <summary>
	/// Opens the platform leaderboard UI for levels 1 to 16; any other level opens nothing.
	/// </summary>
	public void ShowLevelLeaderBoard (int level){
		print (level);
		if (level==1) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_1_ID");
		} else if (level == 2) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_2_ID");
		} else if (level == 3) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_3_ID");
		} else if (level == 4) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_4_ID");
		} else if (level == 5) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_5_ID");
		} else if (level == 6) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_6_ID");
		} else if (level == 7) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_7_ID");
		} else if (level == 8) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_8_ID");
		} else if (level == 9) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_9_ID");
		} else if (level == 10) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_10_ID");
		} else if (level == 11) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_11_ID");
		} else if (level == 12) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_12_ID");
		} else if (level == 13) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_13_ID");
		} else if (level == 14) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_14_ID");
		} else if (level == 15) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_15_ID");
		} else if (level == 16) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_LEVEL_16_ID");
		}
	}

	/// <summary>
	/// Every achievements value maps to an ID in the chain below.
	/// </summary>
	public void UnlockAchievement (achievements achievement){
		string achievement_id =  string.Empty;
		if (achievement==achievements.first_medal) {
			achievement_id="ACHIEVEMENT_FIRST_MEDAL_ID";
		} else if (achievement == achievements.first_world) {
			achievement_id="ACHIEVEMENT_FIRST_WORLD_ID";
		} else if (achievement == achievements.gold_coin_retained) {
			achievement_id="ACHIEVEMENT_GOLD_COIN_RETAINED_ID";
		} else if (achievement == achievements.medal_10) {
			achievement_id="ACHIEVEMENT_MEDAL_10_ID";
		} else if (achievement == achievements.medal_100) {
			achievement_id="ACHIEVEMENT_MEDAL_100_ID";
		} else if (achievement == achievements.second_world) {
			achievement_id="ACHIEVEMENT_SECOND_WORLD_ID";
		} else if (achievement == achievements.stars_100) {
			achievement_id="ACHIEVEMENT_STARS_100_ID";
		} else if (achievement == achievements.stars_3) {
			achievement_id="ACHIEVEMENT_STARS_3_ID";
		} else if (achievement == achievements.stars_50) {
			achievement_id="ACHIEVEMENT_STARS_50_ID";
		} else if (achievement == achievements.third_world) {
			achievement_id="ACHIEVEMENT_THIRD_WORLD_ID";
		}

		// A PlayerPrefs key named by the achievement ID remembers a confirmed report, so after
		// success each achievement is sent at most once per device. A failed report leaves the key
		// at 0, and the next call retries. Nothing is sent while signed out.
		if (PlayerPrefs.GetInt(achievement_id,0)==0 && Social.localUser.authenticated) {
			Social.ReportProgress(achievement_id, 100.0, (bool success) => {
				if (success) {
					PlayerPrefs.SetInt(achievement_id, 1);
				}
			});
		}

	}

	public void SubmitScore (int level, float score) {
		if (!Social.localUser.authenticated) {
			return;
		}

		// Converts to thousandths and truncates: 12.3456 becomes 12345, which the display code
		// shows as 12.35.
		long score_receive = (long) (score * 1000f);
		string leaderboardId = "tmp";
		if (level == 1) {
			leaderboardId = "LEADERBOARD_LEVEL_1_ID";
		} else if (level == 2) {
			leaderboardId = "LEADERBOARD_LEVEL_2_ID";
		} else if (level == 3) {
			leaderboardId = "LEADERBOARD_LEVEL_3_ID";
		} else if (level == 4) {
			leaderboardId = "LEADERBOARD_LEVEL_4_ID";
		} else if (level == 5) {
			leaderboardId = "LEADERBOARD_LEVEL_5_ID";
		} else if (level == 6) {
			leaderboardId = "LEADERBOARD_LEVEL_6_ID";
		} else if (level == 7) {
			leaderboardId = "LEADERBOARD_LEVEL_7_ID";
		} else if (level == 8) {
			leaderboardId = "LEADERBOARD_LEVEL_8_ID";
		} else if (level == 9) {
			leaderboardId = "LEADERBOARD_LEVEL_9_ID";
		} else if (level == 10) {
			leaderboardId = "LEADERBOARD_LEVEL_10_ID";
		} else if (level == 11) {
			leaderboardId = "LEADERBOARD_LEVEL_11_ID";
		} else if (level == 12) {
			leaderboardId = "LEADERBOARD_LEVEL_12_ID";
		} else if (level == 13) {
			leaderboardId = "LEADERBOARD_LEVEL_13_ID";
		} else if (level == 14) {
			leaderboardId = "LEADERBOARD_LEVEL_14_ID";
		} else if (level == 15) {
			leaderboardId = "LEADERBOARD_LEVEL_15_ID";
		} else if (level == 16) {
			leaderboardId = "LEADERBOARD_LEVEL_16_ID";
		}

		// The result only goes to the log; a failed submission is not retried.
		Social.ReportScore(score_receive, leaderboardId, (bool success) => {
			if (success) {
				print("Good score submitted");
			} else {
				print("Score not submitted");
			}
		});
	}

	/// <summary>
	/// PlayerScore and ShowMiniBoard treat the empty string returned here for levels outside 1 to
	/// 16 as meaning there is no leaderboard.
	/// </summary>
	private string GetBackLevelID (int level) {
		if (level==1) {
			return "LEADERBOARD_LEVEL_1_ID";
		} else if (level == 2) {
			return "LEADERBOARD_LEVEL_2_ID";
		} else if (level == 3) {
			return "LEADERBOARD_LEVEL_3_ID";
		} else if (level == 4) {
			return "LEADERBOARD_LEVEL_4_ID";
		} else if (level == 5) {
			return "LEADERBOARD_LEVEL_5_ID";
		} else if (level == 6) {
			return "LEADERBOARD_LEVEL_6_ID";
		} else if (level == 7) {
			return "LEADERBOARD_LEVEL_7_ID";
		} else if (level == 8) {
			return "LEADERBOARD_LEVEL_8_ID";
		} else if (level == 9) {
			return "LEADERBOARD_LEVEL_9_ID";
		} else if (level == 10) {
			return "LEADERBOARD_LEVEL_10_ID";
		} else if (level == 11) {
			return "LEADERBOARD_LEVEL_11_ID";
		} else if (level == 12) {
			return "LEADERBOARD_LEVEL_12_ID";
		} else if (level == 13) {
			return "LEADERBOARD_LEVEL_13_ID";
		} else if (level == 14) {
			return "LEADERBOARD_LEVEL_14_ID";
		} else if (level == 15) {
			return "LEADERBOARD_LEVEL_15_ID";
		} else if (level == 16) {
			return "LEADERBOARD_LEVEL_16_ID";
		} else {
			return string.Empty;
		}
	}
	
}
