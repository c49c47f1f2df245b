/*
 * Regenerates lives every lifeFrequency seconds, keeping the next deadline in PlayerPrefs under
 * "lifeValue" as DateTime binary text so it survives pauses and restarts. While lives are below 10
 * the countdown shows and RefreshText runs each physics step. When the deadline passes it adds
 * lives, caps them at 10 and writes a new deadline with the overdue remainder carried over.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class LifeSettingsScript : MonoBehaviour {

	public GameObject goTime;
	public Text valueTime;
	public NotificationScript notificationsScript;

	private int lifeFrequency = 900; // seconds between lives regenerate
	private DateTime lifeTime; // current date time
	private GameSettingsScript settings;
	private int savSecondLeft;
	private bool showTime;

	private string colon = ":";
	private string zero = "0";

	void Awake() {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		// Only a missing key starts a fresh deadline here.
		if (PlayerPrefs.GetString("lifeValue", string.Empty) == string.Empty) {
			NewTiming();
		}
	}

	/// <summary>
	/// Deleting the key makes ReadTimestamp fall back to its default, now plus lifeFrequency minus
	/// the carried seconds; e.g. 100 carried seconds gives a deadline 800 seconds away.
	/// </summary>
	void NewTiming() {
		PlayerPrefs.DeleteKey("lifeValue");
		lifeTime = ReadTimestamp("lifeValue", DateTime.Now.AddSeconds(lifeFrequency - savSecondLeft));
		savSecondLeft = 0;
		WriteTimestamp("lifeValue", lifeTime);
	}

	void Start () {
		if(settings.MyLife >= 10)
			showTime = false;
		else
			showTime = true;

		if(showTime) {
			notificationsScript.LifeNotifications();
			goTime.SetActive(true);
			RefreshTimer();
			RefreshText();
		}
	}

	private void RefreshTimer() {
		// The default applies only when the key holds nothing, so a saved deadline wins.
		lifeTime = ReadTimestamp("lifeValue", DateTime.Now.AddSeconds(lifeFrequency));
	}

	/// <summary>
	/// Saves the deadline on pause and reloads it on resume.
	/// </summary>
	void OnApplicationPause(bool paused) {
		if(paused) {
			WriteTimestamp("lifeValue", lifeTime);
		} else {
			RefreshTimer();
		}
	}

	void OnApplicationQuit() {
		WriteTimestamp("lifeValue", lifeTime);
	}

	public void RefreshText()
	{
		TimeSpan timeLeft = lifeTime - DateTime.Now;
		int livesGained = 0;
		int secondsPassed;
		int minutes = timeLeft.Minutes;
		int seconds = timeLeft.Seconds;

		if (timeLeft.TotalSeconds > 0) //time not passed
		{
			// Example: 4 minutes 7 seconds left shows as "04:07"; TimeSpan.Minutes leaves out
			// whole hours.
			if(minutes < 10) {
				valueTime.text = zero;
			}
			else {
				valueTime.text = "";
			}
			valueTime.text += minutes + colon;
			if(seconds < 10) {
				valueTime.text += zero;
			}
			valueTime.text += seconds;
		}
		else // time passed. get life
		{
			// Example: 1000 seconds overdue gives 2 lives and 100 seconds carried into the next
			// deadline.
			secondsPassed = (int)timeLeft.TotalSeconds * -1;
			livesGained = 1;
			if(secondsPassed > lifeFrequency) {
				livesGained += secondsPassed/lifeFrequency;
			}

			// Reaching the cap sets lives to exactly 10 and hides the countdown, but a new
			// deadline is still written below.
			if(settings.MyLife + livesGained >= 10) {
				if(settings.MyLife < 10) {
					settings.MyLife = 10;
				}
				showTime = false;
				goTime.SetActive(false);
			}
			else {
				settings.MyLife += livesGained;
			}
			livesGained = 0;

			savSecondLeft = secondsPassed % lifeFrequency;
			if(savSecondLeft < 0)
				savSecondLeft = 0;
			NewTiming();
		}
	}

	void FixedUpdate() {
		if(showTime) {
			RefreshText();
		}
	}

	/// <summary>
	/// A stored "0" or missing key returns defaultValue; any other text is parsed by
	/// Convert.ToInt64, which throws on non-numeric input.
	/// </summary>
	private DateTime ReadTimestamp(string key, DateTime defaultValue) {
		var binary = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));

		if (binary == 0)
			return defaultValue;

		return DateTime.FromBinary(binary);
	}

	private void WriteTimestamp(string key, DateTime time) {
		PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}
}
