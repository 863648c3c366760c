// Stand-in for the Unity player loop (Unity engine): scene table and loading, the frame loop (Start/Update/coroutines/Invoke/LateUpdate/OnGUI/destroy), life-cycle calls, Instantiate, inspector placeholders. Host API used by Player/ and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Type[]> s_scenes = new Dictionary<string, Type[]>();
		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static string s_pendingLevel;
		internal static readonly object NoReceiver = new object();
		const int FillDepth = 4;
		const int FillArrayCount = 6;		// an array's placeholders unless the prefab values say its length (PopupAquaCamera.m_arrBtn[3], MailBoxV2ListItem.m_arrNPC: 6 NPCs)

		class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float rate; }

		public static Action<string> Log = Console.WriteLine;

		public static List<GameObject> Roots { get { return s_roots; } }

		static readonly Dictionary<string, string[]> s_sceneObjects = new Dictionary<string, string[]>();
		public static void RegisterScene(string name, params Type[] rootBehaviours) { RegisterScene(name, rootBehaviours, new string[0]); }
		// rootObjects: plain root objects of the scene (no script of their own), named as the code finds them
		public static void RegisterScene(string name, Type[] rootBehaviours, string[] rootObjects) { s_scenes[name] = rootBehaviours; s_sceneObjects[name] = rootObjects; }

		// the children that a placeholder holds and that the code reaches by walking the hierarchy (not by Find, which a
		// placeholder answers anyway), as its prefab or scene file has them: key -> child paths; the key is a Resources
		// folder or path (the prefabs loaded from it) or the name of a scene object (scene table root, found by tag)
		static readonly Dictionary<string, string[]> s_knownChildren = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
		public static void RegisterChildren(string key, params string[] children) { s_knownChildren[key] = children; }
		// the tag a scene root carries, by its name (MainCamera: the object FindWithTag("MainCamera") finds)
		static readonly Dictionary<string, string> s_rootTags = new Dictionary<string, string>();
		public static void RegisterTag(string rootName, string tag) { s_rootTags[rootName] = tag; }
		// the scene scripts whose inspector fields the scene file leaves empty (the script makes or finds all it holds)
		static readonly HashSet<string> s_unfilled = new HashSet<string>();
		public static void RegisterUnfilled(string className) { s_unfilled.Add(className); }
		// the lengths of a script's array of serializable entries as its prefab holds them ("Class.field" -> for each
		// entry the length of its object arrays; as many entries as lengths)
		static readonly Dictionary<string, int[]> s_entryArrays = new Dictionary<string, int[]>();
		public static void RegisterEntryArray(string classField, params int[] innerLengths) { s_entryArrays[classField] = innerLengths; }
		// the inspector values of a prefab or scene object that the code needs ("Class.field" on every object carrying the
		// script, "object/Class.field" on the object of that name or its copies): the value, or the length of an array of placeholders
		static readonly Dictionary<string, object> s_prefabValues = new Dictionary<string, object>();
		public static void RegisterPrefabValue(string key, object value) { s_prefabValues[key] = value; }
		static readonly HashSet<Transform> s_knownMade = new HashSet<Transform>();
		internal static void AddKnownChildren(GameObject go, params string[] keys)
		{
			string[] children;
			foreach (string key in keys)
				if (s_knownChildren.TryGetValue(key, out children))
					foreach (string child in children)
					{
						Transform t = go.m_transform;
						foreach (string part in child.Split('/')) if ((t = t.Find(part)) != null) s_knownMade.Add(t);
					}
		}

		public static void LoadScene(string name)
		{
			Type[] types;
			if (!s_scenes.TryGetValue(name, out types)) { Debug.LogError("Level '" + name + "' couldn't be loaded: it is not in the scene table"); return; }
			bool first = string.IsNullOrEmpty(Application.s_loadedLevelName);
			foreach (GameObject go in s_roots.ToArray())
				if (!go.m_keep) DestroyNow(go);
			Application.s_loadedLevelName = name;
			Application.s_loadedLevel = new List<string>(s_scenes.Keys).IndexOf(name);
			Time.s_levelLoadTime = Time.s_time;
			List<GameObject> made = new List<GameObject>();
			foreach (string plain in s_sceneObjects[name])
			{
				GameObject go = new GameObject(plain);
				go.m_placeholder = true;
				AddKnownChildren(go, plain);
			}
			foreach (Type t in types)
			{
				GameObject go = new GameObject(t.Name);
				go.m_placeholder = true;
				string tag;
				if (s_rootTags.TryGetValue(t.Name, out tag)) go.m_tag = tag;
				AddComponentNoLife(go, t, true, 0);
				AddKnownChildren(go, t.Name);
				made.Add(go);
			}
			foreach (GameObject go in made) if (go.activeInHierarchy) ActivationChanged(go, true);
			if (!first)
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
					if (!mb.m_destroyed && mb.m_awoken && mb.m_gameObject.activeInHierarchy) CallMethod(mb, "OnLevelWasLoaded", Application.s_loadedLevel, false);
		}

		public static void Step(float deltaTime)
		{
			Input.NextFrame();
			Time.s_frameCount++;
			Time.s_unscaledDelta = deltaTime;
			Time.s_deltaTime = deltaTime * Time.timeScale;
			Time.s_time += Time.s_deltaTime;
			Time.s_realtime += deltaTime;
			int frame = Time.s_frameCount;

			MonoBehaviour[] list = s_behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
				if (Runs(mb) && !mb.m_started) { mb.m_started = true; CallStart(mb); }
			foreach (MonoBehaviour mb in list)
				if (Runs(mb) && mb.m_started) CallHook(mb, "Update");

			RunInvokes();
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done || c.m_yieldFrame >= frame || c.m_wait is WaitForEndOfFrame) continue;
				if (!Ready(c)) continue;
				Advance(c);
			}
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (Runs(mb) && mb.m_started) CallHook(mb, "LateUpdate");
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (Runs(mb) && mb.m_started) CallHook(mb, "OnGUI");
			GUI.EndFrame();
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done || !(c.m_wait is WaitForEndOfFrame)) continue;
				if (c.m_yieldFrame == frame && c.m_yieldInEndOfFrame) continue;
				c.m_yieldInEndOfFrame = true;
				Advance(c);
				c.m_yieldInEndOfFrame = true;
			}
			foreach (Coroutine c in s_coroutines) c.m_yieldInEndOfFrame = false;
			s_coroutines.RemoveAll(c => c.m_done);

			foreach (KeyValuePair<Object, float> d in s_destroyQueue.ToArray())
				if (d.Value <= Time.s_time) { s_destroyQueue.Remove(d); DestroyNow(d.Key); }
			if (s_pendingLevel != null) { string l = s_pendingLevel; s_pendingLevel = null; LoadScene(l); }
		}

		public static void Reset()
		{
			foreach (GameObject go in s_roots.ToArray()) DestroyNow(go);
			s_roots.Clear(); s_knownMade.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroyQueue.Clear();
			s_pendingLevel = null;
			Resources.s_cache.Clear();
			Time.s_time = Time.s_realtime = Time.s_deltaTime = Time.s_unscaledDelta = Time.s_levelLoadTime = 0f;
			Time.s_frameCount = 0; Time.timeScale = 1f;
			Application.s_loadedLevelName = ""; Application.s_loadedLevel = -1;
		}

		internal static void RequestLevel(string name) { s_pendingLevel = name; }

		// the application quits (the Player's quit): OnApplicationQuit to the live objects, then they are destroyed, as Unity does
		public static void Quit()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.m_awoken && mb.m_gameObject.activeInHierarchy) CallHook(mb, "OnApplicationQuit");
			foreach (GameObject go in s_roots.ToArray()) DestroyNow(go);
		}
		// the game asked to quit (Application.Quit)
		public static bool QuitRequested { get { return Application.s_quitRequested; } }

		static bool Runs(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy; }

		// ---- hierarchy bookkeeping

		internal static void AddRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }

		internal static IEnumerable<GameObject> AllSceneObjects(bool activeOnly)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject root in s_roots.ToArray()) Collect(root, activeOnly, r);
			return r;
		}
		static void Collect(GameObject go, bool activeOnly, List<GameObject> r)
		{
			if (go.m_destroyed || (activeOnly && !go.m_activeSelf)) return;
			r.Add(go);
			foreach (Transform t in go.m_transform.m_children) Collect(t.m_gameObject, activeOnly, r);
		}
		static void SubtreeActiveSelf(GameObject go, List<GameObject> r)
		{
			r.Add(go);
			foreach (Transform t in go.m_transform.m_children) if (t.m_gameObject.m_activeSelf) SubtreeActiveSelf(t.m_gameObject, r);
		}
		static void Subtree(GameObject go, List<GameObject> r)
		{
			r.Add(go);
			foreach (Transform t in go.m_transform.m_children) Subtree(t.m_gameObject, r);
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).m_gameObject;
			if (go == null) return;
			go.m_transform.root.m_gameObject.m_keep = true;
		}

		// ---- components and life cycle

		internal static bool CanCreate(Type t)
		{
			return !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters && t != typeof(Component) && t != typeof(Behaviour)
				&& t != typeof(MonoBehaviour) && t != typeof(Transform) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		internal static Component AddComponent(GameObject go, Type type, bool engineCreated, int depth)
		{
			if (type == typeof(Transform)) return go.m_transform;
			Component c = AddComponentNoLife(go, type, engineCreated, depth);
			if (go.activeInHierarchy) WakeNew(go);
			return c;
		}

		static Component AddComponentNoLife(GameObject go, Type type, bool engineCreated, int depth)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && go.GetComponent(rc.m_Type0) == null && CanCreate(rc.m_Type0)) AddComponentNoLife(go, rc.m_Type0, engineCreated, depth);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.m_engineCreated = engineCreated;
				s_behaviours.Add(mb);
				if (engineCreated && depth < FillDepth) FillInspector(mb, depth);
				if (engineCreated) ApplyPrefabValues(mb);
			}
			return c;
		}

		// Awake/OnEnable for the behaviours not yet awake in an active subtree (a component just added, with its placeholder children)
		static void WakeNew(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component o in go.m_components.ToArray())
				if (o is MonoBehaviour && !((MonoBehaviour)o).m_awoken && !o.m_destroyed) Wake((MonoBehaviour)o);
			foreach (Transform t in go.m_transform.m_children.ToArray()) WakeNew(t.m_gameObject);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken) { mb.m_awoken = true; CallHook(mb, "Awake"); }
			if (mb.m_enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy) CallHook(mb, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			List<GameObject> all = new List<GameObject>();
			SubtreeActiveSelf(go, all);
			foreach (GameObject g in all)
			{
				if (g.m_destroyed) continue;
				foreach (Component c in g.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed) continue;
					if (active) Wake(mb);
					else
					{
						if (mb.m_enabled && mb.m_awoken) CallHook(mb, "OnDisable");
						StopCoroutines(mb, null, null, null);
					}
				}
			}
		}

		static void CallStart(MonoBehaviour mb)
		{
			MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
			if (m == null) return;
			object r = Call(mb, m, null);
			if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, "Start");
		}

		internal static void CallHook(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return;
			object r = Call(mb, m, null);
			if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, name);
		}

		static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (Exception e) { LogException(e); }
			return null;
		}
		internal static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		static readonly Dictionary<(Type, string, int), MethodInfo> s_methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			(Type, string, int) key = (type, name, argCount);
			MethodInfo found;
			if (s_methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters) { found = m; break; }
				if (found != null) break;
			}
			s_methodCache[key] = found;
			return found;
		}

		// Calls a method by name with 0 or 1 argument (SendMessage, Invoke, StartCoroutine(string)); NoReceiver when there is none.
		internal static object CallMethod(MonoBehaviour mb, string name, object value, bool preferArg)
		{
			MethodInfo m1 = FindMethod(mb.GetType(), name, 1), m0 = FindMethod(mb.GetType(), name, 0);
			if (m1 != null && (value != null || m0 == null))
			{
				Type pt = m1.GetParameters()[0].ParameterType;
				object arg = value;
				if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(arg))
				{
					try { arg = pt.IsEnum ? Enum.ToObject(pt, arg) : Convert.ChangeType(arg, pt); }
					catch (Exception) { if (m0 == null) { Debug.LogError("SendMessage " + name + ": argument type mismatch"); return null; } arg = null; m1 = null; }
				}
				if (m1 != null) return Call(mb, m1, new object[] { arg });
			}
			if (m0 != null) return Call(mb, m0, null);
			return NoReceiver;
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.m_destroyed || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_owner = owner; c.m_methodName = methodName; c.m_routine = routine;
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.m_wait;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.s_time >= c.m_waitUntil;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).m_done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void Advance(Coroutine c)
		{
			while (!c.m_done)
			{
				if (c.m_owner.m_destroyed) { c.m_done = true; return; }
				IEnumerator top = c.m_stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.m_done = true; return; }
				if (c.m_done) return;
				if (!moved)
				{
					c.m_stack.Pop();
					if (c.m_stack.Count == 0) { c.m_done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.m_stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine && ((Coroutine)y).m_done) continue;
				c.m_wait = y;
				c.m_yieldFrame = Time.s_frameCount;
				if (y is WaitForSeconds) c.m_waitUntil = Time.s_time + ((WaitForSeconds)y).m_seconds;
				return;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine, Coroutine co)
		{
			foreach (Coroutine c in s_coroutines)
			{
				if (c.m_owner != owner) continue;
				if (methodName != null && c.m_methodName != methodName) continue;
				if (routine != null && c.m_routine != routine) continue;
				if (co != null && c != co) continue;
				c.m_done = true;
			}
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			s_invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.s_time + time, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry i in s_invokes.ToArray())
			{
				if (i.owner.m_destroyed) { s_invokes.Remove(i); continue; }
				if (i.time > Time.s_time || !s_invokes.Contains(i)) continue;
				if (i.rate > 0f) i.time += i.rate; else s_invokes.Remove(i);
				if (!i.owner.m_gameObject.activeInHierarchy) continue;
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.owner, m, null);
			}
		}

		// ---- destroy

		internal static void QueueDestroy(Object obj, float delay)
		{
			if ((object)obj == null || obj.m_destroyed) return;
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.s_time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>();
				Subtree(go, all);
				if (go.activeInHierarchy)
					foreach (GameObject g in all)
						if (g.activeInHierarchy)
							foreach (Component c in g.m_components.ToArray())
								if (c is MonoBehaviour && ((MonoBehaviour)c).m_enabled && ((MonoBehaviour)c).m_awoken) CallHook((MonoBehaviour)c, "OnDisable");
				foreach (GameObject g in all)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken) CallHook((MonoBehaviour)c, "OnDestroy");
				Transform p = go.m_transform.m_parent;
				if (p != null) p.m_children.Remove(go.m_transform); else s_roots.Remove(go);
				foreach (GameObject g in all)
				{
					g.m_destroyed = true;
					foreach (Component c in g.m_components) Forget(c);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.m_awoken)
				{
					if (mb.m_enabled && mb.m_gameObject.activeInHierarchy) CallHook(mb, "OnDisable");
					CallHook(mb, "OnDestroy");
				}
				comp.m_gameObject.m_components.Remove(comp);
				Forget(comp);
				return;
			}
			obj.m_destroyed = true;
		}

		static void Forget(Component c)
		{
			c.m_destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			s_behaviours.Remove(mb);
			StopCoroutines(mb, null, null, null);
			CancelInvoke(mb, null);
		}

		// ---- Instantiate

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) { Debug.LogError("The Object you want to instantiate is null."); return null; }
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).m_gameObject;
			if (srcGo == null)
			{
				Object copy = (Object)CloneObject(original);
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(srcGo, null, map);
			clone.m_name = srcGo.m_name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Value is MonoBehaviour) Remap(kv.Value, map);
			AddRoot(clone);
			if (position.HasValue) clone.m_transform.position = position.Value;
			if (rotation.HasValue) clone.m_transform.rotation = rotation.Value;
			if (clone.activeInHierarchy) ActivationChanged(clone, true);
			return original is GameObject ? (Object)clone : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.m_name, true);
			go.m_activeSelf = src.m_activeSelf; go.m_placeholder = src.m_placeholder; go.m_fillDepth = src.m_fillDepth; go.m_tag = src.m_tag; go.layer = src.layer;
			map[src] = go; map[src.m_transform] = go.m_transform;
			Transform t = go.m_transform;
			t.m_localPosition = src.m_transform.m_localPosition; t.m_localRotation = src.m_transform.m_localRotation; t.m_localScale = src.m_transform.m_localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			go.m_asset = false;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component cc = (Component)CloneObject(c);
				cc.m_gameObject = go;
				go.m_components.Add(cc);
				map[c] = cc;
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null)
				{
					mb.m_awoken = false; mb.m_started = false;
					OwnCollections(mb);
					s_behaviours.Add(mb);
				}
			}
			foreach (Transform ch in src.m_transform.m_children) CloneTree(ch.m_gameObject, t, map);
			return go;
		}

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object CloneObject(Object o)
		{
			Object c = (Object)s_memberwiseClone.Invoke(o, null);
			c.m_id = new Object().m_id;
			return c;
		}

		// after the shallow copy: the copy gets its own arrays/lists/dictionaries (same elements), and the delegates that a new
		// instance of its class holds (Unity does not copy them: the field initialisers' values stay)
		static readonly Dictionary<Type, object> s_newInstances = new Dictionary<Type, object>();
		static void OwnCollections(MonoBehaviour mb)
		{
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						object fresh;
						if (!s_newInstances.TryGetValue(mb.GetType(), out fresh)) s_newInstances[mb.GetType()] = fresh = Activator.CreateInstance(mb.GetType(), true);
						f.SetValue(mb, f.GetValue(fresh));
						continue;
					}
					object v = f.GetValue(mb);
					if (v == null) continue;
					if (v is Array) { f.SetValue(mb, ((Array)v).Clone()); continue; }
					Type vt = v.GetType();
					if (!vt.IsGenericType) continue;
					Type g = vt.GetGenericTypeDefinition();
					if (g == typeof(List<>) || g == typeof(Dictionary<,>) || g == typeof(HashSet<>))
						f.SetValue(mb, Activator.CreateInstance(vt, v));
				}
		}

		static void Remap(Object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					if (v == null) continue;
					Object o = v as Object;
					Object mapped;
					if (o != null) { if (map.TryGetValue(o, out mapped)) f.SetValue(target, mapped); continue; }
					Array a = v as Array;
					if (a != null && a.Rank == 1 && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						for (int i = 0; i < a.Length; i++)
						{
							Object e = a.GetValue(i) as Object;
							if (e != null && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
						}
						continue;
					}
					System.Collections.IList l = v as System.Collections.IList;
					if (l != null && !l.IsReadOnly && !l.IsFixedSize)
						for (int i = 0; i < l.Count; i++)
						{
							Object e = l[i] as Object;
							if (e != null && map.TryGetValue(e, out mapped)) l[i] = mapped;
						}
				}
		}

		// ---- inspector placeholders

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
			if (f.IsDefined(typeof(NonSerializedAttribute), true)) return false;
			// [HideInInspector] fields stay serialized in Unity; of them, only the camera a popup renders with is
			// always part of its prefab (PopupFriendV3Camera.m_cam), the others the code fills itself
			if (f.IsDefined(typeof(HideInInspector), true) && f.FieldType != typeof(Camera)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static void FillInspector(MonoBehaviour mb, int depth)
		{
			if (s_unfilled.Contains(mb.GetType().Name)) return;
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				if (t.Namespace == "UnityEngine") continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && ft.GetArrayRank() == 1 && typeof(Object).IsAssignableFrom(ft.GetElementType()))
					{
						Array cur = f.GetValue(mb) as Array;
						if (cur != null && cur.Length > 0) continue;
						Type et = ft.GetElementType();
						Object first = MakePlaceholder(mb, et, f.Name + "0", depth);
						if (first == null) continue;
						object length;
						int count = s_prefabValues.TryGetValue(t.Name + "." + f.Name, out length) ? (int)length : FillArrayCount;
						Array a = Array.CreateInstance(et, count);
						a.SetValue(first, 0);
						for (int i = 1; i < count; i++) a.SetValue(MakePlaceholder(mb, et, f.Name + i, depth), i);
						f.SetValue(mb, a);
					}
					else if (ft.IsArray && ft.GetArrayRank() == 1 && ft.GetElementType().IsDefined(typeof(SerializableAttribute), false)
						&& ft.GetElementType().IsClass && ft.GetElementType().GetConstructor(Type.EmptyTypes) != null)
					{
						// an array of serializable entries (CreditUIObject.m_CreditData): entries whose object fields are placeholders
						Array cur = f.GetValue(mb) as Array;
						if (cur != null && cur.Length > 0) continue;
						Type et = ft.GetElementType();
						int[] lengths;
						if (!s_entryArrays.TryGetValue(t.Name + "." + f.Name, out lengths)) lengths = null;
						int count = lengths != null ? lengths.Length : FillArrayCount;
						Array a = Array.CreateInstance(et, count);
						for (int i = 0; i < count; i++)
						{
							object entry = Activator.CreateInstance(et);
							Transform under = null;		// the entry's own transform (its first): its other objects sit under it
							foreach (FieldInfo ef in et.GetFields(BindingFlags.Instance | BindingFlags.Public))
							{
								string n = f.Name + i + "_" + ef.Name;
								if (typeof(Object).IsAssignableFrom(ef.FieldType))
								{
									Object o = MakePlaceholder(mb, ef.FieldType, n, depth, under);
									ef.SetValue(entry, o);
									if (under == null && ef.FieldType == typeof(Transform)) under = (Transform)o;
								}
								else if (ef.FieldType.IsArray && typeof(Object).IsAssignableFrom(ef.FieldType.GetElementType()))
								{
									int n2 = lengths != null ? lengths[i] : FillArrayCount;
									Array inner = Array.CreateInstance(ef.FieldType.GetElementType(), n2);
									for (int j = 0; j < n2; j++) inner.SetValue(MakePlaceholder(mb, ef.FieldType.GetElementType(), n + j, depth, under), j);
									ef.SetValue(entry, inner);
								}
							}
							a.SetValue(entry, i);
						}
						f.SetValue(mb, a);
					}
					else if (typeof(Object).IsAssignableFrom(ft))
					{
						if (f.GetValue(mb) != null) continue;
						Object v = MakePlaceholder(mb, ft, f.Name, depth);
						if (v != null) f.SetValue(mb, v);
					}
				}
			}
		}

		static void ApplyPrefabValues(MonoBehaviour mb)
		{
			string obj = mb.m_gameObject.m_name.Replace("(Clone)", "");
			foreach (KeyValuePair<string, object> v in s_prefabValues)
			{
				int slash = v.Key.IndexOf('/'), dot = v.Key.LastIndexOf('.');
				if ((slash >= 0 && v.Key.Substring(0, slash) != obj) || v.Key.Substring(slash + 1, dot - slash - 1) != mb.GetType().Name) continue;
				FieldInfo f = mb.GetType().GetField(v.Key.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null && f.FieldType.IsInstanceOfType(v.Value)) f.SetValue(mb, v.Value);
			}
		}

		static Object MakePlaceholder(MonoBehaviour owner, Type type, string name, int depth, Transform parent = null)
		{
			// a script field that names the very class of a script above it in the prefab is its reference back to that object
			if (typeof(MonoBehaviour).IsAssignableFrom(type))
				for (Transform up = owner.m_gameObject.m_transform; up != null; up = up.m_parent)
					foreach (Component c in up.m_gameObject.m_components)
						if (c.GetType() == type && !c.m_destroyed) return c;
			// in a scene, a script field whose class a scene root carries refers to that root (roots are made in table order)
			if (typeof(MonoBehaviour).IsAssignableFrom(type) && depth == 0 && !owner.m_gameObject.m_asset)
				foreach (GameObject root in s_roots)
					if (root.m_placeholder && !root.m_destroyed && root != owner.m_gameObject)
						foreach (Component c in root.m_components)
							if (c.GetType() == type && !c.m_destroyed) return c;
			// a script field whose class keeps its one instance (a static field of its class) refers to the one the scene has
			// awake: a placeholder would be a second, live instance taking the first one's place
			if (typeof(MonoBehaviour).IsAssignableFrom(type) && Array.Exists(type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), f => f.FieldType == type))
				foreach (MonoBehaviour mb in s_behaviours)
					if (mb.GetType() == type && mb.m_awoken && !mb.m_destroyed) return mb;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (type != typeof(GameObject) && type != typeof(Transform) && !CanCreate(type)) return null;
				// a field named after a child that the prefab holds (Children table, made before the script) refers to it
				Transform known = FindPlaceholder(owner.m_gameObject.m_transform, name);
				if (known != null)
				{
					if (type == typeof(GameObject)) return known.m_gameObject;
					if (type == typeof(Transform)) return known;
					return known.m_gameObject.GetComponent(type);
				}
				Transform under = parent ?? owner.m_gameObject.m_transform;
				GameObject child = new GameObject(name, true);
				child.m_placeholder = true;
				child.m_fillDepth = depth + 1;
				child.m_transform.m_parent = under;
				under.m_children.Add(child.m_transform);
				child.m_asset = false;
				if (type == typeof(GameObject)) return child;
				if (type == typeof(Transform)) return child.m_transform;
				return AddComponentNoLife(child, type, true, depth + 1);
			}
			if (type.IsAbstract || type == typeof(Object) || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.m_name = name;
			return o;
		}

		static Transform FindPlaceholder(Transform t, string name)
		{
			foreach (Transform c in t.m_children)
			{
				if (c.m_gameObject.m_name == name && s_knownMade.Contains(c) && !c.m_gameObject.m_destroyed) return c;
				Transform found = FindPlaceholder(c, name);
				if (found != null) return found;
			}
			return null;
		}

		// a placeholder prefab for Resources.Load: an asset GameObject (not in the scene) with the MonoBehaviour of its name
		internal static GameObject MakePrefab(string name, string path = "")
		{
			GameObject go = new GameObject(name, true);
			go.m_placeholder = true;
			AddKnownChildren(go, path.Substring(0, Math.Max(0, path.LastIndexOf('/'))), path);
			Type t = FindType(name, typeof(MonoBehaviour));
			if (t != null && CanCreate(t)) AddComponentNoLife(go, t, true, 0);
			return go;
		}

		static readonly Dictionary<string, Type> s_typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name, Type baseType)
		{
			string key = baseType.Name + ":" + name;
			Type found;
			if (s_typeCache.TryGetValue(key, out found)) return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && baseType.IsAssignableFrom(t) && (found == null || t.Namespace == null)) found = t;
			}
			s_typeCache[key] = found;
			return found;
		}
	}
}
