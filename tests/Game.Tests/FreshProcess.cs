// What TestHost.Start() gives each test: the state of a fresh start of the program. The game and its stand-ins keep
// state in statics (UserInfo, MapInfo, PopupCameraManager's popups, Singleton<T> instances, plug-in flags, PlayerPrefs...)
// that a new process would start from their initial values: every static field of the game's and the stand-ins'
// assemblies is set back to its initial value (zero, then its class's static initializer run again), the device's
// language is the machine's (a test may set another), and the device's files (PlayerPrefs, persistentDataPath: GAME_DATA_DIR) are a new empty folder (or those of the start before: the
// program started again on the same device).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;

static class FreshProcess
{
	// the engine keeps its own state (Engine.Reset) and the host's tables; object ids stay unique in the process
	static readonly Type[] s_kept = { typeof(Engine), typeof(UnityEngine.Object) };

	class TypeReset
	{
		public Type type;
		public FieldInfo[] fields;				// static fields set back to zero
		public FieldInfo[] kept;				// static readonly fields of a reference type: the code may hold their object, it is refilled
		public Action<object>[] restoreKept;
		public Action cctor;					// the static initializer, run again
	}

	static List<TypeReset> s_resets;
	static string s_root, s_dir;
	static int s_count;
	static readonly System.Globalization.CultureInfo s_culture = System.Globalization.CultureInfo.CurrentUICulture;	// the machine's

	public static void Reset(bool newDevice)
	{
		if (newDevice || s_dir == null) NewDataDir();
		System.Globalization.CultureInfo.CurrentUICulture = s_culture;		// the device's language (Application.systemLanguage)
		if (s_resets == null) s_resets = Build();
		foreach (TypeReset r in s_resets)
		{
			object[] old = new object[r.kept.Length];
			for (int i = 0; i < r.kept.Length; i++) old[i] = r.kept[i].GetValue(null);
			foreach (FieldInfo f in r.fields) f.SetValue(null, null);
			if (r.cctor != null)
			{
				try { r.cctor(); }
				catch (Exception e) { Console.WriteLine("FreshProcess: static initializer of " + r.type + ": " + e.Message); }
			}
			for (int i = 0; i < r.kept.Length; i++) Refill(old[i], r.kept[i].GetValue(null), r.restoreKept[i]);
		}
	}

	// a new empty folder for the device's files; the one of the test before is removed
	static void NewDataDir()
	{
		if (s_root == null)
		{
			s_root = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
			AppDomain.CurrentDomain.ProcessExit += delegate { try { Directory.Delete(s_root, true); } catch (Exception) { } };
		}
		if (s_dir != null) try { Directory.Delete(s_dir, true); } catch (Exception) { }
		s_dir = Path.Combine(s_root, (++s_count).ToString());
		Directory.CreateDirectory(s_dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", s_dir);
	}

	// the fresh content goes into the object the field held, which the field holds again
	static void Refill(object old, object fresh, Action<object> restore)
	{
		if (old == null || fresh == null || ReferenceEquals(old, fresh)) return;
		Array a = old as Array;
		if (a != null) { if (fresh is Array && a.Length == ((Array)fresh).Length) Array.Copy((Array)fresh, a, a.Length); }
		else if (old is IDictionary)
		{
			IDictionary d = (IDictionary)old;
			d.Clear();
			foreach (DictionaryEntry e in (IDictionary)fresh) d[e.Key] = e.Value;
		}
		else if (old is IList)
		{
			IList l = (IList)old;
			l.Clear();
			foreach (object o in (IList)fresh) l.Add(o);
		}
		else if (old is ICollection)
		{
			// a queue, a stack, a set: emptied, then given the fresh one's items
			MethodInfo clear = old.GetType().GetMethod("Clear", Type.EmptyTypes);
			MethodInfo add = old.GetType().GetMethod("Add") ?? old.GetType().GetMethod("Enqueue") ?? old.GetType().GetMethod("Push");
			if (clear == null || add == null || add.GetParameters().Length != 1) { Console.WriteLine("FreshProcess: cannot refill " + old.GetType()); return; }
			clear.Invoke(old, null);
			foreach (object o in (IEnumerable)fresh) add.Invoke(old, new object[] { o });
		}
		restore(old);
	}

	static List<TypeReset> Build()
	{
		List<TypeReset> list = new List<TypeReset>();
		Assembly[] assemblies = { typeof(GameObject).Assembly, typeof(UserInfo).Assembly };
		List<Type> all = new List<Type>();
		foreach (Assembly asm in assemblies) all.AddRange(asm.GetTypes());
		foreach (Type t in all)
		{
			if (Array.IndexOf(s_kept, t) >= 0 || t.IsEnum || t.IsInterface || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
			if (t.IsGenericTypeDefinition) AddInstances(list, t, all);
			else Add(list, t, true);
		}
		return list;
	}

	// a generic class's statics, per closed type the game can make of it (Singleton<T>: one per class with a public
	// parameterless constructor); their shared static initializer is not run again: fields back to zero only
	static void AddInstances(List<TypeReset> list, Type def, List<Type> all)
	{
		Type[] ps = def.GetGenericArguments();
		if (ps.Length != 1 || def.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Length == 0) return;
		foreach (Type t in all)
			if (Fits(t, ps[0])) Add(list, def.MakeGenericType(t), false);
	}

	static bool Fits(Type t, Type p)
	{
		if (t.IsGenericTypeDefinition || t.IsPointer || t.IsByRefLike || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) return false;
		GenericParameterAttributes a = p.GenericParameterAttributes;
		if ((a & GenericParameterAttributes.ReferenceTypeConstraint) != 0 && t.IsValueType) return false;
		if ((a & GenericParameterAttributes.NotNullableValueTypeConstraint) != 0 && !t.IsValueType) return false;
		if ((a & GenericParameterAttributes.DefaultConstructorConstraint) != 0 && (t.IsAbstract || (!t.IsValueType && t.GetConstructor(Type.EmptyTypes) == null))) return false;
		foreach (Type c in p.GetGenericParameterConstraints()) if (!c.IsAssignableFrom(t)) return false;
		return true;
	}

	static void Add(List<TypeReset> list, Type t, bool runInitializer)
	{
		List<FieldInfo> fields = new List<FieldInfo>(), kept = new List<FieldInfo>();
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (f.IsLiteral || f.FieldType.IsPointer || f.FieldType.IsByRef || f.FieldType.IsByRefLike) continue;
			if (!f.IsInitOnly) fields.Add(f);
			else if (!f.FieldType.IsValueType) kept.Add(f);
		}
		if (fields.Count == 0 && kept.Count == 0) return;
		RuntimeHelpers.RunClassConstructor(t.TypeHandle);
		TypeReset r = new TypeReset { type = t, fields = fields.ToArray(), kept = kept.ToArray(), restoreKept = new Action<object>[kept.Count] };
		for (int i = 0; i < kept.Count; i++) r.restoreKept[i] = StoreInto(kept[i]);
		ConstructorInfo cctor = t.TypeInitializer;
		if (runInitializer && cctor != null) r.cctor = CallPointer(cctor.MethodHandle.GetFunctionPointer(), t);
		list.Add(r);
	}

	// runs a static initializer again (reflection would not: the runtime runs it once)
	static Action CallPointer(IntPtr fn, Type owner)
	{
		DynamicMethod m = new DynamicMethod("cctor_" + owner.Name, null, Type.EmptyTypes, owner.Module, true);
		ILGenerator il = m.GetILGenerator();
		il.Emit(OpCodes.Ldc_I8, (long)fn);
		il.Emit(OpCodes.Conv_I);
		il.EmitCalli(OpCodes.Calli, CallingConventions.Standard, typeof(void), Type.EmptyTypes, null);
		il.Emit(OpCodes.Ret);
		return (Action)m.CreateDelegate(typeof(Action));
	}

	// sets a static readonly field (FieldInfo.SetValue refuses once the class is initialised)
	static Action<object> StoreInto(FieldInfo f)
	{
		DynamicMethod m = new DynamicMethod("set_" + f.Name, null, new Type[] { typeof(object) }, f.Module, true);
		ILGenerator il = m.GetILGenerator();
		il.Emit(OpCodes.Ldarg_0);
		il.Emit(OpCodes.Castclass, f.FieldType);
		il.Emit(OpCodes.Stsfld, f);
		il.Emit(OpCodes.Ret);
		return (Action<object>)m.CreateDelegate(typeof(Action<object>));
	}
}
