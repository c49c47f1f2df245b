using UnityEngine;

/// <summary>
/// A bonus pick-up: the player touching it gets the bonus and the pick-up hides until Reset.
/// </summary>
public class ActivateBonusScript : MonoBehaviour {

	public enum bonus {flying, grounder, nitro}

	public bonus currBonus;
	private LevelDataScript levelData;

	void Awake () {
		levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			levelData.GetBonus(currBonus);
			gameObject.SetActive(false);
		}
	}

	public void Reset () {
		gameObject.SetActive(true);
	}
}
