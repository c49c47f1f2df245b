/*
 * Opens one of three bonus pop-ups by index (0 planeur, 1 TNT, 2 nitro) and closes them together.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBonusManagerScript : MonoBehaviour {
	public GameObject[] panels;
	public Animator[] animator;
	GameObject controller;

	Image jumpImg;
	void Awake() {
		jumpImg = GameObject.Find("jump").GetComponent<Image>();
		controller = GameObject.Find("Canvas_controller");
	}

	void Start() {}

	void Update() {}

	public void RemoveGameobject() {
		if(animator[0].isActiveAndEnabled) {
			animator[0].Play("ClosePopBonus");
		}
		if(animator[1].isActiveAndEnabled) {
			animator[1].Play("ClosePopBonus");
		}
		if(animator[2].isActiveAndEnabled) {
			animator[2].Play("ClosePopBonus");
		}
		// The controller canvas returns and the jump image turns fully transparent; LateHide
		// deactivates the panels 3 s later, after the close animations.
		controller.SetActive(true);
		jumpImg.color = new Color(0,0,0,0);
		Invoke("LateHide", 3f);
	}

	public void ShowNitroPanel() {
		panels[2].SetActive(true);
	}

	public void ShowTntPanel() {
		panels[1].SetActive(true);
	}

	public void ShowPlaneurPanel() {
		panels[0].SetActive(true);
	}

	void LateHide() {
		panels[0].SetActive(false);
		panels[1].SetActive(false);
		panels[2].SetActive(false);
	}
}
