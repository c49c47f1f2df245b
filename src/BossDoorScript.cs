/*
 * Plays the door-opening animation whenever any collider enters this object's trigger, whatever
 * that collider is.
 */
using UnityEngine;

public class BossDoorScript : MonoBehaviour
{
    private Animator myAnimator;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    void Start ()
    {
    }

    void Update ()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        myAnimator.Play("BossDoorOpen");
    }
}
