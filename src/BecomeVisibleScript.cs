/*
 * Enables the linked crab script while this renderer is seen by any camera, unless its disabled
 * flag is set.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BecomeVisibleScript : MonoBehaviour
{
	public CrabeScript crabeScript;
	
	void Awake ()
	{
		
	}
	
	void Start ()
	{
		
	}
	
	void OnBecameVisible() 
	{
        if (crabeScript.disabled)
            return;

		crabeScript.enabled = true;
	}
	
	void OnBecameInvisible() 
	{
		crabeScript.enabled = false;
	}
}
