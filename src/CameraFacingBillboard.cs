/*
 * Turns this object every LateUpdate to match the camera's orientation, using Camera.main when no
 * camera is assigned.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	public Camera m_Camera;
	public bool reverse;
	
	Transform myTransform;
	Transform cameraTransform;

	void Awake() 
	{
		if (m_Camera == null) 
		{
			m_Camera = Camera.main;
			cameraTransform = m_Camera.transform;
		}
		else
		{
			cameraTransform = m_Camera.transform;
		}

		myTransform = transform;
	}

	void LateUpdate() 
	{
		// The object's forward follows the camera's back vector, or is flipped when reverse is
		// set; both branches use the camera's up so the object rolls with the camera.
		if (m_Camera != null && reverse == false)
		{
			myTransform.LookAt(myTransform.position + cameraTransform.rotation * Vector3.back, cameraTransform.rotation * Vector3.up);
		}
		else 
		{

			myTransform.LookAt(myTransform.position - cameraTransform.rotation * Vector3.back, cameraTransform.rotation * Vector3.up);
		}
	}
}
