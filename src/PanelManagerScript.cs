using UnityEngine;

/// <summary>
/// Owns the static Escape event that closes panels, and the flags that gate it.
/// </summary>
public class PanelManagerScript : MonoBehaviour {
	public static bool open;
	public delegate void CloseAll();
	public static event CloseAll OnEscape;

	public static bool alwaysHide;
	// Use this for initialization
	void Awake () {
		// An empty handler keeps OnEscape non-null so Update can invoke it without a null check.
		OnEscape += new CloseAll (NoNull);
		// Reset on every scene load because the static flags outlive scenes.
		alwaysHide = false;
		open = false;
	}
	
	void Start () {

	}

	void NoNull(){}

	void OnDestroy () {
		OnEscape -= NoNull;
	}

    // Update is called once per frame
	void Update () {
		if(alwaysHide){
			return;
		}
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnEscape();
        }
    }
}
