/*
 * Cycles an Image through allSprite, one sprite every delai seconds, wrapping to the first after
 * the last; each coroutine pass starts the next.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoopSpriteScript : MonoBehaviour {
	public Sprite[] allSprite;
	public Image reference;
	public float delai = 0.3f;

	private int p;
	void Start () {
		StartCoroutine(ChangeImage());
	}
	
	void Update () {
		
	}

	IEnumerator ChangeImage() {
		reference.sprite = allSprite[p];
		p++;
		if(p>= allSprite.Length)
			p =0;
		yield return new WaitForSeconds(delai);
		StartCoroutine(ChangeImage());
	}
}
