/*
 * Drives the end-of-level results panel. When the panel is enabled, OnEnable hides the in-game
 * canvas, runs the end mission check, stops the music and plays victory sounds, then PopUpStars
 * and DefineTextMissions show mission stars and progress from missions.missionsValided and
 * missionsData. A separate call to TimeGame, with the finish time and rewards, picks the medal and
 * chest from the level's time thresholds, logs analytics, updates the saved best time and fills
 * the time texts. The static medalRef records the last medal tier chosen.
 */
using Firebase.Analytics;
using Prime31;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelEndScript : MonoBehaviour {

	public Text timerText;
	public Text bestText;
	public GameObject buttonRetry;
	public GameObject newRecordText;
	public AudioClip sound;
	public MissionsLevelScript missions;
	public Text goldText;
	public RectTransform goldIcon;
	public Text wordBest;
	public Text valueBest;
    public Text ranking_name;
    public Text ranking_time;
	public Animator[] animatorStars;
	public ParticleSystem[] explodeStarsParticles;
	public Image[] starsSprite;
	public Text textEmerald;
	public Image imageEmerald;
	public Image medal;
    public MedalReferenceScript medalReference;
	public Text[] missionsStr;
	public Image chestImg;
	public Image chestShadow;
	public Text nbrRewardsText;
    private ChallengeReferenceScript challengeReference;
	/// <summary>
	/// Medal tier from the last TimeGame call: 1 wood, 2 iron, 3 gold. It starts at 1 and, being
	/// static, is shared by every instance and kept across scene loads.
	/// </summary>
	public static int medalRef = 1;
	

    private MissionsDataScript missionsData;
    private GooglePlayGamesScript googlePlay;
	private GameObject gameController;
	private GameSettingsScript settings;

	private GameCenterScript gameCenter;

    private SoundsScript soundsManager;
    private AudioSource music;
    private AudioSource victorySound;

    /// <summary>
    /// Looks up each collaborator by scene object name. Each Find except GooglePlayGames expects
    /// its object to exist, while googlePlay stays null when that object is absent, and every later
    /// Google Play call checks it first.
    /// </summary>
    void Awake () {

        missionsData = GameObject.Find("MissionsData").GetComponent<MissionsDataScript>();
		gameController = GameObject.Find("Canvas_controller");
		missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript> ();
        if (GameObject.Find("GooglePlayGames")) { //android only
            googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
        }
        soundsManager = GameObject.Find("SoundsManager").GetComponent<SoundsScript>();
        music = GameObject.Find("Music").GetComponent<AudioSource>();
        victorySound = GameObject.Find("victory_sound").GetComponent<AudioSource>();


    }

	void Start () {
		// Setting alwaysHide makes PanelManagerScript.Update stop raising OnEscape, so Escape
		// closes no panels while the results are shown; PanelManagerScript.Awake resets it on the
		// next scene load.
		PanelManagerScript.alwaysHide = true;
        if (googlePlay) { //android only
            googlePlay.DefineText(ranking_name, ranking_time);
            googlePlay.ShowMiniBoard(LevelDataScript.idlevel);
        }
    }

    public void OnEnable()
    {

        // Deactivating Canvas_controller removes the in-game controls behind the results.
        // CheckAtEnd is called before PopUpStars and DefineTextMissions, and both of those read
        // missions.missionsValided.
        gameController.SetActive(false);
		missions.CheckAtEnd();
		StartCoroutine (PopUpStars());
		DefineTextMissions();
		music.Stop();
        victorySound.Play();
        // The medal sound is delayed 1.42 seconds through Invoke, which runs on scaled time.
        Invoke("LateSoundMedal", 1.42f);
    }


    void LateSoundMedal()
    {
       soundsManager.PLayButton(11);
    }


    void DefineTextMissions()
	{
		// GetBackMission(slot, level) returns an array read here as [0] the index into
		// textMissions, [1] the target and [2] the stored progress. It is called nine times, once
		// for each value.
		int idMission1Here = missionsData.GetBackMission(0, LevelDataScript.idlevel)[0];
		int idMission2Here = missionsData.GetBackMission(1, LevelDataScript.idlevel)[0];
		int idMission3Here = missionsData.GetBackMission(2, LevelDataScript.idlevel)[0];

		int maxMission1 = missionsData.GetBackMission(0, LevelDataScript.idlevel)[1];
		int maxMission2 = missionsData.GetBackMission(1, LevelDataScript.idlevel)[1];
		int maxMission3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[1];

		int validMission1 = missionsData.GetBackMission(0, LevelDataScript.idlevel)[2];
		int validMission2 = missionsData.GetBackMission(1, LevelDataScript.idlevel)[2];
		int validMission3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[2];

		// A mission marked 1 in missionsValided shows as complete whatever its stored progress
		// says; for example, progress 3 with target 5 displays 5/5.
		if (missions.missionsValided[0] == 1) {
			validMission1 = maxMission1;

		}
		if (missions.missionsValided[1] == 1) {
			validMission2 = maxMission2;
		}
		if (missions.missionsValided[2] == 1) {
			validMission3 = maxMission3;
		}

		missionsStr[0].text = missionsData.textMissions[idMission1Here] + "  " + validMission1 + "/" + maxMission1;

		missionsStr[1].text = missionsData.textMissions[idMission2Here] + "  " + validMission2 + "/" + maxMission2;

		missionsStr[2].text = missionsData.textMissions[idMission3Here] + "  " + validMission3 + "/" + maxMission3;

		missionsStr[0].text = missionsStr[0].text.ToUpper ();
		missionsStr[1].text = missionsStr[1].text.ToUpper ();
		missionsStr[2].text = missionsStr[2].text.ToUpper ();

	}

	/// <summary>
	/// Stars appear one at a time, 1 s, 1.3 s and 1.6 s after the panel is enabled, and any mission
	/// not marked 1 is skipped.
	/// </summary>
	IEnumerator PopUpStars () {
		yield return new WaitForSeconds (1f);
		if (missions.missionsValided [0] == 1) {
			starsPop (0);
		}
		yield return new WaitForSeconds (0.3f);
		if (missions.missionsValided [1] == 1) {
			starsPop (1);
		}
		yield return new WaitForSeconds (0.3f);
		if (missions.missionsValided [2] == 1) {
			// The three-star achievement is only checked inside the third mission's branch, so it
			// unlocks when all three entries are 1 and googlePlay exists.
			starsPop (2);

            //Achievements
            if (googlePlay && missions.missionsValided [0] == 1 && missions.missionsValided [1] == 1) //android only
                googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.stars_3);

        }
	}

	void starsPop(int pos)
	{
		// Swaps the star image for the "stars" sprite from Resources, then plays the matching
		// particle burst, the stars_popup animator state and the clip at half volume at the main
		// camera's position.
		starsSprite [pos].sprite = Resources.Load<Sprite>("stars");
		explodeStarsParticles [pos].Play ();
		animatorStars [pos].Play ("stars_popup");
		AudioSource.PlayClipAtPoint (sound, Camera.main.transform.position, 0.5f);
	}

	/// <summary>
	/// Called with the finish time in seconds and the gold and emerald rewards. It sets the medal,
	/// chest, reward count, best-time and time texts, and it is the only method here that writes
	/// medalRef.
	/// </summary>
	public void TimeGame (float newTime, int gold, int emerald) {
		goldText.text = "+" + gold;

		// Finishing any level marks the tutorial as done in PlayerPrefs.
		if (PlayerPrefs.GetInt ("tutoFinish", 0) == 0) {
			PlayerPrefs.SetInt ("tutoFinish", 1);
		}



		// With an emerald reward, the gold text and icon shift left and the emerald image becomes
		// visible when its color is set to white; with none, the layout stays as it is.
		if (emerald > 0) {
			goldText.rectTransform.localPosition = new Vector3 (-152, 0, -32);
			goldIcon.localPosition = new Vector3 (-24, 0, -32);
			imageEmerald.color = Color.white;
			textEmerald.text = "+" + emerald;
		}


		//Time  and beat time
		float savTimeRecord = PlayerPrefs.GetFloat ("best_record" + LevelDataScript.idlevel, -1);
		// A saved best of -1, the default, means this level has no record yet. In challenge mode,
		// the challenge table on the same MedalReference object replaces the medal thresholds.
		medalReference = GameObject.Find ("MedalReference").GetComponent<MedalReferenceScript> ();
        challengeReference = medalReference.GetComponent<ChallengeReferenceScript>();
        int[] time = medalReference.GetTimer(LevelDataScript.idlevel);
        if (settings.challenge){
            time = challengeReference.GetTimer(LevelDataScript.idlevel);
        }
		// 0= nothing ; 1=woodMedall ; 2=ironMedall ; 3=goldMedall 

		if (newTime <= time [2]) {
			medalRef = 3;
			medal.sprite = Resources.Load<Sprite> ("icon_gold");
            chestImg.sprite = Resources.Load<Sprite>("gold_close");
			chestShadow.sprite = Resources.Load<Sprite>("gold_close");
			nbrRewardsText.text = "" + 3;
			// In challenge mode, lastChallenge stores the tier as 2, 1 or 0 for gold, iron or
			// wood.
			if (settings.challenge) { PlayerPrefs.SetInt("lastChallenge", 2);}
            Parameter[] Params = {
                  new Parameter("type", "gold"),
                        new Parameter("level", LevelDataScript.idlevel)
                };
            FirebaseAnalytics.LogEvent("Medals", Params);

            // MyMedalGold is read before its increment, so it counts earlier gold medals: 0
            // unlocks first_medal, 9 to 98 unlock medal_10, and 99 or more unlock medal_100, and
            // those calls repeat on each later gold.
            if (googlePlay)   //android only
            {
                //Achievements
                if (settings.MyMedalGold == 0)
                    googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.first_medal);
                else if (settings.MyMedalGold >= 99)
                    googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.medal_100);
                else if (settings.MyMedalGold >= 9)
                    googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.medal_10);

            }
            // The gold medal count rises whether or not Google Play is present.
            settings.MyMedalGold++;



        } else if (newTime <= time [1]) {
			medalRef = 2;

			medal.sprite = Resources.Load<Sprite> ("medaille fer");
            chestImg.sprite = Resources.Load<Sprite>("iron_close");
			chestShadow.sprite = Resources.Load<Sprite>("iron_close");
			nbrRewardsText.text = "" + 2;
        if (settings.challenge) { PlayerPrefs.SetInt("lastChallenge", 1); }
            Parameter[] Params = {
				  new Parameter("type", "iron"),
						new Parameter("level", LevelDataScript.idlevel)
                };
            FirebaseAnalytics.LogEvent("Medals", Params);
		} else {
			medalRef = 1;
			medal.sprite = Resources.Load<Sprite> ("medaille bois");
            chestImg.sprite = Resources.Load<Sprite>("wood_close");
			chestShadow.sprite = Resources.Load<Sprite>("wood_close");
			nbrRewardsText.text = "" + 1;
        if (settings.challenge) { PlayerPrefs.SetInt("lastChallenge", 0); }
            Parameter[] Params = {
                  new Parameter("type", "wood"),
                        new Parameter("level", LevelDataScript.idlevel)
                };
            FirebaseAnalytics.LogEvent("Medals", Params);
        }


		// A strictly faster time, or no saved record, counts as a new best. The record is saved
		// only outside challenge mode, but the best text and the new-record banner still show in
		// challenge mode.
		if (newTime < savTimeRecord || savTimeRecord == -1) {
			bestText.text = FormatTimeToText (newTime);

            if (!settings.challenge)
            {
                PlayerPrefs.SetFloat("best_record" + LevelDataScript.idlevel, newTime);
            }
			newRecordText.SetActive (true);
			wordBest.text = "";
			valueBest.text = "";
		} else {
			bestText.text = FormatTimeToText (savTimeRecord);
		}

        // Every finish time is submitted, not only new bests.
        if (googlePlay) //android only
            googlePlay.SubmitScore(LevelDataScript.idlevel, newTime);
		
		timerText.text = FormatTimeToText (newTime);

	}


	/// <summary>
	/// prepare text for display
	/// </summary>
	/// <returns>The time to text.</returns>
	/// <param name="time">Time.</param>
	string FormatTimeToText(float time){

		return (time.ToString ("F2") + LanguageScript.get_string (36)).ToUpper ();
		
	}

	/// <summary>
	/// Only hides the retry button.
	/// </summary>
	public void Retry(){
		buttonRetry.SetActive (false);
        
	}

	/// <summary>
	/// Logs a Share event, then opens the native Android share intent through EtceteraAndroid, with
	/// localized strings 123, 145 and 74 as its text parts.
	/// </summary>
	public void Share(){
        Parameter[] Params = {
                new Parameter("from", "level")
            };
        FirebaseAnalytics.LogEvent("Share", Params);
		EtceteraAndroid.shareWithNativeShareIntent(LanguageScript.GetLowerString(123) + " https://play.google.com/store/apps/details?id=com.zenvatragames.lilkraken", LanguageScript.GetLowerString(145), LanguageScript.GetLowerString(74), null);
	}

}
