/*
 * Drives the three in-run boost buttons: shield, sleep and speed. Awake finds the buttons, their
 * child images and labels by name, and mirrors the stock counts held in GameSettingsScript. A
 * click with stock left uses up one charge and triggers the effect on the shield, player or
 * enemies. It then greys the icon and logs a Firebase Analytics UseBoost event. Each boost fires
 * once until ResetBoost clears the activated flags, wakes enemies and pops the buttons back in. A
 * click with no stock opens the boost panel at that boost's index instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BoostScript : MonoBehaviour
{
    public ShieldPlayerScript shieldScript;

    private PanelBoostScript panelBoost;

    private Transform particlesTransform;

    private PlayerController playerController;
    private Transform transformPlayer;

    /// <summary>
    /// Enemies the sleep boost may disable; null entries and inactive objects are skipped.
    /// </summary>
    public GameObject[] Enemy;
    public Text shieldTxt;
    public Text monsterTxt;
    public Text speedTxt;

    public ParticleSystem particleActivateBoost;

    public Button buttonShield;
    public Button buttonSleep;
    public Button buttonSpeed;

    public Image iconShield;
    public Image iconSleep;
    public Image iconSpeed;

    public Material greyMaterial;

    /// <summary>
    /// Animators and plus markers share index order: 0 shield, 1 sleep, 2 speed, the same indices
    /// passed to panelBoost.Show.
    /// </summary>
    public Animator[] buttonAnim;

    public Image[] buttonPlus;

    /// <summary>
    /// Local copies of stock counts, refreshed from settings by RefreshValue.
    /// </summary>
    int nbrShield;
    int nbrRemoveMonster;
    int nbrSpeed;

    /// <summary>
    /// Set on use and cleared only by ResetBoost, limiting each boost to one use per reset.
    /// </summary>
    bool shieldActivated = false;
    bool monsterActivated = false;
    bool speedActivated = false;

    GameSettingsScript settings;
    
    private Animator GORemovedMonster;
    private Text TextRemovedMonster;
    
    void Awake ()
    {
        // Requires objects named GameSettings, Voulpy, Button_shield, Button_sleep, Button_speed,
        // Panel_boost and MonsterRemovedText to exist when Awake runs.
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

        nbrShield = settings.MyShield;
        nbrRemoveMonster = settings.MySleep;
        nbrSpeed = settings.MySpeed;
        playerController = GameObject.Find("Voulpy").GetComponent<PlayerController>();

        particlesTransform = particleActivateBoost.transform;
        transformPlayer = playerController.transform;

        // These lookups overwrite any inspector values for the buttons, and later lines overwrite
        // the animator, plus, icon and label fields too.
        buttonShield = GameObject.Find("Button_shield").GetComponent<Button>();
        buttonSleep = GameObject.Find("Button_sleep").GetComponent<Button>();
        buttonSpeed = GameObject.Find("Button_speed").GetComponent<Button>();
        
        panelBoost = GameObject.Find("Panel_boost").GetComponent<PanelBoostScript>();

        buttonShield.onClick.AddListener(() => ActivateShield());
        buttonSleep.onClick.AddListener(() => RemoveMonster());
        buttonSpeed.onClick.AddListener(() => ActivateSpeed());
        GORemovedMonster = GameObject.Find("MonsterRemovedText").GetComponent<Animator>();
        TextRemovedMonster = GORemovedMonster.GetComponent<Text>();
    
    	buttonAnim = new Animator[3];
    	buttonAnim[0] = buttonShield.GetComponent<Animator>();
    	buttonAnim[1] = buttonSleep.GetComponent<Animator>();
    	buttonAnim[2] = buttonSpeed.GetComponent<Animator>();
    
    	buttonPlus = new Image[3];
    	buttonPlus[0] = buttonShield.GetComponent<Transform>().FindChild("plus").GetComponent<Image>();
    	buttonPlus[1] = buttonSleep.GetComponent<Transform>().FindChild("plus").GetComponent<Image>();
    	buttonPlus[2] = buttonSpeed.GetComponent<Transform>().FindChild("plus").GetComponent<Image>();
    
    	iconShield = buttonShield.GetComponent<Transform>().FindChild("icon").GetComponent<Image>();
    	iconSleep = buttonSleep.GetComponent<Transform>().FindChild("icon").GetComponent<Image>();
    	iconSpeed = buttonSpeed.GetComponent<Transform>().FindChild("icon").GetComponent<Image>();
    
        shieldTxt = buttonShield.GetComponent<Transform>().FindChild("value").GetComponent<Text>();
        monsterTxt = buttonSleep.GetComponent<Transform>().FindChild("value").GetComponent<Text>();
        speedTxt = buttonSpeed.GetComponent<Transform>().FindChild("value").GetComponent<Text>();

        // Syncs labels and plus markers with the stock just read.
        RefreshValue();
    }
    
    /// <summary>
    /// Re-reads stock from settings, shows each plus marker only when its boost has zero stock, and
    /// writes the counts into the labels.
    /// </summary>
    public void RefreshValue()
    {
        nbrShield = settings.MyShield;
        nbrRemoveMonster = settings.MySleep;
        nbrSpeed = settings.MySpeed;

        if (nbrShield == 0)
            buttonPlus[0].enabled = true;
        else
            buttonPlus[0].enabled = false;

        if (nbrRemoveMonster == 0)
            buttonPlus[1].enabled = true;
        else
            buttonPlus[1].enabled = false;

        if (nbrSpeed == 0)
            buttonPlus[2].enabled = true;
        else
            buttonPlus[2].enabled = false;

        shieldTxt.text = string.Empty + nbrShield;
        monsterTxt.text = string.Empty + nbrRemoveMonster;
        speedTxt.text = string.Empty + nbrSpeed;
    }


    public void ActivateShield()
    {
        // With stock left but the shield already active, the click does nothing.
        if (nbrShield > 0 && !shieldActivated)
        {
            // Moves the shared particle effect slightly above the player before playing it.
            particlesTransform.position = transformPlayer.position + new Vector3(0, 0.21f, 0);
            particleActivateBoost.Play();

            shieldActivated = true;
            settings.MyShield--;
            shieldScript.ActiveShield();
            shieldTxt.text = string.Empty + nbrShield;
            iconShield.material = greyMaterial;
            // Re-reads the decremented stock so the label and plus marker match settings.
            RefreshValue();
            
            Firebase.Analytics.Parameter[] EventParam = {
				new Firebase.Analytics.Parameter("boost", "shield")};
			Firebase.Analytics.FirebaseAnalytics.LogEvent("UseBoost",EventParam);
        }
        else if (nbrShield <= 0)
        {
            // No shield stock, so open the boost panel at index 0.
            panelBoost.Show(0);
        }
    }

    public void ActivateSpeed()
    {
        if (nbrSpeed > 0 && !speedActivated)
        {
            particlesTransform.position = transformPlayer.position + new Vector3(0, 0.21f, 0);
            particleActivateBoost.Play();

            speedActivated = true;
            settings.MySpeed--;
            playerController.SpeedBoost();

            speedTxt.text = string.Empty + nbrSpeed;
            iconSpeed.material = greyMaterial;
            RefreshValue();
            
            Firebase.Analytics.Parameter[] EventParam = {
				new Firebase.Analytics.Parameter("boost", "speed")};
			Firebase.Analytics.FirebaseAnalytics.LogEvent("UseBoost",EventParam);
        }
        else if (nbrSpeed <= 0)
        {
            // No speed stock, so open the boost panel at index 2.
            panelBoost.Show(2);
        }        
    }
    
    public void RemoveMonster()
    {
        if (nbrRemoveMonster > 0 && !monsterActivated)
        {
            monsterActivated = true;
            settings.MySleep--;
            monsterTxt.text = string.Empty + nbrRemoveMonster;

            int nbrRemove = 0;
            int randomRemove = 0;

            // Each active enemy gets an independent 33% chance, from Random.Range 0 to 99 being
            // below 33, to receive DisableEnemy, so the removed count can be zero.
            for (int i = 0; i < Enemy.Length; i++)
            {
            	randomRemove = Random.Range(0, 100);
                if (randomRemove < 33 && Enemy[i] && Enemy[i].activeInHierarchy)
                {
                    nbrRemove++;
                    Enemy[i].BroadcastMessage("DisableEnemy");
                }
            }

            GORemovedMonster.Play("missionsCompleted");
            // Label shows the number of enemies put to sleep followed by localized string 31.
            TextRemovedMonster.text = nbrRemove + " " + LanguageScript.get_string(31);
            iconSleep.material = greyMaterial;
            RefreshValue();
            
            Firebase.Analytics.Parameter[] EventParam = {
				new Firebase.Analytics.Parameter("boost", "sleep")};
			Firebase.Analytics.FirebaseAnalytics.LogEvent("UseBoost",EventParam);
        }
        else if (nbrRemoveMonster <= 0)
        {
            // No sleep stock, so open the boost panel at index 1.
            panelBoost.Show(1);
        }      
    }
    
    /// <summary>
    /// Sends EnableEnemy to every non-null, active enemy, including ones that were never disabled.
    /// </summary>
    public void EnableMonster()
    {
        for (int i = 0; i < Enemy.Length; i++)
        {
            if (Enemy[i] && Enemy[i].activeInHierarchy)
            {
                Enemy[i].BroadcastMessage("EnableEnemy");
            }
        }
    }


    /// <summary>
    /// Stops a pending LatePop so the buttons are not re-enabled after being hidden.
    /// </summary>
    public void HideBoost()
    {
        StopCoroutine("LatePop");
        buttonShield.interactable = false;
        buttonSleep.interactable = false;
        buttonSpeed.interactable = false;
    }
    
    /// <summary>
    /// Re-enables the buttons one after another, the first after 1 s and the rest 0.2 s apart, each
    /// with a pop animation.
    /// </summary>
    IEnumerator LatePop()
    {
        yield return new WaitForSeconds(1f);
        buttonShield.interactable = true;
        buttonAnim[0].Play("popUpButton");
        
        yield return new WaitForSeconds(0.2f);
        buttonSleep.interactable = true;
        buttonAnim[1].Play("popUpButton");

        yield return new WaitForSeconds(0.2f);
        buttonSpeed.interactable = true;
        buttonAnim[2].Play("popUpButton");

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Started by name as tutoPop, so HideBoost's StopCoroutine("LatePop") does not stop it.
    /// </summary>
    public void ShowFromTuto()
    {
        StartCoroutine("tutoPop");
    }
    
    /// <summary>
    /// Like LatePop but with no initial delay and playing the tutoPop state.
    /// </summary>
    IEnumerator tutoPop()
    {
        buttonShield.interactable = true;
        buttonAnim[0].Play("tutoPop");

        yield return new WaitForSeconds(0.2f);
        buttonSleep.interactable = true;
        buttonAnim[1].Play("tutoPop");

        yield return new WaitForSeconds(0.2f);
        buttonSpeed.interactable = true;
        buttonAnim[2].Play("tutoPop");

        yield return new WaitForSeconds(0.2f);
    }

	/// <summary>
	/// Enables all buttons at once and sets their animators to Normal without any stagger.
	/// </summary>
	public void ShowBoost()
	{
        buttonShield.interactable = true;
        buttonAnim[0].Play("Normal");
        
        buttonSleep.interactable = true;
        buttonAnim[1].Play("Normal");
        
        buttonSpeed.interactable = true;
        buttonAnim[2].Play("Normal");
	}

    /// <summary>
    /// Clears the activation flags and grey icons, schedules the staggered button pop, then wakes
    /// enemies.
    /// </summary>
    public void ResetBoost()
    {
        monsterActivated = false;
        speedActivated = false;
        shieldActivated = false;

        iconShield.material = null;
        iconSleep.material = null;
        iconSpeed.material = null;

        StartCoroutine("LatePop");
        EnableMonster();
    }
}
