using UnityEngine;

public class iQuariumBGObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Renders this camera without fog.
	/// </summary>
	void OnPreRender()
	{
		RenderSettings.fogDensity = 0;
	}

	void OnPostRender()
	{
		// Hands fog back to iQuariumProc once this camera has finished rendering.
		Singleton<iQuariumProc>.Instance.UpdateFogValue();
	}
}
