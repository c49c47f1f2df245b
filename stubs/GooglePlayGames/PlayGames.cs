// Stand-in for Google Play Games (the GooglePlayGames plug-in) and the part of Unity's Social API
// (UnityEngine.Social, UnityEngine.SocialPlatforms) that talks to it: a sign-in and game server kept in
// memory for the process. Players sign in under the name the host gives, boards keep each player's
// best (lowest) time in ms, achievements are printed. Callbacks are called at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {

	public interface IUserProfile {
		string id { get; }
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface IScore {
		string userID { get; }
		string formattedValue { get; }
		long value { get; }
	}

	public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }
}

namespace UnityEngine {

	/// <summary>Talks to the platform that PlayGamesPlatform.Activate() chose. Before Activate nobody
	/// can sign in, so scores and achievements are refused.</summary>
	public static class Social {

		public static ILocalUser localUser {
			get { return PlayGamesPlatform.localUser; }
		}

		public static void ReportScore (long score, string board, Action<bool> callback) {
			PlayGamesPlatform.ReportScore(score, board, callback);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			PlayGamesPlatform.ReportProgress(achievementID, progress, callback);
		}

		public static void LoadUsers (string[] userIDs, Action<IUserProfile[]> callback) {
			PlayGamesPlatform.LoadUsers(userIDs, callback);
		}
	}
}

namespace GooglePlayGames.BasicApi {

	public enum LeaderboardStart { TopScores, PlayerCentered }

	public enum LeaderboardCollection { Public, Social }

	public class LeaderboardScoreData {
		public IScore[] Scores { get; }
		/// <summary>How many players have a score on the board.</summary>
		public ulong ApproximateCount { get; }

		internal LeaderboardScoreData (IScore[] scores, ulong approximateCount) {
			Scores = scores;
			ApproximateCount = approximateCount;
		}
	}
}

namespace GooglePlayGames {

	public class PlayGamesPlatform {

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		/// <summary>Host: the id the local player signs in with.</summary>
		public static string playerId = "player";
		/// <summary>Host: the name the local player signs in with.</summary>
		public static string playerName = "Player";
		/// <summary>Host: when true, sign-in fails (the player cancels or there is no network).</summary>
		public static bool signInFails = false;

		static bool activated = false;
		internal static readonly LocalUser localUser = new LocalUser();
		/// <summary>Every player that has signed in: id -> name.</summary>
		static readonly Dictionary<string, string> players = new Dictionary<string, string>();
		/// <summary>board -> each player's best score, in the order they were first reported.</summary>
		static readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();

		PlayGamesPlatform () {
		}

		/// <summary>Makes this platform the one that Social talks to.</summary>
		public static void Activate () {
			activated = true;
		}

		/// <summary>Host: signs the local player out (to sign in again, maybe as someone else).</summary>
		public static void SignOut () {
			localUser.authenticated = false;
		}

		/// <summary>The board's scores, best first. The time span is ignored: every score was made in
		/// this session, so it belongs to every span; so is the collection (no friends here, every
		/// score is public). TopScores gives the best rowCount;
		/// PlayerCentered rowCount rows around the signed-in player's, or the top ones when the
		/// player has no score there.</summary>
		public void LoadScores (string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) {
			List<Score> ranked = Ranked(leaderboardId);
			int first = 0;
			int own = ranked.FindIndex(s => localUser.authenticated && s.userID == localUser.id);
			if (start == LeaderboardStart.PlayerCentered && own >= 0) {
				first = Math.Max(0, Math.Min(own - rowCount / 2, ranked.Count - rowCount));
			}
			IScore[] rows = ranked.Skip(first).Take(rowCount).ToArray<IScore>();
			callback(new LeaderboardScoreData(rows, (ulong)ranked.Count));
		}

		/// <summary>Prints the whole board, best first.</summary>
		public void ShowLeaderboardUI (string leaderboardId) {
			List<Score> ranked = Ranked(leaderboardId);
			Console.WriteLine("[leaderboard] " + leaderboardId + ": " + ranked.Count + " scores");
			for (int i = 0; i < ranked.Count; i++) {
				Console.WriteLine("[leaderboard] " + (i + 1) + ". " + players[ranked[i].userID] + " " + ranked[i].formattedValue);
			}
		}

		/// <summary>Keeps the score on that board if it is the signed-in player's best (lowest);
		/// callback(false) when signed out.</summary>
		internal static void ReportScore (long score, string board, Action<bool> callback) {
			if (!localUser.authenticated) {
				callback(false);
				return;
			}
			List<Score> scores = Board(board);
			int kept = scores.FindIndex(s => s.userID == localUser.id);
			if (kept < 0) {
				scores.Add(new Score(localUser.id, score));
			} else if (score < scores[kept].value) {
				scores[kept] = new Score(localUser.id, score);
			}
			callback(true);
		}

		/// <summary>Reports the achievement's progress for the signed-in player (100 = unlocked): it is
		/// printed; callback(false) when signed out.</summary>
		internal static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			if (!localUser.authenticated) {
				callback(false);
				return;
			}
			Console.WriteLine("[achievement] " + localUser.userName + ": " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture) + "%");
			callback(true);
		}

		/// <summary>The profiles of the asked players that have signed in, in the order asked; ids of
		/// players never seen are left out.</summary>
		internal static void LoadUsers (string[] userIDs, Action<IUserProfile[]> callback) {
			List<IUserProfile> users = new List<IUserProfile>();
			foreach (string id in userIDs) {
				string name;
				if (players.TryGetValue(id, out name)) {
					users.Add(new Profile(id, name));
				}
			}
			callback(users.ToArray());
		}

		static List<Score> Board (string board) {
			List<Score> scores;
			if (!boards.TryGetValue(board, out scores)) {
				scores = new List<Score>();
				boards[board] = scores;
			}
			return scores;
		}

		/// <summary>Best (lowest) first; ties stay in the order they were first reported.</summary>
		static List<Score> Ranked (string board) {
			return Board(board).OrderBy(s => s.value).ToList();
		}

		internal class LocalUser : ILocalUser {
			public string id { get; private set; } = string.Empty;
			public string userName { get; private set; } = string.Empty;
			public bool authenticated { get; internal set; }

			/// <summary>Signs in as the host's player, unless the platform is not active or the host
			/// made sign-in fail; a failed attempt leaves the player signed out.</summary>
			public void Authenticate (Action<bool> callback) {
				authenticated = activated && !signInFails;
				if (authenticated) {
					id = playerId;
					userName = playerName;
					players[id] = userName;
				}
				callback(authenticated);
			}
		}

		class Profile : IUserProfile {
			public string id { get; }
			public string userName { get; }

			internal Profile (string id, string userName) {
				this.id = id;
				this.userName = userName;
			}
		}

		class Score : IScore {
			public string userID { get; }
			public long value { get; }
			/// <summary>The value as text, e.g. "12345".</summary>
			public string formattedValue { get; }

			internal Score (string userID, long value) {
				this.userID = userID;
				this.value = value;
				formattedValue = value.ToString(CultureInfo.InvariantCulture);
			}
		}
	}
}
