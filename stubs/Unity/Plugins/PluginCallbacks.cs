// Stand-in helper for the plug-ins whose callbacks are the game's own interfaces (IInAppCallback,
// ISelectTargetCallback, DRATADEXOfferwallCallback live in the game's code, which this library cannot name): calls
// such a callback's method by name, and makes the game's own state-value classes by name. Internal.
using System;
using System.Reflection;
using UnityEngine;

internal static class PluginCallbacks
{
	public static void Call(object callback, string method, params object[] args)
	{
		if (callback == null) return;
		MethodInfo m = callback.GetType().GetMethod(method);
		if (m == null)
		{
			Debug.LogError("Plug-in callback " + callback.GetType().Name + " has no method " + method);
			return;
		}
		m.Invoke(callback, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	// An instance of the game's class typeName (from the callback's assembly, else the game's) with the given public fields set.
	public static object Make(object callback, string typeName, params string[] fieldsAndValues)
	{
		System.Type t = callback.GetType().Assembly.GetType(typeName) ?? Engine.FindType(typeName, typeof(object));
		if (t == null) return null;
		object o = Activator.CreateInstance(t);
		for (int i = 0; i + 1 < fieldsAndValues.Length; i += 2)
		{
			FieldInfo f = t.GetField(fieldsAndValues[i]);
			if (f != null) f.SetValue(o, fieldsAndValues[i + 1]);
		}
		return o;
	}
}
