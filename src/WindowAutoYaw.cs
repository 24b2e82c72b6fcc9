using UnityEngine;

/// <summary>
/// Attaching this script to a window will give it the illusion of the window having some mass to it.
/// As the window is moved to the right, it leans in that direction (and vice-versa).
/// Additionally, if you create an empty game object, call it "Shadow" and place it at the bottom of
/// the window, it will appear to drag the shadow with it as it moves.
/// Check out the HUD Shadows prefab for an example of how it's used.
/// </summary>

[AddComponentMenu("NGUI/Examples/Window Auto-Yaw")]
public class WindowAutoYaw : MonoBehaviour
{
	public int updateOrder = 0;
	public Camera uiCamera;
	public float yawAmount = 20f;

	Transform mTrans;

	void OnDisable ()
	{
		// Clears the lean so that a disabled window is left flat.
		mTrans.localRotation = Quaternion.identity;
	}

	void OnEnable ()
	{
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		mTrans = transform;
	}

	void Update ()
	{
		if (uiCamera != null)
		{
			// Since the screen can be of different than reference size, we want to use WorldToViewportPoint,
			// then convert it to the UI's coordinates instead of WorldToScreenPoint.
			Vector3 viewPos = uiCamera.WorldToViewportPoint(mTrans.position);
			// Viewport x from 0 to 1 maps to -1 to 1. The window yaws -yawAmount at the left edge,
			// zero in the centre and +yawAmount at the right.
			mTrans.localRotation = Quaternion.Euler(0f, (viewPos.x * 2f - 1f) * yawAmount, 0f);
		}
	}
}
