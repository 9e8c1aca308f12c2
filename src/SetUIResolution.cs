/*
 * Sets the child camera named Camera to a 640:1136 aspect ratio in both Awake and Start, in edit
 * mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetUIResolution : MonoBehaviour {
	private const float WIDTH = 640f;
	private const float HEIGHT = 1136f;
	public Camera mCamera;
	
	void Awake()
	{
		mCamera = transform.FindChild("Camera").GetComponent<Camera>();
		mCamera.aspect = WIDTH/HEIGHT;
	}
	
	void Start()
	{
		mCamera.aspect = WIDTH/HEIGHT;
	}
}
