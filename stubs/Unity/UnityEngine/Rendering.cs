// Stand-in for UnityEngine rendering, sound, animation and physics components (Unity engine): Camera (real projections), Renderer, Light, Animation, AudioSource, ParticleSystem, colliders, joints; headless, they keep their values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public DepthTextureMode depthTextureMode;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0, 0, 1, 1);
		float m_aspect = -1f;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllSceneObjects(true))
					if (go.m_tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.m_components)
							if (c is Camera && !c.m_destroyed && ((Camera)c).m_enabled) return (Camera)c;
				GameObject tagged = GameObject.FindWithTag("MainCamera");
				return tagged != null ? tagged.GetComponent<Camera>() : null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect
		{
			get { return m_aspect > 0f ? m_aspect : (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); }
			set { m_aspect = value; }
		}

		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				// camera looks down -z in camera space
				Matrix4x4 flip = Matrix4x4.identity; flip.m22 = -1f;
				return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
			}
		}
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (orthographic) return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(p);
			Vector4 clip = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
			float w = Math.Abs(clip.w) > 1e-12f ? clip.w : 1f;
			Rect r = pixelRect;
			return new Vector3(r.x + (clip.x / w + 1f) * 0.5f * r.width, r.y + (clip.y / w + 1f) * 0.5f * r.height, -v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			float nx = r.width > 0 ? (p.x - r.x) / r.width * 2f - 1f : 0f, ny = r.height > 0 ? (p.y - r.y) / r.height * 2f - 1f : 0f;
			Vector3 local;
			if (orthographic) local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, p.z);
			else
			{
				float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
				local = new Vector3(nx * t * aspect * p.z, ny * t * p.z, p.z);
			}
			return transform.TransformPoint(new Vector3(local.x / transform.lossyScale.x, local.y / transform.lossyScale.y, local.z / transform.lossyScale.z));
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 a = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), b = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
			return new Ray(a, b - a);
		}
		public void Render() { }
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[] { new Material() };
		public bool enabled = true;
		public Material material
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
	}
	public class MeshFilter : Component
	{
		Mesh m_mesh;
		public Mesh mesh { get { if (m_mesh == null) m_mesh = new Mesh(); return m_mesh; } set { m_mesh = value; } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	public class Font : Object { public Material material; }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2 }
	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public int cullingMask = -1;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog;
		public static Color fogColor = Color.grey;
		public static float fogDensity = 0.01f;
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight, normalizedTime;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 1f; } }
	}

	// Clips are not played headless; Animation keeps which clip plays and stops it after its length (WrapMode.Once).
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		string m_playing;
		float m_startTime;
		AnimationState State(string name)
		{
			AnimationState s;
			if (!m_states.TryGetValue(name, out s)) { s = new AnimationState { name = name, clip = new AnimationClip(), wrapMode = wrapMode }; m_states[name] = s; }
			return s;
		}
		public AnimationState this[string name] { get { return State(name); } }
		public bool isPlaying
		{
			get
			{
				if (m_playing == null) return false;
				AnimationState s = State(m_playing);
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if ((w == WrapMode.Once || w == WrapMode.Default) && Time.time - m_startTime >= s.length / Math.Max(0.0001f, Math.Abs(s.speed))) m_playing = null;
				return m_playing != null;
			}
		}
		public bool IsPlaying(string name) { return isPlaying && m_playing == name; }
		public bool Play() { return Play(clip != null ? clip.name : "Default"); }
		public bool Play(string animation) { m_playing = animation; m_startTime = Time.time; State(animation).enabled = true; return true; }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public bool Play(PlayMode mode) { return Play(); }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	// Sound is not played headless: AudioSource keeps its clip and the play state (a clip lasts AudioClip.length seconds).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public int priority = 128;
		public float volume = 1f;
		float m_startTime = -1f;
		public bool isPlaying
		{
			get { return m_startTime >= 0f && clip != null && (loop || Time.time - m_startTime < clip.length); }
		}
		public void Play() { m_startTime = Time.time; }
		public void Stop() { m_startTime = -1f; }
		public void Pause() { m_startTime = -1f; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class ParticleSystem : Component
	{
		bool m_playing;
		public bool loop = true;
		public float startSize = 1f;
		public float duration = 5f;
		public bool playOnAwake = true;
		public bool isPlaying { get { return m_playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_playing = true; if (withChildren) foreach (ParticleSystem p in ChildSystems()) p.m_playing = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_playing = false; if (withChildren) foreach (ParticleSystem p in ChildSystems()) p.m_playing = false; }
		public void Clear() { }
		ParticleSystem[] ChildSystems() { return m_gameObject.GetComponentsInChildren<ParticleSystem>(true); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		// nothing moves it headless: asleep when it has no velocity
		public bool IsSleeping() { return velocity.sqrMagnitude < 1e-6f && angularVelocity.sqrMagnitude < 1e-6f; }
	}

	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}
	public class SpringJoint : Joint
	{
		public float spring = 2f, damper = 0.2f, minDistance, maxDistance;
	}

	// Image effect from Unity's standard assets: headless, it keeps its settings.
	public class MotionBlur : MonoBehaviour
	{
		public Shader shader;
	}

	public static class GL
	{
		public const int LINES = 1, TRIANGLES = 4, QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Color(Color c) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	// Immediate-mode GUI: what OnGUI draws in a frame is kept for the host to show; the host presses a button by its text
	// for one frame, as a tap does.
	public static class GUI
	{
		static readonly List<string> s_drawing = new List<string>();
		static string s_press, s_pressed;
		// Host side: the buttons and labels the last frame drew (button "text", label "text"); a button to press in the next frame.
		public static readonly List<string> Drawn = new List<string>();
		public static void Press(string text) { s_press = text; }
		internal static void BeginFrame() { s_drawing.Clear(); s_pressed = s_press; s_press = null; }
		internal static void EndFrame() { Drawn.Clear(); Drawn.AddRange(s_drawing); s_pressed = null; }

		public static bool Button(Rect position, string text) { s_drawing.Add("button \"" + text + "\""); return text == s_pressed; }
		public static void Label(Rect position, string text) { s_drawing.Add("label \"" + text + "\""); }
	}
}
