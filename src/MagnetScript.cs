/*
 * While the player is inside this trigger and falling in the air, pulls the player's position
 * toward this object each physics step by a Lerp fraction of deltaTime times speed.
 */
using UnityEngine;

public class MagnetScript : MonoBehaviour {

	public CharacterController player;
	public bool inside;
	public float speed;
	private Transform playerTransform;
	private Transform myTransform;

	void Awake () {
		if(GameObject.Find("Voulpy")) {
			player = GameObject.Find("Voulpy").GetComponent<CharacterController>();
			playerTransform = player.GetComponent<Transform>();
		}
		myTransform = GetComponent<Transform>();
	}

	void Start () {
	}

	void FixedUpdate() {
		if(!inside)
			return;

		if(!player.isGrounded && player.velocity.y < 0) {
			playerTransform.position = Vector3.Lerp(player.transform.position, myTransform.position, Time.deltaTime * speed);
		}
		else {
			// Landing or moving upward ends the pull until a collider enters the trigger again.
			inside = false;
		}
	}

	void OnTriggerEnter (Collider other) {
		inside = true;
	}

	void OnTriggerExit (Collider other) {
		inside = false;
	}
}
