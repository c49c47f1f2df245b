using System;
using UnityEngine;
using Prime31;

/// <summary>
/// Local notification telling the player that the lives are full again.
/// </summary>
public class NotificationScript : MonoBehaviour {

	private int lifeFrequency = 900; // seconds between lives, as in LifeSettingsScript
	private GameSettingsScript settings;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
	}

	/// <summary>
	/// Replaces the notification scheduled before with one for the moment the lives are back to
	/// 10: the next life comes at the saved "lifeValue" deadline, each further one 900 s later.
	/// </summary>
	public void LifeNotifications() {
		if(PlayerPrefs.HasKey("lifeNotificationId"))
			EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt("lifeNotificationId"));

		DateTime nextLife = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("lifeValue")));
		double seconds = (nextLife - DateTime.Now).TotalSeconds + (10 - settings.MyLife - 1) * lifeFrequency;

		int id = EtceteraAndroid.scheduleNotification((long)seconds, LanguageScript.get_string(146), LanguageScript.get_string(147), LanguageScript.get_string(146), string.Empty);
		PlayerPrefs.SetInt("lifeNotificationId", id);
	}
}
