/*
 * Runs the aquarium scene state. On Enter it places the camera and fish parent, creates the sound
 * object, finds the bubble particles and, inside the aquarium, builds the caustics projection
 * matrices and loads the caustic frames. ChangeAquarium swaps the background prefab and applies
 * fog and ambient colour. After the UI camera updates, it loads the listed fish, and each load
 * callback sets up an AquaFishObject and counts down m_iLoadCount until the caller's completion
 * runs. Each frame Execute moves the rising-bubble emitter. Touch handling, fog ramping and
 * caustics lookups are public, and Exit destroys every loaded fish.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public sealed class iQuariumProc : FSMState<SceneProcedure>
{
	public static iQuariumProc Instance { get { return Singleton<iQuariumProc>.Instance; } }
    /// <summary>
    /// Used both as the uniform scale of every loaded fish and as the local z offset of the fish
    /// parent under the main camera.
    /// </summary>
    private const float DEF_FISH_SCALE = 3f;
    private const float BIG_FISH_Z = 6f;

    public SoundObject m_SoundObject;

    /// <summary>
    /// Base length subtracted from in LoadFish, so shorter fish get a larger centre depth.
    /// </summary>
    const float REAL_LENGTH_MAX = 6f;
    const float REAL_LENGTH_MIN = 0.04f;

    const float MOVE_SPEED_MIN = 0.4f;
    const float MOVE_SPEED_MAX = 0.7f;
    const float DEF_MOVE_SPEED = 0.55f;

    /// <summary>
    /// Upper bound passed to SetVelocityRatio for every size class; the lower bound depends on the
    /// class.
    /// </summary>
    const float VELOCITY_MAX = 4.0f;

    const float ESCAPE_VELOCITY_RATIO = 2.5f;

    const float VELOCITY_SMALL_MIN = 0.8f;
    const float VELOCITY_NORMAL_MIN = 1f;
    const float VELOCITY_BIG_MIN = 1.3f;
    /// <summary>
    /// Length thresholds that split fish into Small (below 0.15), Normal (0.15 up to below 1) and
    /// Big (1 and above).
    /// </summary>
    const float SMALL_LENGTH_MAX = 0.15f;
    const float NORMAL_LENGTH_MAX = 1f;

    //카메라 설정
    Vector3 m_vCamPos = new Vector3(0f, 0.1f, -2.3f);

    Transform m_tmFishParent;

    List<GameObject> m_listMyFishObj;
    /// <summary>
    /// Loaded fish keyed by their aquarium fish UID; UnloadFishes, GetFishObject(long) and
    /// ActionFishEscape all work from this map.
    /// </summary>
    Dictionary<long, GameObject> m_dicLoadedFish = new Dictionary<long, GameObject>();

    string m_strCurrAquaId;

    bool m_bInitFogValue;
    float m_fFogValueTimer;
    float m_fFogValue;

    GameObject m_particleBubbleUp;
    GameObject m_particleBubble;
    GameObject m_particleTwinkle;
    GameObject m_goIQuariumBgCamera;

    Transform m_tmBubleUp;

    int m_iTexAniNum;
    Matrix4x4 m_matMainLPT;
    Matrix4x4 m_matSubLPT;
    Texture2D[] m_texCaustics;

    /// <summary>
    /// Pending fish loads; LoadMyFishes sets it to the list size and each finished load decrements
    /// it until m_funcLoadComplete fires.
    /// </summary>
    int m_iLoadCount;
    PopupDelegateAction m_funcLoadComplete;

    float m_fElapsedTime;

    /// <summary>
    /// Sets fog density to 0 so that UpdateFogValue can ramp it up from zero. An unknown aquarium
    /// id leaves all render settings untouched.
    /// </summary>
    void SetEnvironment()
    {
        if(D.L)
            Debug.Log("SetEnvironment");

        if(AquaSceneDataManager.DicAquaEffect.ContainsKey(m_strCurrAquaId) == false)
        {
            return;
        }
        RenderSettings.fogColor = AquaSceneDataManager.DicAquaEffect[m_strCurrAquaId].m_fogColor;
        RenderSettings.fogDensity = 0f;
        RenderSettings.ambientLight = AquaSceneDataManager.DicAquaEffect[m_strCurrAquaId].m_ambient;
    }

    public void ChangeAquarium(string strAquaId, PopupDelegateAction func)
    {
        string strPrefabPath = null;

        foreach (AquariumData aquarium in GameData.ListAquarium)
        {
            // The match ignores case. The stored current id is the aquarium's base id rather than
            // the id passed in, because effect data and bubble positions are looked up by that
            // base id.
            if(string.Compare(strAquaId, aquarium.m_strID, true) == 0)
            {
                strPrefabPath = string.Format("UI/iQuariumPanel/{0}", aquarium.m_strAquaBgID);
				m_strCurrAquaId = aquarium.m_strBaseID;
                break;
            }
        }

        SetEnvironment();

        if(m_goIQuariumBgCamera != null)
        {
            // Destroyed immediately rather than at frame end, so the old and new background never
            // exist together under the background camera.
            GameObject.DestroyImmediate(m_goIQuariumBgCamera);
            m_goIQuariumBgCamera = null;
        }

        UnityEngine.Object loadObj = Resources.Load(strPrefabPath);
        m_goIQuariumBgCamera = GameObject.Instantiate(loadObj) as GameObject;

        // The background and all its children go on layer 13, presumably the layer the background
        // camera renders.
        UnityUtil.SetLayerRecursively(m_goIQuariumBgCamera, 13);

        Vector3 vPos = Vector3.zero;
        vPos.z = 2984f;

        GameObject goAquaBgCamera = GameObject.Find("AquaBackgroundCamera");

        m_goIQuariumBgCamera.transform.parent = (goAquaBgCamera.transform);
        // The background sits at local z 2984 in front of the background camera.
        m_goIQuariumBgCamera.transform.localPosition = vPos;

        // Fish loading waits for the UI camera update, because the fish list is read from that
        // camera's current aquarium state.
        iQuariumV2UICamera.Instance.UpdateIQuariumUICamera(m_strCurrAquaId, () =>
        {
            List<FishingAquaFish> listFish = iQuariumV2UICamera.Instance.GetCurrentAquaFishList();
            LoadMyFishes(listFish, func);
        }
        );
    }

    public override void Enter(SceneProcedure SceneProc)
    {
        if(D.L)
            Debug.Log("iQuariumProc Enter");

        Init();
    }

    public override void Execute(SceneProcedure SceneProc)
    {
        UpdateBubbleParticle();
        UpdateFish();
    }

    public override void Exit(SceneProcedure SceneProc)
    {
        UnloadFishes();
    }

    /// <summary>
    /// Runs on every Enter: it resets the fog ramp and a new fish object list, but the sound object
    /// is created only once.
    /// </summary>
    void Init()
    {
        AquaSceneDataManager.Init();

        Camera.main.transform.position = m_vCamPos;
        Transform tmMainCamera = GameObject.FindWithTag("MainCamera").transform;

        Transform tmParent;
        if(UnityUtil.GetChild(tmMainCamera, "FishParentObj", out tmParent))
        {
            m_tmFishParent = tmParent;

			Vector3 vPos = Vector3.zero;
			vPos.z = DEF_FISH_SCALE;
			// The parent is pushed 3 units in front of the main camera, so fish placed around it
			// appear in front of the view.
			m_tmFishParent.localPosition = vPos;
        }

        LoadSound();

        m_listMyFishObj = new List<GameObject>();

        m_particleBubbleUp = GameObject.Find("eff_bubbleup");
        m_tmBubleUp = m_particleBubbleUp.transform;
        m_particleBubble = GameObject.Find("eff_bubble_fs");
        m_particleTwinkle = GameObject.Find("eff_bubble_fs/twinkle_FS");
		
        m_bInitFogValue = true;
        m_fFogValueTimer = 0f;
        m_fFogValue = 0.02f;

		if (UnityScene.IsInAqua)
		{
			SetTextureMatrix();
			LoadCausticsTexture();
		}
    }

	void LoadSound()
	{
		SoundManager.Instance.StopBGM();

		// The sound object persists across Enter calls on this singleton state, so ambient sound
		// starts only when it is first created.
		if (m_SoundObject == null)
		{
			GameObject gobj = new GameObject();
			gobj.name = "SoundDummyObject";
			UnityUtil.SetTag(gobj.transform, gobj.name, "Sound");

			m_SoundObject = gobj.AddComponent<SoundObject>();
			m_SoundObject.Init(SCENE_PROC.iQuarium);

			PlayAmbientSound();

		}
	}

	private void SetTextureMatrix()
	{
		GameObject goLightCamera = GameObject.FindWithTag("LightCamera");
		Camera cameraLightCamera = goLightCamera.GetComponent<Camera>();

		if (null == cameraLightCamera)
		{
			if (D.L)
				Debug.LogError("Couldn't Find Light Camera");

			return;
		}

		// The light camera is sampled at two ortho sizes, giving a wide main caustics projection
		// (3) and a tighter sub projection (0.75). The camera is left at 0.75 afterwards.
		cameraLightCamera.orthographicSize = 3.0f;

		// The bias matrix maps clip space [-1,1] to texture space [0,1] on each axis. For example,
		// x = -1 gives 0.5*-1 + 0.5 = 0, and x = 1 gives 1.
		Matrix4x4 matScale = new Matrix4x4();
		matScale.SetColumn(0, new Vector4(0.5f, 0, 0, 0));
		matScale.SetColumn(1, new Vector4(0, 0.5f, 0, 0));
		matScale.SetColumn(2, new Vector4(0, 0, 0.5f, 0));
		matScale.SetColumn(3, new Vector4(0.5f, 0.5f, 0.5f, 1));

		m_matMainLPT = matScale * cameraLightCamera.projectionMatrix * cameraLightCamera.worldToCameraMatrix;

		cameraLightCamera.orthographicSize = 0.75f;

		matScale.SetColumn(0, new Vector4(0.5f, 0, 0, 0));
		matScale.SetColumn(1, new Vector4(0, 0.5f, 0, 0));
		matScale.SetColumn(2, new Vector4(0, 0, 0.5f, 0));
		matScale.SetColumn(3, new Vector4(0.5f, 0.5f, 0.5f, 1));

		m_matSubLPT = matScale * cameraLightCamera.projectionMatrix * cameraLightCamera.worldToCameraMatrix;
	}

	public Matrix4x4 GetMainCausticsMatrix()
	{
		return m_matMainLPT;
	}

	public Matrix4x4 GetSubCausticsMatrix()
	{
		return m_matSubLPT;
	}

	private void LoadCausticsTexture()
	{
		// Loads Caustics_001 through Caustics_032; the {1:000} format pads i+1 to three digits. A
		// frame that fails to load stays null in the array.
		m_iTexAniNum = 32;

		string strTexName = string.Empty;
		m_texCaustics = new Texture2D[m_iTexAniNum];

		for (int i = 0; i < m_iTexAniNum; ++i)
		{
			strTexName = string.Format("{0}{1:000}", "Texture/Caustics/Caustics_", i + 1);

			if(D.L)
				Debug.LogWarning("strTexName : " + strTexName);

			m_texCaustics[i] = Resources.Load(strTexName) as Texture2D;

			if (null == m_texCaustics[i])
			{
				if(D.L)
					Debug.LogError("Caustics Texture Load Failed!");
			}
		}
	}

	/// <summary>
	/// Valid only after LoadCausticsTexture has run, which happens only inside the aquarium, and
	/// for indices 0 to 31.
	/// </summary>
	public Texture2D GetCausticsTexture(int nIdx)
	{
		return m_texCaustics[nIdx];
	}

    /// <summary>
    /// A call with an int argument resolves to the index overload below, so a UID must be passed as
    /// long.
    /// </summary>
    public GameObject GetFishObject(long uid)
    {
        if(m_dicLoadedFish.Count == 0 || m_dicLoadedFish.ContainsKey(uid) == false)
        {
            return null;
        }

        else
        {
            return m_dicLoadedFish[uid];
        }
    }
    
    public GameObject GetFishObject(int idx)
    {
        if(m_listMyFishObj == null || m_listMyFishObj.Count == 0)
        {
            return null;
        }

        else
        {
            // No bounds check beyond emptiness, so idx must be within the list.
            return m_listMyFishObj[idx];
        }
    }

    void AddTestData(string strFishId)
    {
        FishingAquaFish data = new FishingAquaFish();
        data.m_strFishID = strFishId;
    }

    /// <summary>
    /// With an empty list the callback runs at once and no loading indicator is shown. Otherwise
    /// existing fish are destroyed before the new ones load.
    /// </summary>
    void LoadMyFishes(List<FishingAquaFish> listFish, PopupDelegateAction func)
    {
        if(listFish.Count > 0)
        {
            PluginManager.Instance.ShowLoading();

            int loadOrder = 0;

            m_funcLoadComplete = func;
            m_iLoadCount = listFish.Count;

            UnloadFishes();

            foreach(FishingAquaFish data in listFish)
            {
                if(GameData.IsFish(data.m_strFishID) == false)
                {
                    continue;
                }

                LoadFish(loadOrder, data);
                loadOrder++;
            }

            // Entries rejected by GameData.IsFish never reach LoadFishComplete. Whenever a count
            // is left after the loop, the completion and loading hide are triggered here.
            if(m_iLoadCount > 0)
            {
                if(D.L)
                    Debug.LogWarning("LoadFish warning. m_iLoadCount : " + m_iLoadCount);

                m_funcLoadComplete();
                PluginManager.Instance.HideLoading();
            }
        }

        else
        {
            func();
        }
    }

    private void LoadFishComplete()
    {
        --m_iLoadCount;

        // The counter is clamped back to 0 so that extra completions can't push it negative.
        if(m_iLoadCount <= 0)
        {
            m_iLoadCount = 0;

            if(m_funcLoadComplete != null)
                m_funcLoadComplete();

            PluginManager.Instance.HideLoading();
        }
    }

    public void UnloadFishes()
    {
        if(m_dicLoadedFish == null || m_dicLoadedFish.Count == 0)
        {
            return;
        }

        // Keys are copied first because UnloadFish removes entries, and changing a Dictionary
        // while enumerating it throws InvalidOperationException.
        List<long> listRemoveKeys = new List<long>();

        foreach(long key in m_dicLoadedFish.Keys)
        {
            listRemoveKeys.Add(key);
        }

        foreach(long removeKey in listRemoveKeys)
        {
            UnloadFish(removeKey);
        }
    }

    public void UnloadFish(int iIdx)
    {
        if(D.L)
            Debug.LogError("UnloadFish error");
    }

    public void UnloadFish(long nFishUID)
    {
        if(!m_dicLoadedFish.ContainsKey(nFishUID))
        {
            if(D.L)
                Debug.LogError("No fishUID : " + nFishUID);

            return;
        }

        GameObject goFish = m_dicLoadedFish[nFishUID];
        GameObject rawFish = goFish;

        // Unity's bool conversion is false for null or already destroyed objects. Destroy happens
        // at end of frame, while the map entry is removed at once.
        if(rawFish)
		{
			GameObject.Destroy(rawFish);
		}

        m_dicLoadedFish.Remove(nFishUID);
    }

    private bool LoadFish(int idx, string strFishID)
    {
        return LoadFish(idx, 0L, strFishID, FISH_TYPE.Angle);
    }

    private bool LoadFish(int idx, FishingAquaFish data)
    {
        long nFishUID = data.m_nAquaFishUID;
        string strFishID = data.m_strFishID;

        return LoadFish(idx, nFishUID, strFishID, FISH_TYPE.Angle);
    }



    private bool LoadFish(int loadOrder, long nFishUID, string strFishID, FISH_TYPE fishType)
    {
        // A fish without aquarium tuning falls back to the first entry in GameData.ListAquaFish.
        FishData data = GameData.GetFish(strFishID);
        AquaFishData aquaData = GameData.GetAquaFish(strFishID);

        if(aquaData == null)
        {
            if(D.L)
            {
                Debug.LogWarning("aquaData null : " + strFishID);
            }

            aquaData = GameData.ListAquaFish[0];
        }

        PatchLoader2.LoadFishImmediately(nFishUID, data.m_strModel, delegate (long uid, UnityEngine.Object objLoadFish)
        {
            GameObject goLoadedFish = GameObject.Instantiate(objLoadFish) as GameObject;
            goLoadedFish.transform.parent = m_tmFishParent;

            Transform fishTransform = goLoadedFish.transform;
            fishTransform.eulerAngles = Vector3.zero;
            // Position is set after parenting, so it is the world origin, not an offset from the
            // fish parent.
            fishTransform.position = Vector3.zero;

            // The first child is the animated model. The kinematic, gravity-free rigidbody keeps
            // physics from moving it while its collider still exists for ray tests.
            GameObject goFishModel = fishTransform.GetChild(0).gameObject;
            goFishModel.animation.Play(FishAni.strAni[0]);
            goFishModel.animation[FishAni.strAni[0]].wrapMode = WrapMode.Loop;
            goFishModel.animation[FishAni.strAni[0]].speed = MOVE_SPEED_MAX;
            goFishModel.AddComponent<CapsuleCollider>();
            goFishModel.AddComponent<Rigidbody>();
            goFishModel.GetComponent<Rigidbody>().useGravity = false;
            goFishModel.GetComponent<Rigidbody>().isKinematic = true;

            goLoadedFish.AddComponent<AquaFishObject>();
            AquaFishObject fishObj = goLoadedFish.GetComponent<AquaFishObject>();

            fishObj.Init();

            goLoadedFish.transform.localScale = new Vector3(DEF_FISH_SCALE, DEF_FISH_SCALE, DEF_FISH_SCALE);

            float centerPosZ = BIG_FISH_Z;
            // centre z is 6 + (6 - length), so a 1-unit fish gets z 11 and a 6-unit fish gets z 6.
            centerPosZ = BIG_FISH_Z + (REAL_LENGTH_MAX - aquaData.m_fFishBaseLength);


            float fBaseLength = 2.98f;
        
            float fFishMoveSpeed = DEF_MOVE_SPEED;
            // Speed scales inversely with length around a 2.98 baseline, then is clamped to [0.4,
            // 0.7]. For example, length 2.98 gives 0.55, length 1 gives 1.64 clamped to 0.7, and
            // length 6 gives 0.27 raised to 0.4.
            float fTransMoveSpeed = fFishMoveSpeed * (fBaseLength / aquaData.m_fFishBaseLength);

            fTransMoveSpeed = Mathf.Min(fTransMoveSpeed, MOVE_SPEED_MAX);
            fTransMoveSpeed = Mathf.Max(fTransMoveSpeed, MOVE_SPEED_MIN);

            // The shared AquaFishData is changed here, so its escape ratio and animation speed are
            // overwritten on every load of that fish id.
            aquaData.m_fEscapeVelocityRatio = ESCAPE_VELOCITY_RATIO;

            FISH_SWIM swimType = FISH_SWIM.Normal;
            float fVelocityMin = 0f;
            // Example: length 0.15 is not below SMALL_LENGTH_MAX, so it falls into Normal with
            // minimum velocity 1 and animation speed 0.6.
            if(aquaData.m_fFishBaseLength < SMALL_LENGTH_MAX)
            {
                fVelocityMin = VELOCITY_SMALL_MIN;
                swimType = FISH_SWIM.Small;

                aquaData.m_fAnimationSpeed = MOVE_SPEED_MAX;
            }

            else if(aquaData.m_fFishBaseLength < NORMAL_LENGTH_MAX)
            {
                fVelocityMin = VELOCITY_NORMAL_MIN;
                swimType = FISH_SWIM.Normal;

                aquaData.m_fAnimationSpeed = 0.6f;
            }

            else
            {
                fVelocityMin = VELOCITY_BIG_MIN;
                swimType = FISH_SWIM.Big;

                aquaData.m_fAnimationSpeed = 0.5f;
            }

            fishObj.SwimType = swimType;
            fishObj.Length = aquaData.m_fFishBaseLength;
            fishObj.CenterPos = new Vector3(0f, 0f, centerPosZ);
            fishObj.Range = aquaData.m_fRange;
            fishObj.AnimationSpeed = aquaData.m_fAnimationSpeed;

            fishObj.DefaultVelocity = fTransMoveSpeed;
            fishObj.SetVelocityRatio(fVelocityMin, VELOCITY_MAX);
            fishObj.SetSpeedDurationTime(aquaData.m_fSpeedDurationTimeMin, aquaData.m_fSpeedDurationTimeMax);
            fishObj.EscapeVelocityRatio = ESCAPE_VELOCITY_RATIO;
            fishObj.SetActionRadius(aquaData.m_fRightMin, aquaData.m_fRightMax, aquaData.m_fLeftMin, aquaData.m_fLeftMax);
            fishObj.SetRandomPlacement();

            // Only the first object for a UID is registered, but the load still counts toward
            // completion either way.
            if(!m_dicLoadedFish.ContainsKey(uid))
            {
                m_dicLoadedFish.Add(uid, goLoadedFish);
            }

            LoadFishComplete();
        }
        );

        return true;
    }



    void UpdateBubbleParticle()
    {
        m_fElapsedTime += Time.deltaTime;

        // Once more than 2 seconds have passed, the emitter jumps to a new spot.
        if(m_fElapsedTime > 2f)
        {
			m_fElapsedTime = 0f;

            int nRand = UnityEngine.Random.Range(0, 10);

            // Range(0, 10) gives 0 to 9, so 8 in 10 rolls use one of three preset positions (for
            // example, 7 % 3 = 1). The other two rolls place it at a random x along the bottom.
            if(nRand < 8)
            {
                nRand %= 3;

                Vector3 vPos = AquaSceneDataManager.GetBubbleUpPos(m_strCurrAquaId, nRand);
                m_tmBubleUp.localPosition = vPos;
            }

            else
            {
                float posX = UnityEngine.Random.Range(-1.8f, 1.8f);
                m_tmBubleUp.localPosition = new Vector3(posX, -4.1f, 5f);
            }
        }
    }

    void UpdateFish()
    {
    }

    public void UpdateFogValue()
    {
        // After the ramp finishes, each call just reapplies the target density.
        if(m_bInitFogValue == false)
        {
            RenderSettings.fogDensity = m_fFogValue;
            return;
        }

        float fMargin = 1.0f;
        float fDelay = 1.0f;

        // Density stays 0 for the first second, then rises linearly to 0.02 over the next second.
        // For example, timer 1.5 gives 0.02 * 0.5 = 0.01. The timer advances after the check, so
        // the first call sees 0.
        if(m_fFogValueTimer > fDelay)
        {
            if(m_fFogValueTimer - fDelay < fMargin)
            {
                RenderSettings.fogDensity = m_fFogValue * (m_fFogValueTimer - fDelay) / fMargin;
            }

            else
            {
                RenderSettings.fogDensity = m_fFogValue;
                m_bInitFogValue = false;
            }
        }

        m_fFogValueTimer += Time.deltaTime;
    }

    public void UpdateTouchEvent()
    {
        // The editor reacts to a left-mouse release, and devices react to each touch that ends
        // this frame, so several ending touches each trigger the effect.
        if(Application.isEditor)
        {
            if(Input.GetMouseButtonUp(0))
            {
                m_SoundObject.PlayEffectSound(AQUA_EFFECT_SOUND.TouchFish);

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                ActionFishEscape(ray);

                // The bubble burst is placed at the touch point, 1.3 units from the camera, since
                // ScreenToWorldPoint treats z as distance from the camera.
                m_particleBubble.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, VELOCITY_BIG_MIN));
                m_particleBubble.GetComponent<ParticleSystem>().Play();
                m_particleTwinkle.GetComponent<ParticleSystem>().Play();
            }
        }

        else
        {
            foreach(Touch touch in Input.touches)
            {
                if(D.L)
                    Debug.LogWarning("touch.phase In UpdateTouchEvent : " + touch.phase);

                if(touch.phase == TouchPhase.Ended)
                {
                    m_SoundObject.PlayEffectSound(AQUA_EFFECT_SOUND.TouchFish);

                    if(D.L)
                        Debug.LogWarning("In UpdateTouchEvent");
                    
                    Ray ray = Camera.main.ScreenPointToRay(touch.position);
                    ActionFishEscape(ray);

                    m_particleBubble.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, VELOCITY_BIG_MIN));
                    m_particleBubble.GetComponent<ParticleSystem>().Play();
                    m_particleTwinkle.GetComponent<ParticleSystem>().Play();
                }
            }
        }
    }

    void ActionFishEscape(Ray ray)
    {
        // Every loaded fish tests the ray, and each one that reacts plays its own struggling
        // sound.
        foreach(GameObject fishObj in m_dicLoadedFish.Values)
        {
            AquaFishObject aquaFishObj = fishObj.GetComponent<AquaFishObject>();

            if(aquaFishObj.ActionEscape(ray))
            {
                m_SoundObject.PlayEffectSound(AQUA_EFFECT_SOUND.FishStruggling);
            }
        }
    }

	public void PlayAmbientSound()
	{
		m_SoundObject.PlayAmbientSound();
	}

	public void StopAmbientSound()
	{
		m_SoundObject.StopAmbientSound();
	}

}
