// Stand-in for UnityEngine.Object (Unity engine): names, Unity-style null for destroyed objects, Instantiate (copies), Destroy at the end of the frame, DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal string m_name = "";
		internal bool m_destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? (c.m_gameObject != null ? c.m_gameObject.m_name : "") : m_name; }
			set { Component c = this as Component; if (c != null) { if (c.m_gameObject != null) c.m_gameObject.m_name = value; } else m_name = value; }
		}


		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && m_destroyed); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
		public static void DestroyObject(Object obj) { Engine.QueueDestroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Engine.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }
		// the active objects of that type (GameObjects, or components on them)
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in Engine.AllSceneObjects(true)) { if (type.IsInstanceOfType(go)) r.Add(go); foreach (Component c in go.m_components) if (type.IsInstanceOfType(c)) r.Add(c); }
			return r.ToArray();
		}
	}
}
