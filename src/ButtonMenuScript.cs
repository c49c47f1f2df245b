/*
 * Toggles a menu tab button between popped and idle looks by cross-fading animator states and
 * swapping the background colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMenuScript : MonoBehaviour
{
    public Image background;

    /// <summary>
    /// Index 0 is used by Reset and index 1 by Show, so at least two entries are needed.
    /// </summary>
    public Color[] color;

    private Animator myAnimator;

    private Vector3 posIcon;
    private Vector3 posText;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    void Start()
    {
    }

    void Update()
    {

    }

    public void Show()
    {
        myAnimator.CrossFade("buttonOngletPop", 0.2f);
        background.color = color[1];
    }

    public void Reset()
    {
        // The cross-fade is skipped while this component is disabled, but the colour still resets.
        if (this.enabled)
        {
            myAnimator.CrossFade("buttonOngletIdle", 0.2f);
        }
        background.color = color[0];
    }
}
