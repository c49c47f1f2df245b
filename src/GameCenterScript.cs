using UnityEngine;

/// <summary>
/// Game Center counterpart of GooglePlayGamesScript; used on iOS only, so nothing here.
/// </summary>
public class GameCenterScript : MonoBehaviour {
}
