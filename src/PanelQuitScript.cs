/*
 * Confirms quitting the app. Every Escape press runs Show, which restarts the pop-up animation and
 * activates mainGO; Close hides it again, and CloseAppli calls Application.Quit.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelQuitScript : MonoBehaviour
{

    public GameObject mainGO;
    private Animator myAnimator;
    // Use this for initialization
    void Awake()
    {
        myAnimator = mainGO.GetComponent<Animator>();
    }

    void Start()
    {
        
    }

    public void Show()
    {
        myAnimator.Play("popUpPanelUpgrade", 0, 0f);
        mainGO.SetActive(true);

    }

    public void Close()
    {
        mainGO.SetActive(false);
    }

    public void CloseAppli()
    {
        Application.Quit();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Show();
        }
    }
}
