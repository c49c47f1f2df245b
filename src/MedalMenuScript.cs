/*
 * Sets a map icon's medal from the level's saved best time and its thresholds in
 * MedalReferenceScript. A best of -1 means no record and leaves the image unchanged; otherwise
 * time[2] marks gold and time[1] the next medal. Example: thresholds {x, 60, 45} and best 50 give
 * the middle medal.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalMenuScript : MonoBehaviour {

	public int level;
	public WorldMenuLevelScript worldMenu;
	public Color[] colors;

	private Image myImage;
	private MedalReferenceScript medalReference;

	void Awake () {
		level = worldMenu.level;
		float score = PlayerPrefs.GetFloat("best_record"+level, -1);
		medalReference = GameObject.Find("MedalReference").GetComponent<MedalReferenceScript>();
		myImage = gameObject.GetComponent<Image>();

		int[] time = medalReference.GetTimer(level);
		if(score != -1) {
			myImage.color = colors[1];
			if(score <= time[2]) {
				myImage.sprite = Resources.Load<Sprite>("icon_gold");
			}
			else if(score <= time[1]) {
				myImage.sprite = Resources.Load<Sprite>("medaille fer");
			}
			else {
				myImage.sprite = Resources.Load<Sprite>("medaille bois");
			}
		}
	}

	void GreyImage () {
		myImage.sprite = Resources.Load<Sprite>("icon_gold");
		myImage.color = colors[0];
	}


}
