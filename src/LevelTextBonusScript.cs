/*
 * Shows a bonus's upgrade level as upper-case text, built from a localized string and the matching
 * level in the settings object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTextBonusScript : MonoBehaviour {

	public enum bonus {fly, tnt, nitro};
	public bonus currBonus;

	private GameSettingsScript settings;
	private Text myText;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		myText = GetComponent<Text>();
	}

	void OnEnable() {
		// Subscribing while enabled and refreshing at once keeps the text current with every
		// settings change.
		GameSettingsScript.OnValueChange += ChangeLevel;
		ChangeLevel();
	}

	void OnDisable() {
		// Unsubscribing on disable stops the static event from calling this component while
		// inactive.
		GameSettingsScript.OnValueChange -= ChangeLevel;
	}

	void Start () {
	}

	public void ChangeLevel() {
		if(currBonus == bonus.fly) {
			myText.text = (LanguageScript.get_string(7)+ " " + settings.MyLevelSeagull).ToUpper();
		}
		else if(currBonus == bonus.tnt) {
 			myText.text = (LanguageScript.get_string(7)+ " " + settings.MyLevelTNT).ToUpper();
		}
		else if(currBonus == bonus.nitro) {
			myText.text = (LanguageScript.get_string(7)+ " " + settings.MyLevelNitro).ToUpper();
		}
	}
}
