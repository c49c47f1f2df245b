using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Challenge tab: shows the medal of the last challenge run.
/// </summary>
public class PanelChallengeScript : MonoBehaviour {

	public Image medal;

	/// <summary>
	/// "lastChallenge" is stored by PanelEndScript as 0 wood, 1 iron, 2 gold.
	/// </summary>
	public void Refresh() {
		int lastChallenge = PlayerPrefs.GetInt("lastChallenge", 0);
		if(lastChallenge == 2) {
			medal.sprite = Resources.Load<Sprite>("icon_gold");
		}
		else if(lastChallenge == 1) {
			medal.sprite = Resources.Load<Sprite>("medaille fer");
		}
		else {
			medal.sprite = Resources.Load<Sprite>("medaille bois");
		}
	}
}
