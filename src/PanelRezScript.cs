/*
 * Offers a revive when the player dies mid-level. Show either schedules the pop-up after 0.65 s
 * or, when the level timer is not running, confirms the death at once. While the offer is shown, a
 * 3 s Invoke of Hide confirms the death, unless RezMe, paid with 7 gems or a free revive, cancels
 * it and revives the player at the nearest respawn point. The static isShow marks whether the
 * offer is open.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelRezScript : MonoBehaviour
{

    public GameObject mainGO;
    public Image circle;
    public GameObject priceGO;
    public GameObject freeGO;
    public PanelGemsScript panelGems;
    public Animator animatorCircle;
    float currSize = 1f;
    float animationTime;
    Animator myAnimator;
    public static bool isShow = false;

    LevelDataScript levelData;
    PlayerController playerController;
    Transform PlayerTransform;

    public MeshRenderer[] meshRenderer;
    public Transform[] allRespawn;

    GameSettingsScript settings;
    bool freeRez;

    // Use this for initialization
    void Awake()
    {
        myAnimator = mainGO.GetComponent<Animator>();
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        playerController = GameObject.Find("Voulpy").GetComponent<PlayerController>();
        PlayerTransform = playerController.transform;
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        // The respawn points are the transforms of every MeshRenderer under AllRespawn, collected
        // once here.
        meshRenderer = GameObject.Find("AllRespawn").GetComponentsInChildren<MeshRenderer>();
        allRespawn = new Transform[meshRenderer.Length];

        for (int i = 0; i < meshRenderer.Length ; i++)
        {
            allRespawn[i] = meshRenderer[i].transform;
        }

        // freeRez is read from PlayerPrefs only here and is cleared only in memory by RezMe, so
        // each instance offers at most one free revive.
        if (PlayerPrefs.GetInt("freeRez", 1) == 1){ // at true free rez everydays
            freeRez = true;
        }
    }

    void Start()
    {
        myAnimator.Play("hidePanel", 0, 0f);
    }

    public void Show()
    {
        // A death outside a running level, or with GetTime at 0 or less, skips the offer.
        if (levelData.TimerStart && levelData.GetTime() > 0) // level is start ?
        {
            isShow = true;
            Invoke("LateShow", 0.65f);
        }
        else
        {
            levelData.ValidDeath();
            playerController.FasterRez();
        }
    }

    void LateShow()
    {

        animatorCircle.enabled = true;
        animatorCircle.Play("turnCircle", 0, 0f);
        myAnimator.Play("popUpPanelUpgrade", 0, 0f);
        currSize = 1f;
        animationTime = 0f;
        // Hide runs after 3 s unless CancelInvoke in RezMe runs first.
        Invoke("Hide", 3f);

        if (freeRez)
        {
            priceGO.SetActive(false);
            freeGO.SetActive(true);
        }
        else
        {
            priceGO.SetActive(true);
            freeGO.SetActive(false);
        }
    }

    public void RezMe()
    {
        // The free revive is used before gems: with freeRez set, nothing is charged and only the
        // Rez event is logged.
        if (settings.MyDiamond >= 7 || freeRez)
        {

            if (!freeRez)
            {
                settings.MyDiamond -= 7;
                Parameter[] Params = {
                new Parameter("level", "" + LevelDataScript.idlevel )
            };
                FirebaseAnalytics.LogEvent("emerald_rez", Params);
            }
            freeRez = false;

            CancelInvoke();
            myAnimator.Play("hidePanel", 0, 0f);
            isShow = false;

            playerController.ForceRez(FindNearest());
            Parameter[] Params2 = {
                new Parameter("level", "" + LevelDataScript.idlevel)
            };
            FirebaseAnalytics.LogEvent("Rez", Params2);
        }
        else
        {
            panelGems.Show();
        }
    }

    /// <summary>
    /// A linear scan with -1 marking that no point has been seen yet. Ties keep the earlier point,
    /// and with no respawn points it returns Vector3.zero; distances 5, 3, 3 pick the second point.
    /// </summary>
    Vector3 FindNearest(){
        Vector3 nearest = Vector3.zero;
        float dist;
        float nearestDist = -1f;

        for (int i = 0; i < allRespawn.Length; i++)
        {
            dist = (allRespawn[i].position - PlayerTransform.position).magnitude ;
            if ((nearestDist < 0) || nearestDist > dist){
                
                nearestDist = dist;
                nearest = allRespawn[i].position;
            }
        }
        return nearest;
    }

    public void Hide()
    {

        // The isShow guard makes Hide do nothing after RezMe or on a repeated call.
        if (!isShow)
        {
            return;
        }
        animatorCircle.enabled = false;
        isShow = false;
        myAnimator.Play("hidePanel", 0, 0f);
        levelData.ValidDeath();
    }
}
