using UnityEngine;

/// <summary>
/// The shop's notification badge, hidden once the shop is opened.
/// </summary>
public class ShopCardsScript : MonoBehaviour {

	public GameObject notif;

	public void StopNotif() {
		notif.SetActive(false);
	}
}
