using UnityEngine;

/// <summary>
/// A world map button; level is the level it opens.
/// </summary>
public class WorldMenuLevelScript : MonoBehaviour {

	public int level;
}
