using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share one engine, as one run of the app does: each starts a new player (no saved data)
/// and loads a scene of the example, then plays it as the engine and a player would.
/// </summary>
public abstract class Play {

	protected Play() {
		// The scripts format numbers in the device's language; the tests read them in English.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Add();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		PanelRezScript.isShow = false;
		if (GameObject.Find("GameSettings"))
			Settings.challenge = false;
	}

	/// <summary>Loads the scene and plays its first frame (Start).</summary>
	protected static void Load(string scene) {
		SceneManager.LoadScene(scene);
		Host.Frame();
	}

	protected static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static GameSettingsScript Settings => Find<GameSettingsScript>("GameSettings");

	protected static void Tap(Component parent, string button) {
		parent.transform.FindChild(button).GetComponent<Button>().onClick.Invoke();
	}
}
