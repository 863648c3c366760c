/*
 * Loads asset bundles from URLs into a lazily created, scene-persistent singleton and caches each
 * one by URL in a dictionary of AssetBundleRef entries. Static callers go through Instance, which
 * creates the host GameObject on first use. Loads run as coroutines that move each entry through
 * Queue, OnLoad and then Loaded or back to Unload. Setting an entry to Loaded fires its waiting
 * callbacks. Unload calls filter cached entries by state and priority and release them one frame
 * later in a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager : MonoBehaviour
{
    /// <summary>
    /// Lifecycle of an entry: Unload, then Queue when requested, OnLoad while downloading, Loaded
    /// on success; a failed download or an unload returns it to Unload.
    /// </summary>
    public enum LoadState
    {
        Unload,
        Queue,
        OnLoad,
        Loaded,
    }

    /// <summary>
    /// Only the bulk unload filters read this: UnloadAssetBundlesLowPriority drops Low entries, and
    /// UnloadAssetBundlesExceptAlwayPriority drops everything except Always.
    /// </summary>
    public enum LoadPriority
    {
        Low,
        High,
        Always,
    }

    /// <summary>
    /// One cache entry per URL, holding the bundle, its load state and the callbacks waiting for it
    /// to finish loading.
    /// </summary>
    public class AssetBundleRef
    {
        public string URL;
        public AssetBundle Bundle;
        public LoadPriority Priority;

        LoadState m_state;

        List<DelegateAssetBundleLoaded> m_listDelegateLoaded = null;

        public AssetBundleRef(string _url)
        {
            URL = _url;
            m_state = LoadState.Unload;
        }

        public LoadState State
        {
            get
            {
                return m_state;
            }
            // Reaching Loaded calls every queued callback with Bundle, then clears the list so a
            // later reload does not call them twice. Bundle must therefore be assigned before
            // State is set to Loaded.
            set
            {
                m_state = value;

                if (m_state == LoadState.Loaded && ListDelegateLoaded != null)
                {
                    foreach (DelegateAssetBundleLoaded caller in ListDelegateLoaded)
                    {
                        caller(Bundle);
                    }

                    ListDelegateLoaded.Clear();
                }
            }
        }

        public List<DelegateAssetBundleLoaded> ListDelegateLoaded
        {
            get
            {
                if (m_listDelegateLoaded != null)
                {
                    return m_listDelegateLoaded;
                }

                m_listDelegateLoaded = new List<DelegateAssetBundleLoaded>();
                return m_listDelegateLoaded;
            }
        }

        /// <summary>
        /// Entries that are not Loaded are left untouched. The state is written to m_state
        /// directly, so the State setter and its callback logic are skipped.
        /// </summary>
        public void Unload(bool unloadAllObject)
        {
            if (m_state != LoadState.Loaded)
            {
                return;
            }

            Bundle.Unload(unloadAllObject);
            Bundle = null;
            m_state = LoadState.Unload;
        }
    } // public class AssetBundleRef

    public delegate void DelegateAssetBundleLoaded(AssetBundle ab);

    static AssetBundleManager s_instance;

    Dictionary<string, AssetBundleRef> m_dicAssetBundle;

    /// <summary>
    /// On first use this builds a GameObject that survives scene loads and adds the manager to it.
    /// Clean or OnDestroy reset s_instance, and the next access builds a new one.
    /// </summary>
    static AssetBundleManager Instance
    {
        get
        {
            if (s_instance != null)
            {
                return s_instance;
            }

            GameObject c = new GameObject("@AssetBundleManager");
            c.layer = 14;
            s_instance = c.AddComponent<AssetBundleManager>();
            DontDestroyOnLoad(c);
            return s_instance;
        }
    }

    // 무조건 부른다!!!!!
    public static void Clean()
    {
        if (s_instance == null)
        {
            return;
        }

        GameObject c = s_instance.gameObject;
        s_instance = null;
        Destroy(c);
    }

    Dictionary<string, AssetBundleRef> DicAssetBundle
    {
        get
        {
            if (m_dicAssetBundle != null)
            {
                return m_dicAssetBundle;
            }
            m_dicAssetBundle = new Dictionary<string, AssetBundleRef>();
            return m_dicAssetBundle;
        }
    }

    void Start(){}

    /// <summary>
    /// A cached Loaded bundle is passed to the callback at once. Otherwise the callback waits in
    /// the entry's list until the State setter reaches Loaded.
    /// </summary>
    public static void LoadAssetBundle(string url, DelegateAssetBundleLoaded delegateLoaded, LoadPriority priority = LoadPriority.Low)
    {
        if (Instance.DicAssetBundle.ContainsKey(url))
        {   
            AssetBundleRef abRef = Instance.DicAssetBundle[url];
            // Each call overwrites the priority, so the last caller wins. For example, Always
            // followed by Low leaves the bundle exposed to UnloadAssetBundlesLowPriority.
            abRef.Priority = priority;

            if (abRef.State == LoadState.Loaded && delegateLoaded != null)
            {
                delegateLoaded(abRef.Bundle);
            }

            if (abRef.State != LoadState.Loaded && delegateLoaded != null)
            {
                abRef.ListDelegateLoaded.Add(delegateLoaded);
            }

            // Queue or OnLoad means a load is already pending, so only Unload starts a new one.
            // This also retries a URL whose earlier download failed.
            if (abRef.State == LoadState.Unload)
            {
                // The coroutine is started by its method name, so renaming SubLoadAssetBundle
                // would stop it from being found.
                Instance.StartCoroutine("SubLoadAssetBundle", abRef);
            }
        }
        else
        {
            AssetBundleRef abRef = new AssetBundleRef(url);
            abRef.Priority = priority;
            abRef.State = LoadState.Queue;

            if (delegateLoaded != null)
            {
                abRef.ListDelegateLoaded.Add(delegateLoaded);
            }

            Instance.DicAssetBundle.Add(url, abRef);
            Instance.StartCoroutine("SubLoadAssetBundle", abRef);
        }
    }

    /// <summary>
    /// Downloads the bundle with WWW and waits for it to finish. The State assignments here are
    /// what trigger the callbacks.
    /// </summary>
    IEnumerator SubLoadAssetBundle(AssetBundleRef abRef)
    {
        abRef.State = LoadState.OnLoad;

        WWW web = new WWW(abRef.URL);
        yield return web;

        if (web.error != null)
        {
            if (D.L) Debug.LogError("ASSETBUNDLE IS NOT FOUND. (" + abRef.URL + ")");
            // On failure the waiting callbacks stay queued, and they fire if a later
            // LoadAssetBundle call for this URL succeeds.
            abRef.State = LoadState.Unload;
            yield break;
        }

        abRef.Bundle = web.assetBundle;
        abRef.State = LoadState.Loaded;
    }

    /// <summary>
    /// Returns null for unknown URLs and for entries still queued, loading or failed. Because it
    /// goes through Instance, it also creates the manager if none exists.
    /// </summary>
    public static AssetBundle GetAssetBundle(string url)
    {
        if (Instance.DicAssetBundle.ContainsKey(url))
        {
            AssetBundleRef abRef = Instance.DicAssetBundle[url];

            if (abRef.State == LoadState.Loaded)
            {
                return abRef.Bundle;
            }
        }

        return null;
    }

    public static void LoadAssetBundleList(List<string> listURL, LoadPriority priority = LoadPriority.Low)
    {   
        Instance._LoadAssetBundleList(listURL, priority);
    }
    /// <summary>
    /// Requests a batch with no callbacks. Existing Unload entries are re-queued, new URLs are
    /// added as Queue, and all of them are downloaded one after another.
    /// </summary>
    void _LoadAssetBundleList(List<string> listURL, LoadPriority priority)
    {   
        // URL 이 기존에 있는지 확인
        List<string> listAlreadyInList = new List<string>();

        foreach (string url in DicAssetBundle.Keys)
        {
            AssetBundleRef abRef = DicAssetBundle[url];
			if (listURL.Contains(abRef.URL))
			{
				abRef.Priority = priority;
			}
			
            if (abRef.State == LoadState.Unload)
            {
                if (listURL.Contains(abRef.URL)) // 있으면 Load
                {
                    listAlreadyInList.Add(abRef.URL);
                    abRef.State = LoadState.Queue;
                    // Already-known URLs are removed from the caller's list, so after the loop
                    // listURL holds only URLs not yet in the dictionary.
                    listURL.Remove(abRef.URL);
                }
            }
            else
            {
				if (listURL.Contains(abRef.URL))
                {
                    listURL.Remove(abRef.URL);
                }
            }
        }
        // 기존에 없는 URL 들은 DicAssetBundle 에 추가
        foreach (string url in listURL)
        {
            // Adding each URL to listAlreadyInList as it is inserted makes repeated URLs in the
            // input get only one dictionary entry.
            if (!listAlreadyInList.Contains(url))
            {
                AssetBundleRef abRef = new AssetBundleRef(url);
                abRef.Priority = priority;
                abRef.State = LoadState.Queue;
                DicAssetBundle.Add(url, abRef);
                listAlreadyInList.Add(url);
            }
        }
        if (D.L) Debug.Log("_LoadAssetBundleList() = "+ listAlreadyInList.Count);

        StartCoroutine("SubLoadAssetBundleList", listAlreadyInList);
    }
    /// <summary>
    /// Each yield waits for the previous download to finish before starting the next, so the
    /// bundles load strictly in list order.
    /// </summary>
    IEnumerator SubLoadAssetBundleList(List<string> listURL)
    {
        foreach (string url in listURL)
        {
            AssetBundleRef abRef = DicAssetBundle[url];
            yield return StartCoroutine("SubLoadAssetBundle", abRef);
        }
    }

    /// <summary>
    /// The s_instance check stops an unload request from creating a manager that has nothing
    /// cached.
    /// </summary>
    public static void UnloadAllAssetBundles() // 전체 Unload
    {
        if (s_instance == null)
        {
            return;
        }

        List<AssetBundleRef> list = new List<AssetBundleRef>();
        foreach (AssetBundleRef abRef in Instance.DicAssetBundle.Values)
        {
            if (abRef.State == LoadState.Loaded)
            {
                list.Add(abRef);
            }
        }

        if (list.Count > 0)
        {
            Instance.StartCoroutine("SubUnloadAssetBundleList", list);
        }
    }

    /// <summary>
    /// Picks only Loaded entries whose latest requested priority is Low; High and Always stay
    /// loaded.
    /// </summary>
    public static void UnloadAssetBundlesLowPriority()
    {
        if (s_instance == null)
        {
            return;
        }

        if (D.L) Debug.Log("UnloadAssetBundlesLowPriority");

        List<AssetBundleRef> list = new List<AssetBundleRef>();
        foreach (AssetBundleRef abRef in Instance.DicAssetBundle.Values)
        {
            if (D.L) Debug.Log("UnloadAssetBundlesLowPriority - "+ abRef.URL);
            if (abRef.State == LoadState.Loaded && abRef.Priority == LoadPriority.Low)
            {
                list.Add(abRef);
            }
        }

        if (list.Count > 0)
        {
            Instance.StartCoroutine("SubUnloadAssetBundleList", list);
        }
    }
	
	/// <summary>
	/// Picks Loaded entries at Low or High priority and keeps Always ones.
	/// </summary>
	public static void UnloadAssetBundlesExceptAlwayPriority()
	{
        if (s_instance == null)
        {
            return;
        }

        List<AssetBundleRef> list = new List<AssetBundleRef>();
        foreach (AssetBundleRef abRef in Instance.DicAssetBundle.Values)
        {
            if (abRef.State == LoadState.Loaded && abRef.Priority != LoadPriority.Always)
            {
                list.Add(abRef);
            }
        }

        if (list.Count > 0)
        {
            Instance.StartCoroutine("SubUnloadAssetBundleList", list);
        }		
	}

    /// <summary>
    /// The entries are collected when the request is made but unloaded a frame later. Any entry
    /// that has left Loaded by then is skipped by AssetBundleRef.Unload.
    /// </summary>
    IEnumerator SubUnloadAssetBundleList(List<AssetBundleRef> list) // Coroutine 아니면 에러 발생
    {
        yield return null; // 한프레임 쉬고

        foreach (AssetBundleRef abRef in list)
        {
            // Passing false releases the bundle but keeps objects already loaded from it alive.
            abRef.Unload(false);
        }
    }

    public static void UnloadAssetBundle(string url)
    {
        if (s_instance == null)
        {
            return;
        }

        if (Instance.DicAssetBundle.ContainsKey(url))
        {
            AssetBundleRef abRef = Instance.DicAssetBundle[url];
            if (abRef.State == LoadState.Loaded)
            {
                List<AssetBundleRef> list = new List<AssetBundleRef>();
                list.Add(abRef);

                Instance.StartCoroutine("SubUnloadAssetBundleList", list);
            }
        }
    }

    /// <summary>
    /// Unload(true) also destroys objects loaded from each bundle. Clearing the dictionary means a
    /// new manager starts with an empty cache.
    /// </summary>
    void OnDestroy()
    {
        s_instance = null;
        foreach (AssetBundleRef abRef in DicAssetBundle.Values)
        {
            abRef.Unload(true);
        }

        DicAssetBundle.Clear();
    }
} // public class AssetBundleManager
