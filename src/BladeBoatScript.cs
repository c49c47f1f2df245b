/*
 * Spins a blade by playing one of two rotation animations, chosen by the inspector direction, at
 * the inspector speed.
 */
using UnityEngine;

public class BladeBoatScript : MonoBehaviour
{
    public enum direction
    {
        left, right
    }

    public direction dirRotate;

    private string animLeft = "bladeBoatRotate";
    private string animRight = "bladeRotateRight";

    public float speed = 1f;
    
    private Animator myAnimator;
    
    void Awake()
    {
        myAnimator = GetComponent<Animator>();
        // Speed is copied to the animator only here, so later changes to the field do not affect
        // playback.
        myAnimator.speed = speed;
    }
    
    void Start()
    {
        if (dirRotate == direction.left)
            myAnimator.Play(animLeft);
        else
            myAnimator.Play(animRight);
    }
    
    void Update()
    {
    }
}
