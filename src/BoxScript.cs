using UnityEngine;

/// <summary>
/// A breakable box: a TNT blast breaks it and counts it for the missions.
/// </summary>
public class BoxScript : MonoBehaviour {

	private LevelDataScript levelData;

	void Awake () {
		levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
	}

	void Explode () {
		levelData.BoxExplode();
		gameObject.SetActive(false);
	}
}
