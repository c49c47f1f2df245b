/*
 * Swings a hammer in a loop and hits the player it touches. Update starts Hit whenever canHit is
 * set; Hit clears the flag first, so only one cycle runs at a time. With speed 1 a cycle lasts 2.6
 * seconds: particles at 0.4, trail off at 0.6, recharge at 1.6, ready again at 2.6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HammerScript : MonoBehaviour {
	public Animator myAnimator;
	public ParticleSystem groundParticles;
	public TrailRenderer trail;
	public float speed=1;
	private bool canHit = true;

	// Use this for initialization
	void Start () {
		print (this.transform.name);
	}
	
	// Update is called once per frame
	void Update () {
		if (canHit) {
			StartCoroutine ("Hit");
		}
	}

	IEnumerator Hit(){
		
		canHit = false;
		trail.enabled = true;
		myAnimator.Play ("hit");
		myAnimator.SetBool ("recharge", false);

		yield return new WaitForSeconds (0.4f);
		groundParticles.Play ();

		yield return new WaitForSeconds (0.2f);
		trail.enabled = false;

		yield return new WaitForSeconds (1f);
		myAnimator.SetBool ("recharge", true);

		yield return new WaitForSeconds (speed);
		canHit = true;

	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			other.GetComponent<PlayerController> ().hit (true,this.transform.name);
		}
	}
}
