/*
 * Acts as a level-ending button. The first player contact, while pushing is allowed, shows smoke,
 * plays the press animation and stops the level timer. It then calls EndLevel 0.4 s later through
 * Invoke.
 */
using UnityEngine;

public class ButtonStopScript : MonoBehaviour
{
    public Animator myAnimator;

    public MeshRenderer buttonMesh;

    public Material redMaterial;

    public GameObject goSmoke;

    private LevelDataScript levelData;
    
    private bool pushed = false;

    /// <summary>
    /// Starts true, so ChangeColor mainly swaps the material to red.
    /// </summary>
    private bool CanBePushed = true;

    void Awake()
    {
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
    }

    void Start ()
    {
    }

    public void ChangeColor()
    {
        CanBePushed = true;
        buttonMesh.material = redMaterial;
    }

    void OnTriggerEnter(Collider other)
    {

        if (!pushed && CanBePushed)
        {
            // Only colliders tagged Player press the button.
            if (other.tag == "Player")
            {
                goSmoke.SetActive(true);
                // Never cleared, so the button triggers only once.
                pushed = true;
                myAnimator.Play("button_anim");
                levelData.StopTimer();
                Invoke("LateEnd", 0.4f);
            }
        }
    }

    void LateEnd()
    {
        levelData.EndLevel();
    }
}
