using UnityEngine;
using System.Collections;

/// <summary>
/// The player ("Voulpy"). A hazard kills it unless the shield takes the hit; after a death it is
/// revived where the revive offer says, or put back at the level's start once the offer lapses.
/// </summary>
public class PlayerController : MonoBehaviour {

	public bool dead;
	/// <summary>
	/// Run speed; SpeedBoost raises it until the attempt ends.
	/// </summary>
	public float speed = 10f;

	private const float speedBoostFactor = 1.3f;
	private float runSpeed;
	private Vector3 startPosition;
	private Transform myTransform;
	private LevelDataScript levelData;
	private BoostScript boostScript;

	void Awake () {
		levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
		boostScript = GameObject.Find("Boost").GetComponent<BoostScript>();
		myTransform = transform;
		startPosition = myTransform.position;
		runSpeed = speed;
	}

	/// <summary>
	/// A level hazard strikes (hazard is true for the hammer); the shield, when up, takes it.
	/// </summary>
	public void hit (bool hazard, string from) {
		if (dead || boostScript.shieldScript.TakeHit())
			return;
		Die();
	}

	/// <summary>
	/// Kills the player, shield or not.
	/// </summary>
	public void ForceHit (string from) {
		if (!dead)
			Die();
	}

	void Die () {
		dead = true;
		levelData.PlayerDie();
		// Before the run starts PlayerDie has already brought the player back (FasterRez).
		if (dead && PanelRezScript.isShow)
			StartCoroutine("WaitRez");
	}

	/// <summary>
	/// Waits while the revive offer is up; if it lapsed without a revive, back to the start.
	/// </summary>
	IEnumerator WaitRez () {
		while (PanelRezScript.isShow)
			yield return null;
		if (dead)
			BackToStart();
	}

	public void FasterRez () {
		StopCoroutine("WaitRez");
		BackToStart();
	}

	public void ForceRez (Vector3 pos) {
		StopCoroutine("WaitRez");
		myTransform.position = pos;
		dead = false;
	}

	public void SpeedBoost () {
		speed = runSpeed * speedBoostFactor;
	}

	/// <summary>
	/// A new attempt: at the start, alive, normal speed, no shield, boosts usable again.
	/// </summary>
	void BackToStart () {
		myTransform.position = startPosition;
		speed = runSpeed;
		boostScript.shieldScript.TakeHit();
		dead = false;
		boostScript.ResetBoost();
	}
}
