/*
 * Disables the attached camera on wake and clears its culling mask.
 */
using UnityEngine;


public class PopupShopV7CameraBlur : MonoBehaviour
{	
	void Awake()
	{
		camera.enabled = false;
		camera.cullingMask = 0;
	}
}
