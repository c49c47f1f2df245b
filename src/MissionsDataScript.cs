using UnityEngine;

/// <summary>
/// The three missions of each level (kind and target) and their saved progress. One instance
/// survives scene loads.
/// </summary>
public class MissionsDataScript : MonoBehaviour {

	/// <summary>The mission kinds; the value indexes textMissions.</summary>
	public enum mission {monster, monsterElement, monsterTNT, box, secretArea, circle, gold, nitroGold}

	/// <summary>Text of each mission kind, in the order of the enum.</summary>
	public string[] textMissions;

	private int[,] kinds;
	private int[,] targets;

	static bool exist = false;

	void Awake () {
		if(!exist) {
			exist = true;
			DontDestroyOnLoad(this);
		}
		else {
			DestroyImmediate(gameObject);
			return;
		}

		kinds = new int[16, 3];
		targets = new int[16, 3];
		Define(1, mission.gold, 20, mission.circle, 3, mission.box, 2);
		Define(2, mission.gold, 30, mission.monster, 3, mission.secretArea, 1);
		Define(3, mission.circle, 5, mission.box, 4, mission.monster, 5);
		Define(4, mission.gold, 40, mission.monsterElement, 2, mission.secretArea, 1);
		Define(5, mission.monsterTNT, 2, mission.gold, 50, mission.circle, 6);
		Define(6, mission.box, 6, mission.secretArea, 2, mission.nitroGold, 10);
		Define(7, mission.monster, 8, mission.monsterTNT, 3, mission.gold, 60);
		Define(8, mission.monsterElement, 3, mission.circle, 8, mission.secretArea, 2);
		Define(9, mission.gold, 70, mission.box, 8, mission.nitroGold, 15);
		Define(10, mission.monster, 10, mission.secretArea, 2, mission.circle, 10);
		Define(11, mission.monsterTNT, 5, mission.gold, 80, mission.monsterElement, 4);
		Define(12, mission.nitroGold, 20, mission.box, 10, mission.secretArea, 3);
		Define(13, mission.gold, 90, mission.monster, 12, mission.circle, 12);
		Define(14, mission.monsterTNT, 6, mission.secretArea, 3, mission.nitroGold, 25);
		Define(15, mission.monsterElement, 5, mission.box, 12, mission.gold, 100);
		Define(16, mission.monster, 15, mission.circle, 15, mission.secretArea, 3);
	}

	/// <summary>Sets the kind and target of a level's three missions, slot 0 first.</summary>
	void Define(int level, mission kind0, int target0, mission kind1, int target1, mission kind2, int target2) {
		kinds[level - 1, 0] = (int)kind0;
		targets[level - 1, 0] = target0;
		kinds[level - 1, 1] = (int)kind1;
		targets[level - 1, 1] = target1;
		kinds[level - 1, 2] = (int)kind2;
		targets[level - 1, 2] = target2;
	}

	/// <summary>
	/// {kind, target, saved progress} of mission slot 0..2 of level 1..16.
	/// </summary>
	public int[] GetBackMission(int slot, int level) {
		return new int[] {kinds[level - 1, slot], targets[level - 1, slot], PlayerPrefs.GetInt("mission_" + level + "_" + slot, 0)};
	}

	public void SaveProgress(int slot, int level, int progress) {
		PlayerPrefs.SetInt("mission_" + level + "_" + slot, progress);
	}

	public bool IsDone(int slot, int level) {
		return PlayerPrefs.GetInt("missionDone_" + level + "_" + slot, 0) == 1;
	}

	public void SaveDone(int slot, int level) {
		PlayerPrefs.SetInt("missionDone_" + level + "_" + slot, 1);
	}
}
