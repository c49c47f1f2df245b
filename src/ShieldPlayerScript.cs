using UnityEngine;

/// <summary>
/// Shield boost: shieldGO shows while it is up; it takes the next hit, then breaks.
/// </summary>
public class ShieldPlayerScript : MonoBehaviour {

	public GameObject shieldGO;
	private bool up;

	public void ActiveShield () {
		up = true;
		shieldGO.SetActive(true);
	}

	/// <summary>
	/// True when the shield was up and absorbed the hit (it breaks).
	/// </summary>
	public bool TakeHit () {
		if (!up)
			return false;
		up = false;
		shieldGO.SetActive(false);
		return true;
	}
}
