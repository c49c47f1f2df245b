using UnityEngine;

/// <summary>
/// The player's saved counts: each property reads and writes PlayerPrefs under its own name, and
/// every change raises OnValueChange. One instance survives scene loads.
/// </summary>
public class GameSettingsScript : MonoBehaviour {

	public delegate void OnValueChangeDelegate();
	public static event OnValueChangeDelegate OnValueChange;

	/// <summary>The current run is a challenge.</summary>
	public bool challenge;
	public int lastLevel;
	/// <summary>Cards needed to level a bonus up from level n, at index n - 1.</summary>
	public int[] levelUpRef;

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

		levelUpRef = new int[BonusSettingsScript.maxLevel];
		levelUpRef[0] = 2;
		levelUpRef[1] = 4;
		levelUpRef[2] = 10;
		levelUpRef[3] = 20;
		levelUpRef[4] = 50;
		levelUpRef[5] = 100;
		levelUpRef[6] = 200;
		levelUpRef[7] = 300;
	}

	void Save(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		if(OnValueChange != null)
			OnValueChange();
	}

	public int MyDiamond {
		get { return PlayerPrefs.GetInt("MyDiamond", 0); }
		set { Save("MyDiamond", value); }
	}

	public int MyGold {
		get { return PlayerPrefs.GetInt("MyGold", 0); }
		set { Save("MyGold", value); }
	}

	public int MyLife {
		get { return PlayerPrefs.GetInt("MyLife", 10); }
		set {
			// Dropping from full starts the count toward the next life now, as LifeSettingsScript saves it.
			if(MyLife >= 10 && value < 10)
				PlayerPrefs.SetString("lifeValue", System.DateTime.Now.AddSeconds(900).ToBinary().ToString());
			Save("MyLife", value);
		}
	}

	public int MyShield {
		get { return PlayerPrefs.GetInt("MyShield", 0); }
		set { Save("MyShield", value); }
	}

	public int MySleep {
		get { return PlayerPrefs.GetInt("MySleep", 0); }
		set { Save("MySleep", value); }
	}

	public int MySpeed {
		get { return PlayerPrefs.GetInt("MySpeed", 0); }
		set { Save("MySpeed", value); }
	}

	public int MySeagull {
		get { return PlayerPrefs.GetInt("MySeagull", 0); }
		set { Save("MySeagull", value); }
	}

	public int MyTNT {
		get { return PlayerPrefs.GetInt("MyTNT", 0); }
		set { Save("MyTNT", value); }
	}

	public int MyNitro {
		get { return PlayerPrefs.GetInt("MyNitro", 0); }
		set { Save("MyNitro", value); }
	}

	public int MyLevelSeagull {
		get { return PlayerPrefs.GetInt("MyLevelSeagull", 1); }
		set { Save("MyLevelSeagull", value); }
	}

	public int MyLevelTNT {
		get { return PlayerPrefs.GetInt("MyLevelTNT", 1); }
		set { Save("MyLevelTNT", value); }
	}

	public int MyLevelNitro {
		get { return PlayerPrefs.GetInt("MyLevelNitro", 1); }
		set { Save("MyLevelNitro", value); }
	}

	public int MyMedalGold {
		get { return PlayerPrefs.GetInt("MyMedalGold", 0); }
		set { Save("MyMedalGold", value); }
	}

	public int MyStars {
		get { return PlayerPrefs.GetInt("MyStars", 0); }
		set { Save("MyStars", value); }
	}

	/// <summary>The glider cards held.</summary>
	public int GetCurrentSeagull() {
		return MySeagull;
	}

	/// <summary>The TNT cards held.</summary>
	public int GetCurrentTNT() {
		return MyTNT;
	}

	/// <summary>The nitro cards held.</summary>
	public int GetCurrentNitro() {
		return MyNitro;
	}
}
