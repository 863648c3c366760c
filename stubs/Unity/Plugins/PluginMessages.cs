// Stand-in for the native side of the plug-ins' message channel (UnitySendMessage): what a plug-in answers reaches
// the game one frame later, on the main thread, as GameObject.Find(name).SendMessage(method, payload). Internal to
// the plug-in stand-ins; the game does not call it.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginMessages : MonoBehaviour
{
	static PluginMessages s_instance = null;
	static readonly Queue<Action> s_queue = new Queue<Action>();

	static void Ensure()
	{
		if (s_instance != null) return;
		// a new engine world (first use, or after everything was destroyed): answers meant for the old one are dropped
		s_queue.Clear();
		GameObject go = new GameObject("@PluginMessages");
		s_instance = go.AddComponent<PluginMessages>();
		UnityEngine.Object.DontDestroyOnLoad(go);
	}

	// Runs the action at the next frame.
	public static void Post(Action action)
	{
		Ensure();
		s_queue.Enqueue(action);
	}

	// Delivers message to method on the given GameObject at the next frame.
	public static void Send(GameObject target, string method, string message)
	{
		Post(delegate()
		{
			if (target != null) target.SendMessage(method, message);
			else Debug.LogError("Plug-in callback " + method + ": the target GameObject is gone");
		});
	}

	// Delivers message to method on the GameObject of that name at the next frame.
	public static void Send(string objectName, string method, string message)
	{
		Post(delegate()
		{
			GameObject go = GameObject.Find(objectName);
			if (go != null) go.SendMessage(method, message);
			else Debug.LogError("Plug-in callback " + method + ": no GameObject named " + objectName);
		});
	}

	void Update()
	{
		int count = s_queue.Count;
		for (int i = 0; i < count; i++)
		{
			s_queue.Dequeue()();
		}
	}
}
