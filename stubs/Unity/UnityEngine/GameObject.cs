// Stand-in for UnityEngine.GameObject (Unity engine): components, active flags, layer, tag, Find, messages; placeholder objects add a component when asked for one.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_asset;        // a prefab/asset root: never in the scene, never active
		internal bool m_placeholder;  // stands for an object made in the editor: GetComponent adds what is asked for
		internal int m_fillDepth = 1; // how deep among the inspector fields filled with placeholders (what it adds fills no deeper than Engine.FillDepth)
		internal bool m_keep;         // DontDestroyOnLoad
		internal string m_tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			m_name = name;
			m_asset = asset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!asset) Engine.AddRoot(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || m_destroyed) return false;
				Transform p = m_transform.m_parent;
				return p == null ? !m_asset : p.m_gameObject.activeInHierarchy;
			}
		}
		internal bool ActiveSelfChain
		{
			get { return m_activeSelf && !m_destroyed && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.ActiveSelfChain); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool before = activeInHierarchy;
			m_activeSelf = value;
			bool after = activeInHierarchy;
			if (before != after) Engine.ActivationChanged(this, after);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, false, 0); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className, typeof(Component));
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			if (m_placeholder && !m_destroyed && typeof(Component).IsAssignableFrom(type) && Engine.CanCreate(type))
				return Engine.AddComponent(this, type, true, m_fillDepth);
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && c.GetType().Name == type) return c;
			if (m_placeholder && !m_destroyed)
			{
				Type t = Engine.FindType(type, typeof(Component));
				if (t != null && Engine.CanCreate(t)) return Engine.AddComponent(this, t, true, m_fillDepth);
			}
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> r = new List<T>();
			foreach (Component c in m_components) if (!c.m_destroyed && c is T) r.Add((T)c);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			if (!ActiveSelfChain) return null;
			foreach (Component c in m_components) if (!c.m_destroyed && c is T) return (T)c;
			foreach (Transform t in m_transform.m_children)
			{
				if (!t.m_gameObject.m_activeSelf) continue;
				T r = t.m_gameObject.GetComponentInChildren<T>();
				if (r != null) return r;
			}
			return m_placeholder ? GetComponent<T>() : null;	// a placeholder's prefab had one (on its deepest first child)
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> r = new List<T>();
			CollectInChildren(r, includeInactive);
			return r.ToArray();
		}
		void CollectInChildren<T>(List<T> r, bool includeInactive) where T : Component
		{
			if (!includeInactive && !m_activeSelf) return;
			foreach (Component c in m_components) if (!c.m_destroyed && c is T) r.Add((T)c);
			foreach (Transform t in m_transform.m_children) t.m_gameObject.CollectInChildren(r, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in m_components.ToArray())
					if (c is MonoBehaviour && !c.m_destroyed && Engine.CallMethod((MonoBehaviour)c, methodName, value, false) != Engine.NoReceiver) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + m_name + ")");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + m_name + ")");
		}
		bool Broadcast(string methodName, object value)
		{
			if (!activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed && Engine.CallMethod((MonoBehaviour)c, methodName, value, false) != Engine.NoReceiver) received = true;
			foreach (Transform t in m_transform.m_children.ToArray())
				if (t.m_gameObject.Broadcast(methodName, value)) received = true;
			return received;
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.IndexOf('/') >= 0)
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject root in Engine.Roots)
				{
					if (root.m_destroyed || !root.m_activeSelf || root.m_name != first) continue;
					if (slash < 0) return root;
					Transform t = root.m_transform.Find(path.Substring(slash + 1));
					if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.AllSceneObjects(true))
				if (go.m_name == name) return go;
			return null;
		}
		// The scene files are not written: when no object carries the tag, a placeholder root object stands for the one the
		// scene had (named and tagged so; it answers GetComponent by adding the component asked for).
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.AllSceneObjects(true))
				if (go.m_tag == tag) return go;
			if (string.IsNullOrEmpty(tag) || tag == "Untagged") return null;
			GameObject made = new GameObject(tag);
			made.m_tag = tag;
			made.m_placeholder = true;
			Engine.AddKnownChildren(made, tag);
			return made;
		}
	}
}
