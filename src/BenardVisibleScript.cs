/*
 * Plays a delayed emergence and chat pop-up when this renderer becomes visible, and cancels them
 * with disappear and hide animations when it leaves every camera's view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BenardVisibleScript : MonoBehaviour
{
	public Animator myAnimator;
	public Animator imageAnim;

	public float delai = 1f;

	void Start () {}

	void OnBecameVisible() 
	{
		print("visible");
		// Stopping by name first keeps only one pending sequence when visibility toggles quickly.
		StopCoroutine("LateVisible");
		StartCoroutine("LateVisible");
	}
	
	IEnumerator LateVisible()
	{
		yield return new WaitForSeconds(3f);
		myAnimator.Play("Emergence");
		yield return new WaitForSeconds(1f);
		imageAnim.Play("popChat");
	}
	
	void OnBecameInvisible() 
	{
		print("INVI");
		StopCoroutine("LateVisible");
		myAnimator.Play("Disappearance");
		imageAnim.Play("hideChat");
	}
}
