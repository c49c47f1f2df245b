using UnityEngine;

/// <summary>
/// A crab monster. It dies from the level's elements or a TNT blast, and the sleep boost puts it
/// to sleep until the next attempt.
/// </summary>
public class CrabeScript : MonoBehaviour {

	/// <summary>
	/// Asleep: coming on screen does not wake it.
	/// </summary>
	public bool disabled;
	private LevelDataScript levelData;

	void Awake () {
		levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
	}

	public void DieFromElement () {
		levelData.MonsterDeadElement();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// TNT blast; GrounderScript has already counted it.
	/// </summary>
	void DieBonus () {
		gameObject.SetActive(false);
	}

	void DisableEnemy () {
		disabled = true;
		enabled = false;
	}

	void EnableEnemy () {
		disabled = false;
		enabled = true;
	}
}
