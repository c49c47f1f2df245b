using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelStartScript : MonoBehaviour
{
    public Animator goPanel;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void ClosePanel()
    {
        // Plays the exit animation only; the panel's deactivation rests on the animation.
        goPanel.Play("PanelStartGoOut");
    }
}
