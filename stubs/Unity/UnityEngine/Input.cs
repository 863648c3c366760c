// Stand-in for UnityEngine.Input, Screen, SystemInfo and Handheld (Unity engine): input state and screen size given by the host (defaults: nothing pressed, no touches, 640x960).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32, Comma = 44,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122
	}

	public static class Input
	{
		static Touch[] s_touches = new Touch[0];
		static Vector3 s_mousePosition;
		static readonly bool[] s_mouse = new bool[3], s_mousePrev = new bool[3], s_mouseFrame = new bool[3];
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_keysPrev = new HashSet<KeyCode>();

		// Host side (stand-in only): what the device reports for the next frames.
		public static void SetTouches(params Touch[] touches) { s_touches = touches ?? new Touch[0]; }
		public static void SetMouse(Vector3 position, bool leftButtonDown) { s_mousePosition = position; s_mouse[0] = leftButtonDown; }
		// a key pressed for one frame, as a tap on the device's key: down in the next frame, up in the one after
		public static void PressKey(KeyCode key) { s_keys.Add(key); }
		// a finger drawn across the screen: one touch a frame, Began at from, Moved in steps to to, Ended there, then none
		public static void Drag(Vector2 from, Vector2 to, int steps)
		{
			s_touchFrames.Enqueue(new[] { new Touch { position = from, phase = TouchPhase.Began } });
			for (int i = 1; i <= steps; i++) s_touchFrames.Enqueue(new[] { new Touch { position = Vector2.Lerp(from, to, (float)i / steps), phase = TouchPhase.Moved } });
			s_touchFrames.Enqueue(new[] { new Touch { position = to, phase = TouchPhase.Ended } });
			s_touchFrames.Enqueue(new Touch[0]);
		}
		static readonly Queue<Touch[]> s_touchFrames = new Queue<Touch[]>();

		// called by Engine.Step at the start of a frame: what changed since the last frame
		internal static void NextFrame()
		{
			if (s_touchFrames.Count > 0) s_touches = s_touchFrames.Dequeue();
			for (int i = 0; i < 3; i++) { s_mousePrev[i] = s_mouseFrame[i]; s_mouseFrame[i] = s_mouse[i]; }
			s_keysPrev.Clear(); s_keysPrev.UnionWith(s_keysFrame); s_keysFrame.Clear(); s_keysFrame.UnionWith(s_keys); s_keys.Clear();
		}
		static readonly HashSet<KeyCode> s_keysFrame = new HashSet<KeyCode>();

		public static int touchCount { get { return s_touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static Vector3 mousePosition { get { return s_mousePosition; } }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_mouseFrame[button]; }
		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_mouseFrame[button] && !s_mousePrev[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && !s_mouseFrame[button] && s_mousePrev[button]; }
		public static bool GetKeyDown(KeyCode key) { return s_keysFrame.Contains(key) && !s_keysPrev.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_keysFrame.Contains(key) && s_keysPrev.Contains(key); }
	}

	public static class Screen
	{
		static int s_width = 640, s_height = 960;
		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
		// Host side: the device's screen size.
		public static void SetResolution(int width, int height, bool fullscreen) { s_width = width; s_height = height; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Headless"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		// one id per data folder, kept in it
		public static string deviceUniqueIdentifier
		{
			get
			{
				string f = System.IO.Path.Combine(Application.DataDir, "device-id");
				if (!System.IO.File.Exists(f)) System.IO.File.WriteAllText(f, Guid.NewGuid().ToString("N"));
				return System.IO.File.ReadAllText(f).Trim();
			}
		}
		public static string graphicsDeviceVersion { get { return "Headless"; } }
		public static int graphicsShaderLevel { get { return 30; } }
		public static int maxTextureSize { get { return 4096; } }
		public static int supportedRenderTargetCount { get { return 1; } }
		public static bool supportsComputeShaders { get { return false; } }
		public static bool supportsVibration { get { return false; } }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
