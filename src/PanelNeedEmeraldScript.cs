/*
 * Lets the player cover missing gold with emeralds. ActivatePopEmerald opens the pop-up, keeps the
 * requesting GameObject and the gold amount, and sets the price. UseEmerald then either converts
 * emeralds to gold and sends the sender GetBackInfo, or opens the gem shop and sends it
 * ClosePanel. Close is also bound to Escape through PanelManagerScript.OnEscape.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelNeedEmeraldScript : MonoBehaviour
{

    public GameObject popUp;
    public Text valueEmerald;
    public Color colorRed;
    private Animator myAnimator;
    private int savEmerald;
    private int newGold;
    private GameSettingsScript settings;
    private GameObject saveSender;
    private MenuManagerScript menuManager;
    // Use this for initialization
    void Awake()
    {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        menuManager = GameObject.Find("MenuManager").GetComponent<MenuManagerScript>();
        myAnimator = popUp.GetComponent<Animator>();
    }

    void Start()
    {
        PanelManagerScript.OnEscape += new PanelManagerScript.CloseAll(Close);
    }

    private void OnDestroy()
    {
        PanelManagerScript.OnEscape -= new PanelManagerScript.CloseAll(Close);
    }

    public void ActivatePopEmerald(int gold, GameObject sender)
    {
        popUp.SetActive(true); myAnimator.Play("popUpPanelUpgrade", 0, 0f);
        saveSender = sender;
        // The price is gold * 10 / 500 with integer division, and never less than 2: 1000 gold
        // costs 20, while 60 gold gives 1, which is raised to 2.
        savEmerald = (gold * 10) / 500;
        newGold = gold;
        if (savEmerald < 2)
        {
            savEmerald = 2;
        }
        valueEmerald.text = "" + savEmerald;
        if (settings.MyDiamond < savEmerald)
        {
            valueEmerald.color = colorRed;
        }
        else
        {
            valueEmerald.color = Color.white;
        }
    }

    public void Close()
    {
        popUp.SetActive(false);
    }

    public void UseEmerald()
    {
        // The full gold amount passed to ActivatePopEmerald is added to MyGold.
        if (settings.MyDiamond >= savEmerald)
        {
            settings.MyDiamond -= savEmerald;
            settings.MyGold += newGold;
            Close();
            saveSender.SendMessage("GetBackInfo");
            Parameter[] Params = {
                  new Parameter("from", "panelNeed")
            };
            FirebaseAnalytics.LogEvent("emerald_need", Params);
        }
        else
        {
            menuManager.GoShopGems();
            Close();
            saveSender.SendMessage("ClosePanel");
        }
    }
}
