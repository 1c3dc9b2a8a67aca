/*
 * Mirrors the attached camera's image horizontally and inverts face culling only while this camera
 * renders, so mirrored geometry keeps showing its front faces.
 */
using UnityEngine;

public class InverterCamera : MonoBehaviour {

	Camera cam;

	void Start () {
		cam = GetComponent<Camera>();
	}
	
	void OnPreCull ()
	{
		// Resetting first stops the flip from compounding; otherwise each frame would multiply the
		// previous frame's scale and the image would flip back every other frame.
		cam.ResetWorldToCameraMatrix();
		cam.ResetProjectionMatrix();
		cam.projectionMatrix = cam.projectionMatrix * Matrix4x4.Scale(new Vector3(-1, 1, 1));
	}

	void OnPreRender ()
	{
		GL.invertCulling = true;
	}

	void OnPostRender()
	{
		GL.invertCulling = false;
	}
}
