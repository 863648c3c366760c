/*
 * Loads a fish model for a FishData entry and hands a fresh instance to a callback, doing the work
 * in a coroutine on a lazily created loader object that survives scene loads. It tries the prefab
 * under Fish/Prefabs first and falls back to the patch asset bundle, waiting frame by frame until
 * the bundle manager holds it.
 */
using UnityEngine;
using System.Collections;

public class FishLoader : MonoBehaviour {
	private static FishLoader s_instance = null;
	/// <summary>
	/// Created on first access, placed on layer 14 and kept across scene loads.
	/// </summary>
	private static FishLoader Instance
	{
		get
		{
			if (s_instance != null) return s_instance;
			GameObject go = new GameObject("@FishLoader");
			go.layer = 14;
			s_instance = go.AddComponent<FishLoader>();
			DontDestroyOnLoad(go);
			return s_instance;
		}
	}

	public delegate void DelegateFishLoaded(GameObject o);

	// Use this for initialization
	private void Start () {
	}

	public static void LoadFish(FishData fish, DelegateFishLoaded func) {
		Instance._LoadFish(fish, func);
	}

	private void _LoadFish(FishData fish, DelegateFishLoaded func) {
		StartCoroutine(LoadFishAfter(fish, func));
	}

	/// <summary>
	/// The first yield delays work by one frame, so func never runs inside the LoadFish call
	/// itself.
	/// </summary>
	private IEnumerator LoadFishAfter(FishData fish, DelegateFishLoaded func) {
		yield return null;


		string path = "Fish/Prefabs/" + fish.m_strModel;
		GameObject obj = Resources.Load(path) as GameObject;
		if (null != obj) {
			if (D.L) {
				Debug.LogError("FishLoader: loaded from Resources, " + path);
			}
			func(GameObject.Instantiate(obj) as GameObject);
			yield break;
		}


		string url = PatchInfo.WWWFilePatchByName(fish.m_strModelPatch);
		AssetBundle ab = AssetBundleManager.GetAssetBundle(url);
		if (ab == null) {
			AssetBundleManager.LoadAssetBundle(url, null, AssetBundleManager.LoadPriority.Low);
		}
		// Polls once per frame; func is called only after the bundle becomes available.
		while (ab == null) {
			yield return null;
			ab = AssetBundleManager.GetAssetBundle(url);
		}
		GameObject goLoaded = null;
		// With a Pro licence the asset loads asynchronously; otherwise it loads synchronously.
		if(Application.HasProLicense())
		{
			AssetBundleRequest req = ab.LoadAsync(fish.m_strModel, typeof(GameObject));
			yield return req;
			goLoaded = GameObject.Instantiate(req.asset) as GameObject;
		} else {
			UnityEngine.Object asset = ab.Load(fish.m_strModel, typeof(GameObject));	
			goLoaded = GameObject.Instantiate(asset) as GameObject;
		}
		if (D.L) {
			Debug.LogError("FishLoader: loaded from patch, " + url + ", " + goLoaded.name);
		}
		func(goLoaded);
	}
}
