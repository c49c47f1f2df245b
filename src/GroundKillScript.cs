using UnityEngine;

public class GroundKillScript : MonoBehaviour {
      
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other) {
        if (other.tag=="Player") {
            print ("DETECT PLAYER");
            other.GetComponent<PlayerController> ().ForceHit(this.transform.name);
        }

		// Independent of the player check: a layer 15 object carrying CrabeScript is killed too.
		if (other.gameObject.layer == 15 && other.GetComponent<CrabeScript> ()) {
			other.GetComponent<CrabeScript> ().DieFromElement ();
		}
    }
}
