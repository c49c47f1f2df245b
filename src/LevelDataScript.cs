/*
 * Tracks one level's run. Awake finds the mission tracker, the player components and the HUD texts
 * by scene object name. The timer measures unscaled real time with paused spans subtracted, and
 * game events from elsewhere are passed on to the mission tracker or the settings object. All of
 * Awake's lookups, and the two-digit table the HUD reads, happen only when an object named
 * "Missions" exists. A run goes StartTimer, any Pause pairs, then StopTimer and EndLevel, which
 * hands the rounded time and loot totals to the end panel and saves gold and unlock flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDataScript : MonoBehaviour {

	public int level;

	public Text mnText;
	public Text scText;
	public bool TimerStart;

	public Text goldText;
	public PanelEndScript panelEnd;
	private BoostScript boostScript;

	public bool planeur;
	public bool grounder;
	public bool nitro;

	public GliderScript gliderScript;
	public GrounderScript grounderScript;
	public NitroScript nitroScript;
	public GameObject NitroReward;

	public Animator endAnim;
	public PanelNoLifeScript panelNoLife;

	private float startTime;
	private int valueGold;
	private float endTime;

	private MissionsLevelScript missions;
	/// <summary>
	/// Static copy of level, set in Awake; EndLevel names its timer analytics event with it.
	/// </summary>
	public static int idlevel;

	private int minute;
	private int seconde;
	/// <summary>
	/// Entries 0 to 59 as two-digit strings, e.g. entry 7 is "07" and entry 42 is "42";
	/// FormatTimer, Start and ResetTimer index it.
	/// </summary>
	public string[] soixante;

	// Declare a delegate type :
	public delegate void MultiDelegate();
	// Create an instance of the delegate :
	public MultiDelegate myMultiDelegate;

	public bool levelFinish;
	private bool pause;
	private int newEm;
	private GameSettingsScript settings;
	private PanelRezScript panelRez;

	/// <summary>
	/// Total seconds spent paused since StartTimer; subtracted from elapsed time in FixedUpdate and
	/// StopTimer.
	/// </summary>
	private float pauseValue;
	/// <summary>
	/// Real time at which the current pause began, read when Pause(false) closes it.
	/// </summary>
	private float startPause;

	private PlayerController playerController;

	void Awake() {
		if(GameObject.Find ("Missions")) {
			missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
			idlevel = level;
			boostScript = GameObject.Find("Boost").GetComponent<BoostScript>();
			playerController = GameObject.Find("Voulpy").GetComponent<PlayerController>();
			gliderScript = GameObject.Find("Voulpy").GetComponent<GliderScript>();
			grounderScript = GameObject.Find("Voulpy").GetComponent<GrounderScript>();
			nitroScript = GameObject.Find("Voulpy").GetComponent<NitroScript>();
			goldText = GameObject.Find("value_gold").GetComponent<Text>();
			mnText = GameObject.Find("timer_minute").GetComponent<Text>();
			scText = GameObject.Find("timer_second").GetComponent<Text>();
			panelRez = GameObject.Find("Panel_rez").GetComponent<PanelRezScript>();
			panelNoLife = GameObject.Find("Panel_life").GetComponent<PanelNoLifeScript>();

			if(GameObject.Find("GameSettings"))
				settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
			
			// Filled only inside the Missions check, so without that object the array keeps its
			// inspector contents.
			soixante = new string[60];
			for (int i = 0; i < 60; i++) {
				if(i < 10) {
					soixante[i] = "0"+i;
				}
				else {
					soixante[i] = ""+i;
				}
			}
		}
	}
	void Start() {
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter("level", level)
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Launch_"+level, parameters);
		PlayerPrefs.SetInt("LastLevelLaunch", level);
		scText.text = soixante[0];
		mnText.text = soixante[0];
	}

	/// <summary>
	/// Elapsed real seconds since StartTimer or ResetTimer, with paused time still included, unlike
	/// the displayed timer.
	/// </summary>
	public float GetTime() {
		return Time.realtimeSinceStartup - startTime;
	}

	/// <summary>
	/// Pause(false) adds the span since the last Pause(true) to pauseValue, e.g. pausing at 30.0
	/// and resuming at 42.5 adds 12.5 seconds.
	/// </summary>
	public void Pause(bool value) {
		if(value) {
			startPause = Time.realtimeSinceStartup;
		}
		else {
			pauseValue += Time.realtimeSinceStartup - startPause;
		}
		pause = value;
	}

	/// <summary>
	/// Reads realtimeSinceStartup rather than game time, so time-scale changes don't affect the
	/// timer; a pause only freezes the display until pauseValue catches up on resume.
	/// </summary>
	void FixedUpdate() {
		if(TimerStart && !pause) {
			FormatTimer(Time.realtimeSinceStartup - startTime - pauseValue);
		}
	}

	/// <summary>
	/// Shows the revive panel, clears the three power-up components, then runs any subscribers on
	/// myMultiDelegate; the null check keeps a death with no subscribers from throwing.
	/// </summary>
	public void PlayerDie() {
		panelRez.Show();
		grounderScript.Reset();
		gliderScript.Reset();
		nitroScript.Reset();

		if(myMultiDelegate != null)
			myMultiDelegate();
	}

	/// <summary>
	/// Costs a life when leaving pause while the player is dead and the revive panel is showing,
	/// outside challenge mode.
	/// </summary>
	public void GoBackFromPause() {
		if(playerController.dead && PanelRezScript.isShow && !settings.challenge)
			settings.MyLife--;
	}

	/// <summary>
	/// Clears the timer first; in challenge mode no life is taken, otherwise one life is spent and
	/// the no-life panel opens once lives reach zero or below.
	/// </summary>
	public void ValidDeath() {
		ResetTimer();
		if(settings.challenge)
			return;
		
		settings.MyLife--;
		if(settings.MyLife <= 0)
			panelNoLife.Open();
	}

	/// <summary>
	/// Example: value 125.7 gives minute 2 and seconde 5, shown as "02" and "05".
	/// </summary>
	void FormatTimer(float value) {
		minute = (int) (value/60);
		seconde = (int) (value % 60);

		// Minutes stay "00" until the first full minute; from 60 on, past the 60-entry table, they
		// show as their number.
		if(minute > 0) {
			mnText.text = minute < 60 ? soixante[minute] : "" + minute;
		}
		scText.text = soixante[seconde];
	}
		
	/// <summary>
	/// Guarded by TimerStart, so repeated calls while running neither move the start time nor clear
	/// accumulated pause.
	/// </summary>
	public void StartTimer() {
		if(!TimerStart) {
			pauseValue = 0;
			boostScript.HideBoost();
			TimerStart = true;
			startTime = Time.realtimeSinceStartup;
		}
			
	}

	public void MonsterDead() {
		missions.MonsterDead();
	}

	public void MonsterDeadElement() {
		missions.MonsterDeadElement();
	}

	public void BossDie() {
		endAnim.enabled = true;
	}

	public void MonsterTNTDead() {
		missions.MonsterTNTDead();
	}

	public void BoxExplode() {
		missions.IncreaseBox();
	}

	public void FindSecretArea() {
		missions.FindSecretArea();
	}

	/// <summary>
	/// newEm counts emeralds for the end panel, while the settings diamond count rises at once.
	/// </summary>
	public void LootEmerald() {
		newEm++;
		settings.MyDiamond++;
	}

	public void LootCircle() {
		missions.IncreaseCircle();
	}

	/// <summary>
	/// Sets the matching flag and hands the bonus to its component; the nitro case also shows the
	/// reward object. Any other bonus value changes nothing.
	/// </summary>
	public void GetBonus(ActivateBonusScript.bonus bonusItem)
	{
		if(bonusItem == ActivateBonusScript.bonus.flying)
		{
			planeur = true;
			gliderScript.GetGlider();
		}
		else if (bonusItem == ActivateBonusScript.bonus.grounder) {
			grounder = true;
			grounderScript.GetGrounder();
		}
		else if (bonusItem == ActivateBonusScript.bonus.nitro) {
			nitro = true;
			nitroScript.GetNitro();
			NitroReward.SetActive(true);
		}
	}

	public void RemoveNitro() {
		nitro = false;
	}

	public void RemoveGrounder() {
		grounder = false;
	}

	public void RemovePlaneur() {
		planeur = false;
	}

	/// <summary>
	/// Stops the timer and shows "00" for both fields; pauseValue is kept until the next StartTimer
	/// clears it.
	/// </summary>
	public void ResetTimer() {
		TimerStart = false;
		startTime = Time.realtimeSinceStartup;
		scText.text = soixante[0];
		mnText.text = soixante[0];

	}


	/// <summary>
	/// Freezes endTime rounded to hundredths, e.g. 83.4567 becomes 83.46.
	/// </summary>
	public void StopTimer() {
		levelFinish = true;
		TimerStart = false;
		endTime = Time.realtimeSinceStartup - startTime - pauseValue;
		endTime = Mathf.Round(endTime*100)/100;
	}

	/// <summary>
	/// Gold always counts toward the level total and HUD; the mission tracker sees it only when
	/// mission is true.
	/// </summary>
	public void lootGold(int value, bool mission) {
		valueGold += value;
		if(mission)
			missions.IncreaseGold(value);
		
		goldText.text = "x"+valueGold;
	}

	/// <summary>
	/// value is not read; each call counts one nitro gold for missions.
	/// </summary>
	public void lootNitro(int value) {
		missions.IncreaseNitroGold();
	}

	/// <summary>
	/// Reports endTime as last set by StopTimer. Gold is added to settings only when that object
	/// exists.
	/// </summary>
	public void EndLevel() {
		panelEnd.gameObject.SetActive(true);
		panelEnd.TimeGame(endTime, valueGold, newEm);

		if(settings)
			settings.MyGold += valueGold;

		// The next level is flagged only if not yet unlocked and not in challenge mode; e.g.
		// finishing level 5 with unlock_level_6 still 0 writes newunlock_level_6 = 1, which the
		// map screen later turns into unlock_level_6. From level 4 on, that first clear also sets
		// freeRez to 0.
		if(PlayerPrefs.GetInt("unlock_level_" + (level + 1), 0) == 0 && (!settings || !settings.challenge)) {
			if(level >= 4) {
				PlayerPrefs.SetInt("freeRez", 0);
			}
			PlayerPrefs.SetInt("newunlock_level_" + (level + 1), 1);
		}
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter("endTime", endTime)
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Timer_level_"+idlevel, parameters);
	}

}
