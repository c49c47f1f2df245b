/*
 * Builds the world map's level buttons from saved flags when the menu loads. Each level has an
 * unlock_level_N flag for levels already opened and a newunlock_level_N flag written when the
 * previous level is cleared. Start turns new flags into unlocked ones, plays the unlock effect
 * half a second later and may show the rating panel or report an achievement. Every fourth level
 * is a boss level that opens only when gold medals and stars reach the thresholds in bossMM.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlockManagerScript : MonoBehaviour {

	public GameObject[] infoLevel;
	public Image[] iconLevel;
	public Button[] buttonLevel;
	public Animator[] infoAnim;
	public GameObject[] infoBoss;
	public int[] bossMM;
	private int lastPos;
	public AudioSource clipUnlock;
	public MenuManagerScript menuManager;
	public Animator debug;
	private GameSettingsScript settings;
	public PanelRateScript panelRate;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		if(GameObject.Find("GooglePlayGames")) {
			googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
		}
	}

	GooglePlayGamesScript googlePlay;
	
	/// <summary>
	/// Level 1 is always marked unlocked.
	/// </summary>
	void Start () {
		PlayerPrefs.SetInt("unlock_level_1", 1);
		infoAnim = new Animator[infoLevel.Length];

		for(int i = 0; i < infoLevel.Length; i++) {
			infoAnim[i] = infoLevel[i].GetComponent<Animator>();
		}

		// Levels are 1-based in the keys: index i is level i+1, so index 3 is the first boss
		// level, level 4.
		for (int i = 0; i < infoLevel.Length; i++)
		{
			if(PlayerPrefs.GetInt("unlock_level_" + (i + 1), 0) == 1)
			{
				// A boss level whose flag is set but whose thresholds are not met stays locked on
				// the map.
				if((i+1) % 4 == 0 && CheckBossLevel(i+1)) {
					alreadyUnlock(i);
				}
				else if((i+1) % 4 != 0) {
					alreadyUnlock(i);
				}
			}
			else if (PlayerPrefs.GetInt("newunlock_level_" + (i + 1), 0) == 1) {
				if((i+1) % 4 == 0 && CheckBossLevel(i+1)) {
					// lastPos holds one index, so every JustUnlock scheduled in this pass reads
					// the last value set.
					lastPos = i;
					menuManager.PosContentMap(i);
					Invoke("JustUnlock", 0.5f);
					PlayerPrefs.SetInt("unlock_level_" + (i + 1), 1);
				}
				else if((i+1) % 4 != 0) {
					if(i == 4) {
						// First achievement
						if(googlePlay) {
							googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.first_world);
						}
						panelRate.Show();
					}
					if(i == 8 && PlayerPrefs.GetInt("rateLater", 0) == 1 ) {
						panelRate.Show();
					}
					if(i == 8 && googlePlay) {
						googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.second_world);
					}
					if(i == 12 && PlayerPrefs.GetInt("rateLater", 0) == 1 ) {
						panelRate.Show();
					}
					if(i == 12 && googlePlay) {
						googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.third_world);
					}
						lastPos = i;
					Invoke("JustUnlock", 0.5f);
					PlayerPrefs.SetInt("unlock_level_" + (i + 1), 1);
				}
			}
		}
	}

	/// <summary>
	/// bossMM holds a pair per boss level, gold medal count then star count, e.g. level 8 reads
	/// bossMM[2] and bossMM[3]. Any other level returns false.
	/// </summary>
	private bool CheckBossLevel(int level) {
		if(level == 4 && bossMM[0] <= settings.MyMedalGold && bossMM[1] <= settings.MyStars) {
			return true;
		}
		else if(level == 8 && bossMM[2] <= settings.MyMedalGold && bossMM[3] <= settings.MyStars) {
			return true;
		}
		else if(level == 12 && bossMM[4] <= settings.MyMedalGold && bossMM[5] <= settings.MyStars) {
			return true;
		}
		else if(level == 16 && bossMM[6] <= settings.MyMedalGold && bossMM[7] <= settings.MyStars) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// For boss levels, index p maps to boss marker (p+1)/4-1, e.g. p = 7 hides infoBoss[1].
	/// </summary>
	private void alreadyUnlock(int p) {
		infoLevel[p].SetActive(true);
		iconLevel[p].material = null;
		buttonLevel[p].enabled = true;
		infoAnim[p].enabled = false;

		if((p + 1) % 4 == 0) {
			print("@");
			infoBoss[(p + 1) / 4 - 1].SetActive(false);
		}
	}

	/// <summary>
	/// Runs half a second after Start through Invoke; for boss levels it also enables the animator
	/// on the "unlock" child.
	/// </summary>
	private void JustUnlock()
	{
		if((lastPos + 1) % 4 == 0) {
			debug = buttonLevel[lastPos].transform.FindChild("unlock").GetComponent<Animator>();
			debug.enabled = true;
		}
		clipUnlock.Play();
		infoLevel[lastPos].SetActive(true);
		iconLevel[lastPos].material = null;
		buttonLevel[lastPos].enabled = true;
		infoAnim[lastPos].Play("infoLevelSpawn");
	}
	
}
