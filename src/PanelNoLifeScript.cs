/*
 * Handles running out of lives during a level. Open logs EmptyLife, restarts the fakeTimer
 * countdown text and colors the 12-gem price. BuyLife trades 12 gems for 10 lives or opens
 * panelGems, and GoMenu returns to scene 0 behind a loading screen.
 */
using Firebase.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelNoLifeScript : MonoBehaviour
{

    public Text timer;
    public Text priceButton;
    public GameObject mainGO;
    public Color colorRed;
    public GameObject loadingGO;
    private GameSettingsScript settings;
    public PanelGemsScript panelGems;
    string fake = "14:";
    int second = 59;
    // Use this for initialization
    void Awake()
    {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
    }

    void Start()
    {
        
    }

    public void Open()
    {
        Parameter[] Params = {
                new Parameter("level", LevelDataScript.idlevel)
            };
        FirebaseAnalytics.LogEvent("EmptyLife", Params);
        // Stopping by name first keeps a single self-restarting fakeTimer chain. Resetting second
        // after the start still works, because the coroutine waits one second before its first
        // read.
        StopCoroutine("fakeTimer");
        StartCoroutine("fakeTimer");
        second = 59;

        if (settings.MyDiamond < 12)
        {
            priceButton.color = colorRed;
        }
        else
        {
            priceButton.color = Color.white;
        }
        mainGO.SetActive(true);
    }

    public void BuyLife()
    {
        if (settings.MyDiamond >= 12)
        {
            settings.MyDiamond -= 12;
            settings.MyLife += 10;
            mainGO.SetActive(false);
            Parameter[] Params = {
                  new Parameter("from", "game")
            };
            FirebaseAnalytics.LogEvent("emerald_life", Params);
        }
        else
        {
            panelGems.Show();
        }
    }

    public void GoMenu()
    {
        // timeScale is restored before Invoke, whose delay runs on scaled time and would never
        // elapse at 0.
        Time.timeScale = 1;
        loadingGO.SetActive(true);// load ecran
        Invoke("LateMenu", 0.1f);

    }

    public void LateMenu()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Every second it writes the fixed prefix plus second as two digits, counting 59 down to 00
    /// and wrapping, then starts a new copy of itself.
    /// </summary>
    IEnumerator fakeTimer()
    {
        yield return new WaitForSeconds(1f);
        timer.text = fake + second.ToString("00");
        second--;
        if (second < 0)
        {
            second = 59;
        }
        StartCoroutine("fakeTimer");
    }
}
