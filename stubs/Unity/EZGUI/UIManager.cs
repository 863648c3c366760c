// Stand-in for EZ GUI's UIManager (with the game's input-lock additions), EZCameraSettings and EZScreenPlacement: the
// manager, made on first use and kept across scenes, holds the UI cameras and the input lock count.
using UnityEngine;

public class EZCameraSettings
{
	public Camera camera;
}

public class UIManager : MonoBehaviour
{
	static UIManager s_instance;

	public EZCameraSettings[] uiCameras;
	public bool blockInput;

	int m_lockInputCount;

	public static UIManager instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("UIManager");
				s_instance = go.AddComponent<UIManager>();
				DontDestroyOnLoad(go);
			}
			return s_instance;
		}
	}

	void Awake()
	{
		if (s_instance == null) s_instance = this;
		if (uiCameras == null || uiCameras.Length == 0)
		{
			uiCameras = new EZCameraSettings[] { new EZCameraSettings() };
			uiCameras[0].camera = Camera.main;
		}
	}

	// Each lock blocks the UI input until it is unlocked.
	public void LockInput()
	{
		m_lockInputCount++;
		blockInput = true;
	}

	public void UnlockInput()
	{
		if (m_lockInputCount > 0) m_lockInputCount--;
		blockInput = m_lockInputCount > 0;
	}

	public static void SafeLockInput() { instance.LockInput(); }

	// Unlocks only a lock that was taken (the count never goes below zero).
	public static void SafeUnlockInput() { if (s_instance != null && s_instance.m_lockInputCount > 0) s_instance.UnlockInput(); }

	public static int GetLockInputCount() { return s_instance != null ? s_instance.m_lockInputCount : 0; }

	// For the controls: is the UI input blocked now (without creating the manager)?
	internal static bool IsInputBlocked() { return s_instance != null && s_instance.blockInput; }
}

public class EZScreenPlacement : MonoBehaviour
{
	public Camera renderCamera;

	public Camera RenderCamera { get { return renderCamera; } set { renderCamera = value; } }
	public void UpdateCamera() { }
}
