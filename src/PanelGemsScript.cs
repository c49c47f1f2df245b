/*
 * Shows and hides a pop-up: Show restarts the popUpPanelUpgrade animation from its first frame and
 * activates mainGO. Close, which is subscribed to PanelManagerScript.OnEscape from Awake until
 * OnDestroy, deactivates it.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelGemsScript : MonoBehaviour
{

    public GameObject mainGO;
    private Animator myAnimator;
    // Use this for initialization
    void Awake()
    {
        myAnimator = mainGO.GetComponent<Animator>();
        PanelManagerScript.OnEscape += new PanelManagerScript.CloseAll(Close);
    }

    void Start()
    {

    }

    private void OnDestroy()
    {
        PanelManagerScript.OnEscape -= new PanelManagerScript.CloseAll(Close);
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
}
