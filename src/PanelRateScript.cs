/*
 * Asks the player to rate the app. Start fills the text from localized string 126, and Show opens
 * the pop-up and stores rateLater as 0. Later, also run on Escape through
 * PanelManagerScript.OnEscape, stores 1 and hides the pop-up. Rate opens a market: page and hides
 * the pop-up without touching the flag.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelRateScript : MonoBehaviour
{
    public GameObject mainGO;
    public Text description;
    private Animator myAnimator;

    void Awake()
    {
        myAnimator = mainGO.GetComponent<Animator>();
    }

    void Start()
    {
        description.text = LanguageScript.get_string(126);
        PanelManagerScript.OnEscape += new PanelManagerScript.CloseAll(Later);
    }

    private void OnDestroy()
    {
        PanelManagerScript.OnEscape -= new PanelManagerScript.CloseAll(Later);
    }

    public void Show()
    {
        myAnimator.Play("popUpPanelUpgrade", 0, 0f);
        mainGO.SetActive(true);
        PlayerPrefs.SetInt("rateLater", 0);
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.zenvatragames.lilkraken");
        Close();
    }

    public void Later()
    {
        PlayerPrefs.SetInt("rateLater", 1);
        mainGO.SetActive(false);
    }

    public void Close()
    {
        mainGO.SetActive(false);
    }

    public void CloseAppli()
    {
        Application.Quit();
    }
}
