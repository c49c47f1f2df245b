/*
 * Jitters the camera's local x and y by up to 0.1 each frame for 0.3 seconds, then restores the
 * position read in Awake.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera briefly around its resting local position.
/// </summary>
public class CameraShake : MonoBehaviour {

	private const float duration = 0.3f;
	private const float amount = 0.1f;
	private Transform myTransform;
	private Vector3 restPosition;

	void Awake () {
		myTransform = transform;
		restPosition = myTransform.localPosition;
	}

	public void ShakeCamera () {
		// Stopping first restarts a running shake instead of running two at once.
		StopCoroutine("Shake");
		StartCoroutine("Shake");
	}

	IEnumerator Shake () {
		float elapsed = 0f;
		while (elapsed < duration) {
			myTransform.localPosition = restPosition + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
			elapsed += Time.deltaTime;
			yield return null;
		}
		myTransform.localPosition = restPosition;
	}
}
