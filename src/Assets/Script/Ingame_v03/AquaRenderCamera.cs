/*
 * Builds the view of the player's main aquarium and keeps its light in step with popups. Init
 * finds the aquarium whose ID matches the user's main aquarium ID and places its background prefab
 * under this object. It then picks the rarest fish in that aquarium and loads only that fish's
 * model. The load callback attaches an AquaFishObject, fills its swim settings from the fish's
 * aqua data by size class, and positions, scales and animates it. Update turns the light off while
 * any popup camera is stacked.
 */
using UnityEngine;

public class AquaRenderCamera : MonoBehaviour {

	public GameObject m_objLight = null;

	// Use this for initialization
	void Start ( ) {
		Init();
	}
	
	// Update is called once per frame
	void Update ( ) {

		if ( PopupCameraManager.StackSize > 0 ) {
			m_objLight.SetActive(false);
		}
		else {
			m_objLight.SetActive(true);
		}
	}

	// ****************************************
	// separatornew TOP-PRIVATE
	// ****************************************

	// ========================================
	/// <summary>
	/// 初期化
	/// </summary>
	void Init ( ){
		m_objLight.SetActive(true);

		// 水槽読み込み
		BCryptList<FishingAquaFish> listAquaFish = new BCryptList<FishingAquaFish>();

		int iNumMainAquarium = 0;
		// If no aquarium matches, the fish list stays empty and neither a background nor a fish is
		// loaded.
		foreach ( FishingAquarium data in UserInfo.Data.m_listAquarium ) {
			if ( data.m_strAquariumID == UserInfo.Data.m_strMainAquaID ) {

				// フィッシュリストをリストに格納
				listAquaFish = data.m_listAquaFish;

				// 水槽生成
				AquariumData aquariumData = GameData.GetAquarium(data.m_strAquariumID);
				LoadMainAquarium(aquariumData.m_strAquaBgID);
				break;
			}

			++iNumMainAquarium;
		}


		// Starting at -1 lets a fish with rarity 0 still be chosen, and the strict comparison
		// keeps the first fish on ties.
		int iMaxRare = -1;
		int iRare = 0;
		string strRareFish = string.Empty;
		FishData fish = null;

		// リストに入っている魚を検索( レアリティーの高いものを取得 )
		foreach ( FishingAquaFish aquaFish in listAquaFish ) {
			// 魚かどうかを調べる
			if ( GameData.IsFish(aquaFish.m_strFishID) == false ) {
				continue;
			}

			fish = GameData.GetFish(aquaFish.m_strFishID);

			// nullならスキップ
			if ( fish == null ) {
				continue;
			}

			iRare = fish.m_iRareRate;

			// レアリティーが高いやつを保存
			if ( iRare > iMaxRare ) {
				iMaxRare = iRare;
				strRareFish = aquaFish.m_strFishID;
			}
		}

		// 見つけた魚をロード
		if ( GameData.IsFish(strRareFish) == true ) {
			LoadFish(strRareFish);
		}
	}

	// ========================================
	/// <summary>
	/// メインの水槽の魚をロード
	/// </summary>
	/// <param name="strBgID">geta data str background ID</param>
	void LoadMainAquarium ( string strBgID ) {
		if ( D.L ) UnityEngine.Debug.LogWarning("MainAqua");

		// Background prefabs are looked up in Resources under UI/iQuariumPanel by background ID.
		UnityEngine.Object objPrefabba = UnityEngine.Resources.Load("UI/iQuariumPanel/"+strBgID);

		if ( objPrefabba == null && D.L ) {
			UnityEngine.Debug.LogError("Fish/Prefabs/" + strBgID + " load error");
		}

		GameObject obj = (GameObject)UnityEngine.GameObject.Instantiate(objPrefabba);
		Transform tran = obj.transform;
		
		tran.parent = transform;
		tran.localPosition = Vector3.zero;
	}

	// ========================================
	/// <summary>
	/// 魚をロード
	/// </summary>
	/// <param name="strFishID">FISH ID</param>
	void LoadFish ( string strFishID ) {

		if ( GameData.IsFish(strFishID) == false ) {
			return;
		}

		FishData fish = GameData.GetFish(strFishID);
		AquaFishData aquaData = GameData.GetAquaFish(strFishID);
		if ( aquaData == null ) {
			return;
		}

		// Local z of the swim centre, used both for CenterPos and for the final position inside
		// the callback.
		int iCenterPos = 6;

		PatchLoader2.LoadFish(fish.m_strModel, delegate (UnityEngine.Object o) {
			GameObject obj = (GameObject)UnityEngine.GameObject.Instantiate(o);
			Transform tran = obj.transform;

			tran.parent = transform;

			AquaFishObject aquaFish = obj.AddComponent<AquaFishObject>();
			aquaFish.Init();

			// These values are written into the AquaFishData from GameData and then copied to the
			// fish. The escape ratio is set equal to the maximum velocity, 5.
			aquaData. m_fDefaultVelocity    = 0.3f;
			aquaData. m_fVelocityMax        = 5.0f;
			aquaData. m_fEscapeVelocityRatio = aquaData. m_fVelocityMax;

			// fishの当たり判定の大きさでタイプをわけて,それぞれ値を設定
			if ( aquaData.m_fFishBaseLength < 0.15f ) {
				aquaData.m_fVelocityMin     = 0.8f;
				aquaData.m_eSwimType        = FISH_SWIM.SLOW;
				aquaData.m_fAnimationSpeed  = 0.7f;
			}
			else if ( aquaData.m_fFishBaseLength < 1.0f ) {
				aquaData.m_fVelocityMin     = 1.0f;
				aquaData.m_eSwimType        = FISH_SWIM.NORMAL;
				aquaData.m_fAnimationSpeed  = 0.6f;
			}
			else {
				aquaData.m_fVelocityMin     = 1.3f;
				aquaData.m_eSwimType        = FISH_SWIM.FAST;
				aquaData.m_fAnimationSpeed  = 0.5f;
			}

			aquaFish.SwimType         = aquaData.m_eSwimType;
			aquaFish.CenterPos        = new Vector3(0f, 0f, iCenterPos);
			aquaFish.Range            = 2.0f;
			aquaFish.AnimationSpeed   = aquaData.m_fAnimationSpeed;
			aquaFish.DefaultVelocity  = aquaData.m_fDefaultVelocity;
			aquaFish.SetVelocityRatio(aquaData.m_fVelocityMin, aquaData.m_fVelocityMax);
			aquaFish.SetSpeedDurationTime(aquaData.m_fSpeedDurationTimeMin, aquaData.m_fSpeedDurationTimeMax);
			aquaFish.EscapeVelocityRatio  = aquaData.m_fEscapeVelocityRatio;
			aquaFish.SetActionRadius(aquaData.m_fRightMin, aquaData.m_fRightMax, aquaData.m_fLeftMin, aquaData.m_fLeftMax);
			aquaFish.SetNextRotateTime(aquaData.m_fNextRotateTimeMin, aquaData.m_fNextRotateTimeMax);


			aquaFish.SetRandomPlacement();

			float fScale = 3f;
			tran.localScale = new Vector3(fScale, fScale, fScale);

			// 回転と位置を調整
			tran.Rotate(new Vector3(0, Random.Range(-360.0f, 360.0f), 0));
			// This is the last position set, so the fish starts at the swim centre (0, 0, 6) in
			// local space.
			tran.localPosition = new Vector3(0, 0, iCenterPos);

			// The first child carries the legacy Animation, whose swim clip is looped at the
			// chosen speed.
			Transform aniTran = tran.GetChild(0).transform;
			aniTran.animation[FishAni.strAni[(int)FishAni.ANI.SWIM]].wrapMode = WrapMode.Loop;
			aniTran.animation[FishAni.strAni[(int)FishAni.ANI.SWIM]].speed = aquaData.m_fAnimationSpeed;

			return;
		});
	}

}
