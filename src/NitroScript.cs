using UnityEngine;

/// <summary>
/// Nitro bonus: runs at the nitro's speed for its duration, then the level drops it and hides its
/// reward.
/// </summary>
public class NitroScript : MonoBehaviour {

	public float speed;
	private LevelDataScript levelData;
	private BonusSettingsScript bonusSettings;

	void Awake () {
		levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
		bonusSettings = GameObject.Find("BonusSettings").GetComponent<BonusSettingsScript>();
	}

	public void GetNitro () {
		speed = bonusSettings.GetCurrSpeed(BonusSettingsScript.bonus.nitro);
		CancelInvoke();
		Invoke("EndNitro", bonusSettings.GetCurrDuration(BonusSettingsScript.bonus.nitro));
	}

	void EndNitro () {
		levelData.RemoveNitro();
		levelData.NitroReward.SetActive(false);
	}

	/// <summary>
	/// The player died: the nitro ends at once.
	/// </summary>
	public void Reset () {
		CancelInvoke();
		EndNitro();
	}
}
