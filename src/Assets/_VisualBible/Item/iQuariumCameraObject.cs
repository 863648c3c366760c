/*
 * Each physics step, pushes any object that overlaps the camera's trigger sphere back out of it,
 * and zeroes fog density after this camera renders.
 */
using UnityEngine;

public class iQuariumCameraObject : MonoBehaviour {

	float fColliderRadius;
	
	void Start () {
		SphereCollider col = GetComponent<SphereCollider>();
		fColliderRadius = col.radius;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
	}
	
	void OnTriggerStay(Collider other) {
		Vector3 vFish = other.transform.position;
		Vector3 vCam = transform.position;
		
		Vector3 vGap = vFish - vCam;
		float dist = vGap.magnitude;
		vGap.Normalize();
		
		// Overlap depth: for example, radii 1 and 0.5 at a distance of 1.2 push the object 0.3
		// away from the camera.
		float move = fColliderRadius + other.GetComponent<CapsuleCollider>().radius - dist;
		if (move  > 0)
		{
			other.transform.localPosition += vGap * move;
		}
		
	}
	
	void OnPostRender()
	{
		RenderSettings.fogDensity = 0;
	}
}
