/*
 * Image effect that draws the camera image through a ramp material. When excludeLayers is set, it
 * renders those layers again on top with a hidden helper camera so they skip the effect. GetTmpCam
 * finds or creates that helper by name and copies the owner camera's transform and settings into
 * it each frame it is needed.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Color Adjustments/Grayscale")]
    public class GrayscaleLayers : ImageEffectBase
    {
        public Texture textureRamp;
        [Range(-1.0f,1.0f)]
        public float rampOffset;
        public LayerMask excludeLayers=0;
		GameObject tmpCam = null;
		Camera _camera = null;
 
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            material.SetTexture("_RampTex", textureRamp);
	        material.SetFloat("_RampOffset", rampOffset);

            Graphics.Blit (source, destination, material);
			Camera cam = null;
			if (excludeLayers.value != 0) {
				cam = GetTmpCam ();
			}
			// The helper clears nothing, so excluded layers are drawn over the blitted image
			// already in destination.
			if (cam && excludeLayers.value != 0) {
				cam.targetTexture = destination;
				cam.cullingMask = excludeLayers;
				cam.Render();
			}
        }

		Camera GetTmpCam()
		{
			// The helper is looked up by a name built from the owner camera, so an existing helper
			// is reused instead of duplicated.
			if (tmpCam == null)
			{
				if (_camera==null) {
					_camera = GetComponent<Camera>();
				}
				string tmpName = "_" + _camera.name + "_GrayScaleTmpCam";
				tmpCam = GameObject.Find (tmpName);
				if (!tmpCam) {
					tmpCam = new GameObject (tmpName, typeof(Camera));
				}
			}
			// DontSave keeps the helper out of saved scenes. It is disabled so it renders only
			// through the explicit Render call.
			tmpCam.hideFlags = HideFlags.DontSave;
			tmpCam.transform.position = _camera.transform.position;
			tmpCam.transform.rotation = _camera.transform.rotation;
			tmpCam.transform.localScale = _camera.transform.localScale;
			// CopyFrom runs on every call, so changes to the owner camera reach the helper. The
			// overrides after it must come after it, or CopyFrom would overwrite them.
			tmpCam.GetComponent<Camera> ().CopyFrom (_camera);
			tmpCam.GetComponent<Camera> ().enabled = false;
			tmpCam.GetComponent<Camera> ().depthTextureMode = DepthTextureMode.None;
			tmpCam.GetComponent<Camera> ().clearFlags = CameraClearFlags.Nothing;
			return tmpCam.GetComponent<Camera> ();
		}
    }
}
