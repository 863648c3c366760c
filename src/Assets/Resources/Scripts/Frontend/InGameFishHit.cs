/*
 * On wake, places the object at the right edge of the UI Camera's orthographic view, with y at
 * zero. Start then deactivates it.
 */
using UnityEngine;

public class InGameFishHit : MonoBehaviour
{
	void Awake()
	{
		GameObject uiCamera = GameObject.Find("UI Camera");
		if (uiCamera != null && uiCamera.camera != null)
		{
			var localPosition = transform.localPosition;
			// An orthographic camera's half-width is orthographicSize times aspect, so this x is
			// the right edge of the view.
			localPosition.x = uiCamera.camera.orthographicSize * uiCamera.camera.aspect;
			localPosition.y = 0f;
			transform.localPosition = localPosition;
		}
	}

	// Use this for initialization
	void Start()
	{
		gameObject.SetActive(false);
	}
}
