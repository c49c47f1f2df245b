/*
 * Loads a scene asynchronously and mirrors its progress on a slider and a percent label each
 * frame. Until tutoFinish is 1 in PlayerPrefs it loads level_1 instead of name_scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreenScript : MonoBehaviour {
	
	private AsyncOperation async;
	public Slider loading;
	public string name_scene;
	public Text valuePercent;

	private float new_value;
	private float value;

	private string percent = "%";
	


	void Awake() {
	}

	void Update() {
		value = async.progress;
		value = Mathf.Round(value * 100)/100;
		loading.value = value;
		valuePercent.text = (value*100)+percent;
	}

	IEnumerator Start() {
		
		
		if(PlayerPrefs.GetInt("tutoFinish", 0) == 1) {
			async = SceneManager.LoadSceneAsync(name_scene);
		}
		else {
			async = SceneManager.LoadSceneAsync("level_1");
		}
		yield return async;

	}
}
