/*
 * Loads patch content for the game. This includes two asset bundles of fish models and fonts, a
 * game data bundle read as JSON text, and sets of water wave textures. A single hidden object
 * survives scene loads and is created on first use of Instance. Its Start coroutine downloads the
 * fish and font bundles, reports progress and then runs the callback registered through Load.
 * LoadFish looks under Resources first and otherwise waits until that download has finished before
 * reading from the fish bundle. Clean unloads both bundles and destroys the object; the next
 * Instance access creates a fresh one, which downloads again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PatchLoader2 : MonoBehaviour
{
	/// <summary>
	/// Progress steps are fractions of this value: 0, 1/6 ≈ 0.167, 5/6 ≈ 0.833, and finally 1.
	/// </summary>
	private const float MAX_PROGRESS = 6f;

    public AssetBundle m_fish = null;
    public AssetBundle m_font = null;
    private bool m_loaded;

	/// <summary>
	/// Empty defaults let StartAfter call both callbacks without null checks, even when Load was
	/// never called.
	/// </summary>
	PopupDelegateAction m_funcLoaded = () => {};
	PopupDelegateProcress m_funcProgress = (a) => {};

	static PatchLoader2 s_instance; 
	static PatchLoader2 Instance
	{
		get {
			if (null != s_instance) return s_instance;
			GameObject obj = new GameObject("@PatchLoader2");
			obj.layer = (int)GameLayer.Ignore;
			s_instance = obj.AddComponent<PatchLoader2>();
			// Kept across scene loads, so the downloaded bundles stay available until Clean is
			// called.
			DontDestroyOnLoad(obj);
			return s_instance;
		}
	}

	public static void Clean()
	{
		if (s_instance == null) return;
        // Unload(false) frees the bundle but leaves any already loaded assets in memory.
        if (s_instance.m_fish != null) { s_instance.m_fish.Unload(false); s_instance.m_fish = null; }
        if (s_instance.m_font != null) { s_instance.m_font.Unload(false); s_instance.m_font = null; }
        GameObject obj = s_instance.gameObject;
		s_instance = null;
		Destroy(obj);
	}

    public static void Load(PopupDelegateAction func, PopupDelegateProcress funcProgress)
    {
        // After loading, the callback runs at once and funcProgress is ignored. Before that, both
        // callbacks are stored, replacing any stored earlier, and StartAfter runs them when it
        // finishes.
        if (Instance.m_loaded)
        {
            func();
        }
        else
        {
            Instance.m_funcLoaded = func;
            Instance.m_funcProgress = funcProgress;
        }
    }

    public static AssetBundle GetFont()
    {
        // Unlike the other static methods, this one never creates the instance, so it returns null
        // until something else has used Instance.
        if(s_instance == null)
        {
            return null;
        }
        if(s_instance.m_font == null)
        {
            return null;
        }
        return s_instance.m_font;
    }

    void Start()
    {
        StartCoroutine(StartAfter());
    }

	IEnumerator StartAfter()
	{
		// Waits one frame so a Load call made just after creation can register its callbacks
		// before the first progress report.
		yield return null;
		m_funcProgress(1f / MAX_PROGRESS * 0);
		string url = PatchInfo.WWWFilePatchFish;
        {
            WWW web = new WWW(url);
            yield return web;
            // Loading continues after a failed download. m_fish takes whatever web.assetBundle
            // returns, and LoadFishAfter passes null on when it is null.
            if (web.error != null) if (D.L) Debug.LogError("PATCH FILE NOT FOUND, " + url);
            m_fish = web.assetBundle;
        }
		m_funcProgress(1f / MAX_PROGRESS * 1);
		string url2 = PatchInfo.WWWFilePatchFont;
		{
			WWW web = new WWW(url2);
			yield return web;
			if (web.error != null) if (D.L) Debug.LogError("PATCH FILE NOT FOUND, " + url2);
			m_font = web.assetBundle;
		}
		m_funcProgress(1f / MAX_PROGRESS * 5);
		m_funcProgress(1f / MAX_PROGRESS * 6);
		yield return null;
		m_funcProgress(1f);
        // m_loaded is set even if a download failed; it only means the loading attempt has
        // finished.
        m_loaded = true;
        m_funcLoaded();
		// Resets both callbacks so they run only once and are not kept alive by the instance.
		m_funcLoaded = () => {};
		m_funcProgress = (a) => {};
	}

	public delegate void DelegateGameData(string s);

	public static void LoadGameData(DelegateGameData func)
    {
        Instance._LoadGameData(func);
    }

	void _LoadGameData(DelegateGameData func)
    {
        StartCoroutine(LoadGameDataAfter(func));
    }

	IEnumerator LoadGameDataAfter(DelegateGameData func)
    {
        string url = PatchInfo.WWWFilePatchData;
        WWW web = new WWW(url);
        yield return web;
        if (web.error != null)
        {
			if (D.L) Debug.LogError("PATCH FILE NOT FOUND, " + url);
            // Both a download error and success are reported through func, with null meaning no
            // data.
            func(null);
            yield break;
        }
        AssetBundle ab = web.assetBundle;
        TextAsset ta = ab.Load("data", typeof(TextAsset)) as TextAsset;
        string json = ta.text;
        // Unload(true) also destroys the loaded TextAsset, so its text is copied out before this
        // call.
        ab.Unload(true);
        func(json);
    }

	public delegate void DelegateFishLoaded(Object o);

	public static void LoadFish(string fish_model, DelegateFishLoaded func)
    {
        Instance._LoadFish(fish_model, func);
    }

	void _LoadFish(string fish_model, DelegateFishLoaded func)
	{
		StartCoroutine(LoadFishAfter(fish_model, func));
	}

	IEnumerator LoadFishAfter(string fish_model, DelegateFishLoaded func)
	{
        yield return null;
        string path = "Fish/Prefabs/" + fish_model;
        Object src = Resources.Load(path);
        // A prefab under Resources/Fish/Prefabs takes priority, and that path works before any
        // bundle has been downloaded.
        if (null != src)
        {
            func(src);
            yield break;
        }
        while (!m_loaded) yield return null;
        if (m_fish == null) { func(null); yield break; }
        // The asynchronous load is used only when Application.HasProLicense returns true;
        // otherwise the prefab is loaded synchronously.
        if (Application.HasProLicense())
        {
            AssetBundleRequest req = m_fish.LoadAsync(fish_model, typeof(GameObject));
            yield return req;
            func(req.asset);
        }
        else
        {
            Object prefab = (Object)m_fish.Load(fish_model, typeof(GameObject));
            func(prefab);
        }
	}

	public delegate void DelegateFishLoadedAfter(long i, Object o);

	public static void LoadFish(int loadOrder, string fish_model, DelegateFishLoadedAfter func)
	{
		Instance._LoadFish(loadOrder, fish_model, func);
	}
	
	void _LoadFish(int loadOrder, string fish_model, DelegateFishLoadedAfter func)
	{
		StartCoroutine(LoadFishAfter(loadOrder, fish_model, func));
	}
	
	/// <summary>
	/// Same lookup as the overload above, but loadOrder is passed back with the result so callers
	/// can match replies from parallel requests.
	/// </summary>
	IEnumerator LoadFishAfter(int loadOrder, string fish_model, DelegateFishLoadedAfter func)
	{
        yield return null;
        string path = "Fish/Prefabs/" + fish_model;
        Object src = Resources.Load(path);
        if (null != src)
        {
            func(loadOrder, src);
            yield break;
        }
        while (!m_loaded) yield return null;
        if (m_fish == null) { func(loadOrder, null); yield break; }
        if (Application.HasProLicense())
        {
            AssetBundleRequest req = m_fish.LoadAsync(fish_model, typeof(GameObject));
            yield return req;
            func(loadOrder, req.asset);
        }
        else
        {
            Object prefab = (Object)m_fish.Load(fish_model, typeof(GameObject));
            func(loadOrder, prefab);
        }
	}
    
	/// <summary>
	/// Returns synchronously without waiting for the download, so it passes null while the fish
	/// bundle is still loading or failed to load.
	/// </summary>
	public static void LoadFishImmediately(long nUID, string fish_model, DelegateFishLoadedAfter func)
	{
        string path = "Fish/Prefabs/" + fish_model;
        Object src = Resources.Load(path);
        if (null != src)
        {
            func(nUID, src);
            return;
        }
        if (Instance.m_fish == null)
        {
            if (D.L) Debug.LogError("LoadFishImmediately fail: not loaded, " + fish_model);
            func(nUID, null);
            return;
        }
		Object prefab = (Object)Instance.m_fish.Load(fish_model, typeof(GameObject));
        func(nUID, prefab);
	}

    public delegate void DelegateWaterLoaded(Texture[] water);

    public static void LoadWater(int id, DelegateWaterLoaded func)
    {
        Instance._LoadWater(id, func);
    }
    
    public void _LoadWater(int id, DelegateWaterLoaded func)
    {
        StartCoroutine(LoadWaterAfter(id, func));
    }
    
    IEnumerator LoadWaterAfter(int id, DelegateWaterLoaded func)
    {
        yield return null;
        List<Texture> list = new List<Texture>();
        // IDs 1, 2 and 4 come from downloaded bundles, ID 3 from Resources, and any other ID gives
        // an empty array. func is called in every case.
        if (id==1 || id ==2 || id ==4)
        {
            string url;
            if (id == 1) url = PatchInfo.WWWFilePatchWater1;
            else if (id == 2) url = PatchInfo.WWWFilePatchWater2;
            else url = PatchInfo.WWWFilePatchWater4;
            WWW web = new WWW(url);
            yield return web;
            if (web.error != null)
            {
                if (D.L) Debug.LogError("PATCH FILE NOT FOUND, " + url);
                func(list.ToArray());
                yield break;
            }
            AssetBundle ab = web.assetBundle;
            for (int i = 1; i < 10; ++i)
            {
                // The frames are named by zero-padded ID and index: ID 2, frame 3 gives
                // "tex_wave002_03".
                string tex = string.Format("tex_wave{0:000}_{1:00}", id, i);
                if (Application.HasProLicense())
                {
                    AssetBundleRequest req = ab.LoadAsync(tex, typeof(Texture));
                    yield return req;
                    if (req.asset == null)
                    {
                        // Frames 1 to 9 are loaded in order and stop at the first missing one, so
                        // the array holds only the frames that come before a gap.
                        break;
                    }
                    list.Add((Texture)req.asset);
                }
                else
                {
                    Object o = (Object)ab.Load(tex, typeof(Texture));
                    if (o == null)
                    {
                        break;
                    }
                    list.Add((Texture)o);
                }
            }
            // Unload(false) frees the bundle but keeps the textures already collected in the list.
            web.assetBundle.Unload(false);
        }
        else if (id == 3)
        {
            for (int i = 1; i < 10; ++i)
            {
                string tex = string.Format("tex_wave{0:000}_{1:00}", id, i);
                Object o = Resources.Load("Map/WaterTexture/" + tex, typeof(Texture));
                if (o == null)
                {
                    break;
                }
                list.Add((Texture)o);
            }
        }
        else
        {
            if(D.L) Debug.LogError("unknown water id="+id);
        }
        func(list.ToArray());
    }

}
