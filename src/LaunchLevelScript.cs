using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's level launcher; holds the leaderboard texts that GooglePlayGamesScript fills.
/// </summary>
public class LaunchLevelScript : MonoBehaviour {

	public Text boardScore_name;
	public Text boardScore_time;
}
