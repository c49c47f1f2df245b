/*
 * Holds per-level medal time thresholds set in the inspector, read by level number. Awake keeps
 * the first instance across scene loads and destroys any later copy, so one reference carries over
 * between menu and level scenes.
 */
using UnityEngine;

public class MedalReferenceScript : MonoBehaviour {

	public int[] level_1;
	public int[] level_2;
	public int[] level_3;
	public int[] level_4;
	public int[] level_5;
	public int[] level_6;
	public int[] level_7;
	public int[] level_8;
	public int[] level_9;
	public int[] level_10;
	public int[] level_11;
	public int[] level_12;
	public int[] level_13;
	public int[] level_14;
	public int[] level_15;
	public int[] level_16;

	private static bool exist = false;
	void Awake () {
		if(!exist) {
			exist = true;
			DontDestroyOnLoad(gameObject);
		}
		else {
			DestroyImmediate(gameObject);
			return;
		}
	}

	/// <summary>
	/// Returns the inspector array itself for levels 1 to 16 and null for any other number;
	/// MedalMenuScript reads entries 1 and 2 of it.
	/// </summary>
	public int[] GetTimer(int level) {
		if(level == 1) {
			return level_1;
		}
		else if(level == 2) {
			return level_2;
		}
		else if(level == 3) {
			return level_3;
		}
		else if(level == 4) {
			return level_4;
		}
		else if(level == 5) {
			return level_5;
		}
		else if(level == 6) {
			return level_6;
		}
		else if(level == 7) {
			return level_7;
		}
		else if(level == 8) {
			return level_8;
		}
		else if(level == 9) {
			return level_9;
		}
		else if(level == 10) {
			return level_10;
		}
		else if(level == 11) {
			return level_11;
		}
		else if(level == 12) {
			return level_12;
		}
		else if(level == 13) {
			return level_13;
		}
		else if(level == 14) {
			return level_14;
		}
		else if(level == 15) {
			return level_15;
		}
		else if(level == 16) {
			return level_16;
		}
		return null;
	}
}
