/*
 * Shows one reward card, credits the reward to the shared GameSettingsScript at once, then
 * animates the shown count from the old total to the new one. ShowElement is the entry point: it
 * resets the card, stops any count-up left from the previous reward, and routes the loot to a
 * formatter by group (gold/emerald/life, fly/tnt/nitro, shield/sleep/speed). Bonus loot drives a
 * level-progress slider through SliderValue; resources and boosts drive a plain counter through
 * ResourceValue. Both coroutines share animationTime, which only ShowElement resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OneRewardScript : MonoBehaviour {
	public Text nameItem, kindText, levelText, numericText;
	public Image cardBB;
	public Text sliderText;
	public Slider slider;
	public Animator resourcesAnim;
	public Text resourcesText;
	public Image iconResources, iconCard;
	public Animator progressAnim;
	public Image progressImg, arrowProgress;
	public GameObject resourceCard, bonusBoostCard, resourcesGO, sliderGO, upgradeAvailable;

	/// <summary>
	/// Palette indexed by the formatters: 1 and 3 kind text, 2 and 6 level text, 5 default
	/// progress, 4 upgrade available, 7 maximum level; it needs at least eight entries.
	/// </summary>
	public Color[] color;

	Animator myAnimator;
	GameSettingsScript settings;

	/// <summary>
	/// Counter bounds: ResourceValue moves startResource, the value shown, toward endResource.
	/// </summary>
	float startResource, endResource;
	int currLevelItem;
	/// <summary>
	/// Same role for the bonus slider; currLevelItem selects the threshold levelUpRef[currLevelItem
	/// - 1], so the level must be at least 1.
	/// </summary>
	float startBonus, endBonus;
	/// <summary>
	/// Lerp parameter accumulated by both coroutines.
	/// </summary>
	float animationTime;

	public enum loot{gold,emerald,life,fly,tnt,nitro,shield,sleep,speed};

	void Awake() {
		// Found by name, so a GameSettings object with this component must exist in the scene.
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		myAnimator = GetComponent<Animator>();
	}

	public void OnEnable() {}

	public void ShowElement(loot currLoot, int quantity) {
		// Restarting at time 0 replays the pop-up even if the previous card's animation is still
		// running.
		myAnimator.Play("PopUpCard",0,0f);
		// Stopping by name works because both coroutines are started with the string overload;
		// otherwise an old count-up would keep writing into the new card.
		StopCoroutine("SliderValue");
		StopCoroutine("ResourceValue");
		animationTime = 0;
		upgradeAvailable.SetActive(false);
		resourceCard.SetActive(false);
		resourcesGO.SetActive(false);
		bonusBoostCard.SetActive(false);
		sliderGO.SetActive(false);
		arrowProgress.color = color[5];
		progressImg.color = color[5];
		if(currLoot == loot.gold || currLoot == loot.emerald || currLoot == loot.life){
			RessourcesFormat(currLoot,quantity);
		}else if(currLoot == loot.fly || currLoot == loot.tnt || currLoot == loot.nitro){
			BonusFormat(currLoot,quantity);
		}else if(currLoot == loot.shield || currLoot == loot.sleep || currLoot == loot.speed){
			BoostFormat(currLoot,quantity);
		}
	}

	public void HideReward() {
		myAnimator.Play("RemoveReward",0,0f);
	}

	/// <summary>
	/// Texts and slider are filled before the credit, so they show the old count. startBonus
	/// becomes the current value after the credit minus quantity, and endBonus the current value
	/// after it; SliderValue animates between them.
	/// </summary>
	public void BonusFormat(loot currLoot, int quantity) {
		bonusBoostCard.SetActive(true);
		sliderGO.SetActive(true);
		kindText.color = color[1];
		levelText.color = color[6];
		if(currLoot == loot.fly) {
			cardBB.sprite = Resources.Load<Sprite>("fly");
			nameItem.text = LanguageScript.get_string(40).ToUpper();
			kindText.text = LanguageScript.get_string(51).ToUpper();
			currLevelItem = settings.MyLevelSeagull;
			levelText.text = LanguageScript.get_string(7).ToUpper() + " " + settings.MyLevelSeagull;
			resourcesText.text = settings.MySeagull + string.Empty;
			sliderText.text = settings.GetCurrentSeagull()+"/"+settings.levelUpRef[settings.MyLevelSeagull - 1];
			slider.maxValue = settings.levelUpRef[settings.MyLevelSeagull - 1];
			slider.value = settings.GetCurrentSeagull();
			// The credit happens before any animation, so settings hold the new total even if the
			// card closes mid-count.
			settings.MySeagull += quantity;
			startBonus = settings.GetCurrentSeagull() - quantity;
			endBonus = settings.GetCurrentSeagull();
			StartCoroutine("SliderValue");
			numericText.text = "x" + quantity;
		}else if(currLoot == loot.tnt) {
			cardBB.sprite = Resources.Load<Sprite>("tnt");
			nameItem.text = LanguageScript.get_string(41).ToUpper();
			kindText.text = LanguageScript.get_string(51).ToUpper();
			currLevelItem = settings.MyLevelTNT;
			levelText.text = LanguageScript.get_string(7).ToUpper() + " " + settings.MyLevelTNT;
			resourcesText.text = settings.MyTNT + string.Empty;
			sliderText.text = settings.GetCurrentTNT()+"/"+settings.levelUpRef[settings.MyLevelTNT - 1];
			slider.maxValue = settings.levelUpRef[settings.MyLevelTNT - 1];
			slider.value = settings.GetCurrentTNT();
			settings.MyTNT += quantity;
			startBonus = settings.GetCurrentTNT() - quantity;
			endBonus = settings.GetCurrentTNT();
			StartCoroutine("SliderValue");
			numericText.text = "x" + quantity;
		}else if(currLoot == loot.nitro) {
			cardBB.sprite = Resources.Load<Sprite>("nitro");
			nameItem.text = LanguageScript.get_string(42).ToUpper();
			kindText.text = LanguageScript.get_string(51).ToUpper();
			currLevelItem = settings.MyLevelNitro;
			levelText.text = LanguageScript.get_string(7).ToUpper() + " " + settings.MyLevelNitro;
			resourcesText.text = settings.MyNitro + string.Empty;
			sliderText.text = settings.GetCurrentNitro()+"/"+settings.levelUpRef[settings.MyLevelNitro - 1];
			slider.maxValue = settings.levelUpRef[settings.MyLevelNitro - 1];
			slider.value = settings.GetCurrentNitro();
			settings.MyNitro += quantity;
			startBonus = settings.GetCurrentNitro() - quantity;
			endBonus = settings.GetCurrentNitro();
			StartCoroutine("SliderValue");
			numericText.text = "x" + quantity;
		}
		// If the old count already meets the threshold, the upgrade state shows at once.
		if(startBonus >= settings.levelUpRef[currLevelItem - 1]){
			ActivateUpgrade();
		}
	}

	/// <summary>
	/// Below BonusSettingsScript.maxLevel the upgrade badge and color[4] show; at the maximum level
	/// only the color[7] tint is used.
	/// </summary>
	void ActivateUpgrade() {
		if(currLevelItem < BonusSettingsScript.maxLevel) {
			upgradeAvailable.SetActive(true);
			arrowProgress.color = color[4];
			progressImg.color = color[4];
		}else{
			arrowProgress.color = color[7];
			progressImg.color = color[7];
		}
	}

	IEnumerator SliderValue() {
		yield return new WaitForSeconds(1.3f);
		// Each step waits 0.5 / (end - start) seconds, e.g. 10 units gives 0.05 s per step. With a
		// zero quantity the loop never runs.
		float timing = 0.5f/(endBonus - startBonus);
		int sav = 0;
		while(startBonus < endBonus) {
			animationTime += Time.deltaTime;
			sav = (int)startBonus;
			// Lerps from the current value with a growing t, truncated to int; t clamps at 1,
			// where the result is endBonus.
			startBonus = (int)Mathf.Lerp(startBonus,endBonus,animationTime);
			// Truncation can leave the value unchanged, so it is bumped by one to keep moving:
			// start 3, end 8, t 0.02 gives 3.1, truncated 3, bumped to 4.
			if(sav == startBonus) {
				startBonus++;
			}
			// Within one unit of the end it snaps, so the loop stops exactly on endBonus.
			if(endBonus - startBonus <= 1f) {
				startBonus = endBonus;
			}
			sliderText.text = startBonus + "/" + settings.levelUpRef[currLevelItem - 1];
			progressAnim.Play("sliderPulse");
			if(startBonus >= settings.levelUpRef[currLevelItem - 1]){
				ActivateUpgrade();
			}
			slider.value = startBonus;
			yield return new WaitForSeconds(timing);
		}
	}

	/// <summary>
	/// Boosts use the bonus card with the counter instead of the slider; the amount is credited
	/// first, and ResourceValue then counts the shown value up.
	/// </summary>
	public void BoostFormat(loot currLoot, int quantity) {
		if(currLoot == loot.shield) {
			bonusBoostCard.SetActive(true);
			resourcesGO.SetActive(true);
			cardBB.sprite = Resources.Load<Sprite>("shield");
			iconResources.sprite = Resources.Load<Sprite>("shield");
			nameItem.text = LanguageScript.get_string(43).ToUpper();
			kindText.text = LanguageScript.get_string(52).ToUpper();
			kindText.color = color[3];
			levelText.text = LanguageScript.get_string(46).ToUpper() + " :";
			levelText.color = color[2];
			resourcesText.text = settings.MyShield + string.Empty;
			numericText.text = "+" + quantity;
			startResource = settings.MyShield;
			settings.MyShield += quantity;
			endResource = settings.MyShield;
			StartCoroutine("ResourceValue");
		} else if(currLoot == loot.sleep) {
			bonusBoostCard.SetActive(true);
			resourcesGO.SetActive(true);
			cardBB.sprite = Resources.Load<Sprite>("sleep");
			iconResources.sprite = Resources.Load<Sprite>("sleep");
			nameItem.text = LanguageScript.get_string(44).ToUpper();
			kindText.text = LanguageScript.get_string(52).ToUpper();
			kindText.color = color[3];
			levelText.text = LanguageScript.get_string(46).ToUpper() + " :";
			levelText.color = color[2];
			resourcesText.text = settings.MySleep + string.Empty;
			numericText.text = "+" + quantity;
			startResource = settings.MySleep;
			settings.MySleep += quantity;
			endResource = settings.MySleep;
			StartCoroutine("ResourceValue");
		}else if(currLoot == loot.speed) {
			bonusBoostCard.SetActive(true);
			resourcesGO.SetActive(true);
			cardBB.sprite = Resources.Load<Sprite>("speed");
			iconResources.sprite = Resources.Load<Sprite>("speed");
			nameItem.text = LanguageScript.get_string(45).ToUpper();
			kindText.text = LanguageScript.get_string(52).ToUpper();
			kindText.color = color[3];
			levelText.text = LanguageScript.get_string(46).ToUpper() + " :";
			levelText.color = color[2];
			resourcesText.text = settings.MySpeed + string.Empty;
			numericText.text = "+" + quantity;
			startResource = settings.MySpeed;
			settings.MySpeed += quantity;
			endResource = settings.MySpeed;
			StartCoroutine("ResourceValue");
		}
	}

	/// <summary>
	/// Same stepping as SliderValue, for the plain counter, with a pulse per step.
	/// </summary>
	IEnumerator ResourceValue() {
		yield return new WaitForSeconds(1.3f);
		float timing = 0.5f/(endResource - startResource);
		int sav = 0;
		while(startResource < endResource) {
			animationTime += Time.deltaTime;
			sav = (int)startResource;
			startResource = (int)Mathf.Lerp(startResource,endResource,animationTime);
			if(sav == startResource) {
				startResource++;
			}
			if(endResource - startResource <= 1f) {
				startResource = endResource;
			}
			resourcesText.text = startResource + string.Empty;
			resourcesAnim.Play("pulseBackgroundReward");
			yield return new WaitForSeconds(timing);
		}
	}

	/// <summary>
	/// Resources use the resource card; emerald is stored in MyDiamond.
	/// </summary>
	public void RessourcesFormat(loot currLoot, int quantity) {
		if(currLoot == loot.gold) {
			bonusBoostCard.SetActive(false);
			resourceCard.SetActive(true);
			sliderGO.SetActive(false);
			resourcesGO.SetActive(true);
			iconResources.sprite = Resources.Load<Sprite>("coin");
			iconCard.sprite = Resources.Load<Sprite>("coin");
			nameItem.text = LanguageScript.get_string(33).ToUpper();
			kindText.text = LanguageScript.get_string(53).ToUpper();
			kindText.color = color[1];
			levelText.text = LanguageScript.get_string(47).ToUpper() + " :";
			levelText.color = color[2];
			resourcesText.text = settings.MyGold + string.Empty;
			numericText.text = "+" + quantity;
			startResource = settings.MyGold;
			settings.MyGold += quantity;
			endResource = settings.MyGold;
			StartCoroutine("ResourceValue");
		}else if(currLoot == loot.emerald) {
			bonusBoostCard.SetActive(false);
			resourceCard.SetActive(true);
			sliderGO.SetActive(false);
			resourcesGO.SetActive(true);
			iconResources.sprite = Resources.Load<Sprite>("emerald");
			iconCard.sprite = Resources.Load<Sprite>("emerald");
			nameItem.text = LanguageScript.get_string(32).ToUpper();
			kindText.text = LanguageScript.get_string(53).ToUpper();
			kindText.color = color[1];
			levelText.text = LanguageScript.get_string(48).ToUpper() + " :";
			levelText.color = color[2];
			resourcesText.text = settings.MyDiamond + string.Empty;
			numericText.text = "+" + quantity;
			startResource = settings.MyDiamond;
			settings.MyDiamond += quantity;
			endResource = settings.MyDiamond;
			StartCoroutine("ResourceValue");
		}else if(currLoot == loot.life) {
			bonusBoostCard.SetActive(false);
			resourceCard.SetActive(true);
			sliderGO.SetActive(false);
			resourcesGO.SetActive(true);
			iconResources.sprite = Resources.Load<Sprite>("hearth");
			iconCard.sprite = Resources.Load<Sprite>("hearth");
			nameItem.text = LanguageScript.get_string(39).ToUpper();
			kindText.text = LanguageScript.get_string(53).ToUpper();
			kindText.color = color[1];
			levelText.text = LanguageScript.get_string(54).ToUpper() + " :";
			levelText.color = color[2];
			resourcesText.text = settings.MyLife + string.Empty;
			numericText.text = "+" + quantity;
			startResource = settings.MyLife;
			settings.MyLife += quantity;
			endResource = settings.MyLife;
			StartCoroutine("ResourceValue");
		}
	}
}
