using UnityEngine;

/// <summary>
/// Plays the interface sounds through this object's AudioSource.
/// </summary>
public class SoundsScript : MonoBehaviour {

	public AudioClip[] clips;

	private AudioSource source;

	void Awake () {
		source = GetComponent<AudioSource>();
	}

	public void PLayButton(int id) {
		source.PlayOneShot(clips[id]);
	}
}
