using UnityEngine;

/// <summary>
/// Counts the level's loot and kills toward its three missions, saving the progress as it goes,
/// and settles them at the end of the run.
/// </summary>
public class MissionsLevelScript : MonoBehaviour {

	/// <summary>1 for each of the three missions that is done; a mission done once stays done.</summary>
	public int[] missionsValided;

	private MissionsDataScript missionsData;
	private GameSettingsScript settings;
	private int level;

	void Awake () {
		missionsData = GameObject.Find("MissionsData").GetComponent<MissionsDataScript>();
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		// The scene-set field: LevelDataScript.idlevel may not be set yet, as Awake follows
		// creation order.
		level = GameObject.Find("LevelData").GetComponent<LevelDataScript>().level;

		missionsValided = new int[3];
		for (int i = 0; i < 3; i++) {
			if(missionsData.IsDone(i, level))
				missionsValided[i] = 1;
		}
	}

	public void MonsterDead() {
		Increase(MissionsDataScript.mission.monster, 1);
	}

	public void MonsterDeadElement() {
		Increase(MissionsDataScript.mission.monsterElement, 1);
	}

	public void MonsterTNTDead() {
		Increase(MissionsDataScript.mission.monsterTNT, 1);
	}

	public void IncreaseBox() {
		Increase(MissionsDataScript.mission.box, 1);
	}

	public void FindSecretArea() {
		Increase(MissionsDataScript.mission.secretArea, 1);
	}

	public void IncreaseCircle() {
		Increase(MissionsDataScript.mission.circle, 1);
	}

	public void IncreaseGold(int value) {
		Increase(MissionsDataScript.mission.gold, value);
	}

	public void IncreaseNitroGold() {
		Increase(MissionsDataScript.mission.nitroGold, 1);
	}

	/// <summary>
	/// Adds value to the saved progress of each of this level's missions of that kind.
	/// </summary>
	void Increase(MissionsDataScript.mission kind, int value) {
		for (int i = 0; i < 3; i++) {
			int[] mission = missionsData.GetBackMission(i, level);
			if(mission[0] == (int)kind)
				missionsData.SaveProgress(i, level, mission[2] + value);
		}
	}

	/// <summary>
	/// Each mission not yet done whose progress reached its target becomes done and gives a star.
	/// </summary>
	public void CheckAtEnd() {
		for (int i = 0; i < 3; i++) {
			int[] mission = missionsData.GetBackMission(i, level);
			if(missionsValided[i] == 0 && mission[2] >= mission[1]) {
				missionsValided[i] = 1;
				missionsData.SaveDone(i, level);
				settings.MyStars++;
			}
		}
	}
}
