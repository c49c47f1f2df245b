using UnityEngine;

/// <summary>
/// Challenge time thresholds per level, beside MedalReferenceScript and indexed like its own:
/// [1] iron, [2] gold.
/// </summary>
public class ChallengeReferenceScript : MonoBehaviour {

	[System.Serializable]
	public class Timer {
		public int[] time;
	}

	/// <summary>levels[0] is level 1.</summary>
	public Timer[] levels;

	public int[] GetTimer(int level) {
		return levels[level - 1].time;
	}
}
