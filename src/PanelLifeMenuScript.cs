/*
 * Offers ten lives for 12 gems from the menu. Show restarts the pop-up animation and colors the
 * price, and Buy either spends the gems or, when they are short, sends the player to the gem shop
 * through menuManager. Close, subscribed to PanelManagerScript.OnEscape from Start until
 * OnDestroy, hides the panel.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelLifeMenuScript : MonoBehaviour
{

    public Text textPrice;
    public GameObject mainGO;
    public Color redColor;
    private GameSettingsScript settings;
    private Animator myAnimator;
    public MenuManagerScript menuManager;
    // Use this for initialization
    void Awake()
    {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        myAnimator = mainGO.GetComponent<Animator>();
    }

    void Start()
    {
        PanelManagerScript.OnEscape += new PanelManagerScript.CloseAll(Close);
    }

    private void OnDestroy()
    {
        PanelManagerScript.OnEscape -= new PanelManagerScript.CloseAll(Close);
    }

    public void Show()
    {
        myAnimator.Play("popUpPanelUpgrade", 0, 0f);

        // Price turns red when gems are short.
        textPrice.color = Color.white;
        if (settings.MyDiamond < 12)
        {
            textPrice.color = redColor;
        }
        mainGO.SetActive(true);
    }

    public void Close()
    {
        mainGO.SetActive(false);
    }

    public void Buy()
    {
        // A purchase takes exactly 12 gems for 10 lives and logs emerald_life with from=menu; with
        // 11 or fewer gems, nothing is spent.
        if (settings.MyDiamond >= 12)
        {
            textPrice.color = redColor;
            settings.MyDiamond -= 12;
            settings.MyLife += 10;
            Close();
            Parameter[] Params = {
                  new Parameter("from", "menu")
            };
            FirebaseAnalytics.LogEvent("emerald_life", Params);
        }
        else
        {
            menuManager.GoShopGems();
            Close();
        }
    }
}
