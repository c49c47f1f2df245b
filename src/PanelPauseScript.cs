/*
 * Runs the in-level pause panel. Escape or a Show call freezes the game with Time.timeScale 0,
 * sets PanelManagerScript.open, pauses levelData, shows the boost and fills mission progress and
 * stars, and Close undoes each of these steps. Start writes the level's target time, taken from
 * the challenge table in challenge mode, where the missions block is hidden.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelPauseScript : MonoBehaviour
{

    public GameObject mainGO;
    public Text timeSec;
    public Text[] missionsStr;
    public Image[] stars;
    public GameObject loadingGO;
    public GameObject missionsGO;
    private MedalReferenceScript medalReference;
    private MissionsLevelScript missions;
    private Animator myAnimator;
    private MissionsDataScript missionsData;
    private LevelDataScript levelData;
    private BoostScript boostScript;
    private GameSettingsScript settings;
    private ChallengeReferenceScript challengeReference;
    // Use this for initialization
    void Awake()
    {
        medalReference = GameObject.Find("MedalReference").GetComponent<MedalReferenceScript>();
        missionsData = GameObject.Find("MissionsData").GetComponent<MissionsDataScript>();
        challengeReference = GameObject.Find("MedalReference").GetComponent<ChallengeReferenceScript>();
        missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        boostScript = GameObject.Find("Boost").GetComponent<BoostScript>();
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        myAnimator = mainGO.GetComponent<Animator>();
    }

    void Start()
    {
        // Index 2 is the same value PanelEndScript uses as the gold-medal limit, shown with
        // localized string 36 in lower case.
        timeSec.text = medalReference.GetTimer(LevelDataScript.idlevel)[2] + LanguageScript.get_string(36).ToLower();
        if (settings.challenge)
        {
            timeSec.text = challengeReference.GetTimer(LevelDataScript.idlevel)[2] + LanguageScript.get_string(36).ToLower();
            missionsGO.SetActive(false);
        }
    }

    public void Close()
    {
        // The boost is hidden again only once levelData.TimerStart is set.
        PanelManagerScript.open = false;
        mainGO.SetActive(false);
        Time.timeScale = 1;
        levelData.Pause(false);
        if (levelData.TimerStart)
        {
            boostScript.HideBoost();
        }
    }

    public void Show()
    {
        // PanelManagerScript.open tells Update that the next Escape should close the panel.
        PanelManagerScript.open = true;
        mainGO.SetActive(true);
        DefineTextMissions();
        myAnimator.Play("popUpPanelUpgrade", 0, 0f);
        Time.timeScale = 0;
        levelData.Pause(true);
        boostScript.ShowBoost();
    }

    /// <summary>
    /// Restores normal time before loading scene 0, since Time.timeScale is global and would
    /// otherwise stay at 0 after the pause.
    /// </summary>
    public void GoMenu()
    {
        levelData.GoBackFromPause();
        Time.timeScale = 1;
        loadingGO.SetActive(true);// load ecran
        SceneManager.LoadScene(0);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            
            // Escape does nothing once the level is finished. Otherwise it opens the panel when
            // the panel is hidden and the open flag is clear, and it closes the panel whenever the
            // flag is set.
            if (levelData.levelFinish)
            {
                return;
            }

            if (!mainGO.activeInHierarchy && !PanelManagerScript.open)
            {
                Show();
            }
            else if (PanelManagerScript.open)
            {
                Close();
            }
        }
    }

    void LateMenu()
    {

    }

    /// <summary>
    /// Builds the same mission text as the results panel, plus the star image for each mission
    /// marked 1; stars not marked keep their current sprite.
    /// </summary>
    void DefineTextMissions()
    {
        int idMission1Here = missionsData.GetBackMission(0, LevelDataScript.idlevel)[0];
        int idMission2Here = missionsData.GetBackMission(1, LevelDataScript.idlevel)[0];
        int idMission3Here = missionsData.GetBackMission(2, LevelDataScript.idlevel)[0];

        int maxMission1 = missionsData.GetBackMission(0, LevelDataScript.idlevel)[1];
        int maxMission2 = missionsData.GetBackMission(1, LevelDataScript.idlevel)[1];
        int maxMission3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[1];

        int validMission1 = missionsData.GetBackMission(0, LevelDataScript.idlevel)[2];
        int validMission2 = missionsData.GetBackMission(1, LevelDataScript.idlevel)[2];
        int validMission3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[2];
        if (missions.missionsValided[0] == 1)
        {
            validMission1 = maxMission1;
            stars[0].sprite = Resources.Load<Sprite>("stars");

        }
        if (missions.missionsValided[1] == 1)
        {
            validMission2 = maxMission2;
            stars[1].sprite = Resources.Load<Sprite>("stars");
        }
        if (missions.missionsValided[2] == 1)
        {
            validMission3 = maxMission3;
            stars[2].sprite = Resources.Load<Sprite>("stars");
        }

        missionsStr[0].text = missionsData.textMissions[idMission1Here] + "  " + validMission1 + "/" + maxMission1;

        missionsStr[1].text = missionsData.textMissions[idMission2Here] + "  " + validMission2 + "/" + maxMission2;

        missionsStr[2].text = missionsData.textMissions[idMission3Here] + "  " + validMission3 + "/" + maxMission3;

        missionsStr[0].text =  missionsStr[0].text.ToUpper();
        missionsStr[1].text = missionsStr[1].text.ToUpper();
        missionsStr[2].text = missionsStr[2].text.ToUpper();
    }
}
