/*
 * Trades gems for gold in the menu shop. buyGold takes the pack size and handles three of them:
 * 500 gold for 10 gems, 5000 for 80 and 50000 for 700, each logging its own emerald_gold event;
 * any other value does nothing. When gems are short, no gems are spent and the player is sent to
 * the gem shop through menuManager.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelShopScript : MonoBehaviour
{
    
    private GameSettingsScript settings;
    public MenuManagerScript menuManager;
    

    // Use this for initialization
    void Awake()
    {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
    }

    void Start()
    {
        
    }

    public void buyGold(int value)
    {
        if (value == 500)
        {
            if (settings.MyDiamond >= 10)
            {
                settings.MyDiamond -= 10;
                settings.MyGold += 500;
                Parameter[] Params = {
                  new Parameter("from", "gold")
                };
                FirebaseAnalytics.LogEvent("emerald_gold_low", Params);
            }
            else
            {
                menuManager.GoShopGems();
            }
        }

        if (value == 5000)
        {
            if (settings.MyDiamond >= 80)
            {
                settings.MyDiamond -= 80;
                settings.MyGold += 5000;
                Parameter[] Params = {
                  new Parameter("from", "gold")
                };
                FirebaseAnalytics.LogEvent("emerald_gold_medium", Params);
            }
            else
            {
                menuManager.GoShopGems();
            }
        }

        if (value == 50000)
        {
            if (settings.MyDiamond >= 700)
            {
                settings.MyDiamond -= 700;
                settings.MyGold += 50000;
                Parameter[] Params = {
                  new Parameter("from", "gold")
                };
                FirebaseAnalytics.LogEvent("emerald_gold_high", Params);
            }
            else
            {
                menuManager.GoShopGems();
            }
        }

        
    }
}
