/*
 * Holds a TNT bonus with three charges, shown on a slider. GetGrounder arms it and fills the
 * slider. UseGrounder spends one charge per call and calls RemoveBonus when none remain.
 * DamageAround shakes the camera and hits everything inside a sphere whose radius comes from the
 * bonus settings. The slider shows maxUse minus currUse.
 */
using UnityEngine;

using UnityEngine.UI;

public class GrounderScript : MonoBehaviour {
	public GameObject tntGO;
	public CameraShake cameraShake;
	private LevelDataScript levelData;
	private ActivateBonusScript activateBonusScript;

	private int maxUse=3;
	private int currUse;

	private bool canSmash = true;

	public Slider grounderSlider;
	public GameObject canvasSlider;
	private RectTransform canvasTransform;

	private float area=3f;

	private BonusSettingsScript bonusSettings;
	void Awake () {

		if (GameObject.Find ("LevelData"))
			levelData = GameObject.Find ("LevelData").GetComponent<LevelDataScript>();

		if (GameObject.Find ("Camera 3D"))
			cameraShake = GameObject.Find ("Camera 3D").GetComponentInChildren<CameraShake>();

		if (GameObject.Find ("BonusGrounder"))
			activateBonusScript = GameObject.Find ("BonusGrounder").GetComponentInChildren<ActivateBonusScript> ();

		// The scene must contain an object named BonusSettings; this lookup has no existence
		// check.
		bonusSettings = GameObject.Find ("BonusSettings").GetComponent<BonusSettingsScript>();

		canvasTransform = canvasSlider.GetComponent<RectTransform> ();

		maxUse = 3;

		// The explosion radius is read from the tnt entry of the bonus settings.
		area = bonusSettings.GetCurrDuration (BonusSettingsScript.bonus.tnt);
	}
	// Use this for initialization
	void Start () {


	}

	/// <summary>
	/// Disarms the bonus and empties the slider without telling levelData, unlike RemoveBonus.
	/// </summary>
	public void Reset(){
		currUse = 0;
		canSmash = false;
		tntGO.SetActive (false);
		grounderSlider.value = maxUse - currUse;
		if (activateBonusScript) {
			activateBonusScript.Reset ();
		}
	}

	public void GetGrounder() {
		currUse = 0;
		canSmash = true;
		tntGO.SetActive (true);
		grounderSlider.maxValue = maxUse;
		grounderSlider.value = maxUse;
		canvasTransform.localPosition=new Vector3 (0,-0.29f,0);
		canvasSlider.SetActive (true);
	}

	public void UseGrounder() {
		currUse++;
		grounderSlider.value = maxUse - currUse;
		// With maxUse 3 the slider reads 2, 1, then 0, and the third call removes the bonus.
		if (currUse == maxUse) {
			RemoveBonus();
		}
	}

	public void RemoveBonus() {
		// Acts only while levelData still reports the grounder, so a later call after removal does
		// nothing.
		if (levelData.grounder) {
			canSmash = false;
			StopUsingGrounder();
			tntGO.SetActive (false);
			levelData.RemoveGrounder();
			canvasSlider.SetActive (false);
		}
	}

	public void DamageAround() {
		cameraShake.ShakeCamera ();
		ExplosionDamage (this.transform.position, area);
		ExplosionDecor (this.transform.position, area);
	}

	/// <summary>
	/// Each overlapping collider carrying CrabeScript is counted through MonsterTNTDead and sent
	/// DieBonus; the message needs a receiving method on that object.
	/// </summary>
	void ExplosionDamage(Vector3 center, float radius) {
		Collider[] hitColliders = Physics.OverlapSphere(center, radius);
		for (int i = 0; i < hitColliders.Length; i++) {
			if (hitColliders[i].GetComponent<CrabeScript>()) {
				levelData.MonsterTNTDead ();
				hitColliders [i].SendMessage ("DieBonus");
			}
		}
	}

	/// <summary>
	/// Runs the same sphere query, sending Explode to colliders that carry BoxScript.
	/// </summary>
	void ExplosionDecor(Vector3 center, float radius) {
		Collider[] hitColliders = Physics.OverlapSphere(center, radius);
		for (int i = 0; i < hitColliders.Length; i++) {
			if (hitColliders[i].GetComponent<BoxScript>()) {
				hitColliders[i].SendMessage("Explode");
			}
		}
	}

	public void StopUsingGrounder() {
	}

	public bool CanUseGrounder() {
		return canSmash;
	}

}
