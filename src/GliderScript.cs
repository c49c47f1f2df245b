using UnityEngine;

/// <summary>
/// Glider bonus: flies at the glider's speed for its duration, then the level drops it.
/// </summary>
public class GliderScript : MonoBehaviour {

	public float speed;
	private LevelDataScript levelData;
	private BonusSettingsScript bonusSettings;

	void Awake () {
		levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
		bonusSettings = GameObject.Find("BonusSettings").GetComponent<BonusSettingsScript>();
	}

	public void GetGlider () {
		speed = bonusSettings.GetCurrSpeed(BonusSettingsScript.bonus.fly);
		CancelInvoke();
		Invoke("EndGlider", bonusSettings.GetCurrDuration(BonusSettingsScript.bonus.fly));
	}

	void EndGlider () {
		levelData.RemovePlaneur();
	}

	/// <summary>
	/// The player died: the glider ends at once.
	/// </summary>
	public void Reset () {
		CancelInvoke();
		EndGlider();
	}
}
