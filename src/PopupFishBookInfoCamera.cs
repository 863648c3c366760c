/*
 * Shows a popup with details for one fish. It asks the server for the top fish record, fills in
 * the player's and the world's best length and date, and then, a frame later, loads the fish
 * model, scales and turns it under a dummy transform, and brings in the panel over a fading black
 * backdrop. Callers create it with the static Instantiate, which runs Init, then set both
 * delegates and call Show. Hide, also reached through OnEscape, destroys the created objects and
 * pops the popup; a frame later HideAfter dismisses the panel, calls m_delegateHide and destroys
 * the game object. Update drives the backdrop animation every frame.
 */
using System.Collections;
using System;
using UnityEngine;


public class PopupFishBookInfoCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateHide(PopupFishBookInfoCamera popup);
	public delegate void DelegateCommand(PopupFishBookInfoCamera popup, bool yes);
	public DelegateHide m_delegateHide = null;
	public DelegateCommand m_delegateCommand = null;

	public Camera m_cameraPopup = null;
	public UIPanel m_panel = null;
	public Transform m_tmFishPosDummy = null;

	public SpriteText m_textTitle = null;

	public SpriteText m_textBestTitle = null;
	public SpriteText m_textBestLength = null;
	public TextMesh m_textBestUserName = null;
	public SpriteText m_textBestGotFishDate = null;

	public SpriteText m_textMapInfoTitle = null;
	public SpriteText m_textMapInfo = null;

	public SpriteText m_textMyBestRecordTitle = null;
	public SpriteText m_textMyBestRecord = null;
	public SpriteText m_textMyGotFishDate = null;

	public SpriteRoot m_imgBlack = null;
	public UIScrollList m_sclMapInfo = null;
	public PackedSprite[] m_arrStar = null;
	public Transform m_tmFishBG = null;
	public GameObject m_objBestUserPicture = null;

	GameObject m_objFish = null;

	string m_strFishId = null;
	string m_strPrefabId = null;
	string m_strMapInfo = null;

	[HideInInspector]
	public bool m_bDefaultSound = true;

	TimeAnimation m_aniBlack = null;

	/// <summary>
	/// Callback of m_aniBlack. v is the animation progress, drawn at half strength as backdrop
	/// alpha, so v = 1 gives alpha 0.5. The backdrop is enabled and stretched to 1.1 times full
	/// size when showing begins, and disabled when hiding ends.
	/// </summary>
	void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);

		if (TimeAnimation.Ani.BeginShow == ani)
		{
			m_imgBlack.gameObject.SetActive(true);
			UnityUtil.SetFullSizeMore(m_imgBlack, 1.1f);
		}
		else if (TimeAnimation.Ani.EndHide == ani)
		{
			m_imgBlack.gameObject.SetActive(false);
		}
	}

	//-------------------------------------------------------------------------
	public Camera GetCamera()
	{
		return m_cameraPopup;
	}

	//-------------------------------------------------------------------------
	public void OnEscape()
	{
		if (D.L) Debug.Log("OnEscape");
		Hide();
	}

	//-------------------------------------------------------------------------
	void Awake()
	{
		UnityUtil.CheckRenderCamera(this, m_cameraPopup);
	}

	//-------------------------------------------------------------------------
	void OnDestroy()
	{
		if (m_objFish != null)
		{
			DestroyImmediate(m_objFish);
		}

		if (m_objBestUserPicture != null)
		{
			DestroyImmediate(m_objBestUserPicture);
		}

		m_objFish = null;
		m_objBestUserPicture = null;
	}
	//------------------------------------------------------------------------
	void Init()
	{
		// resize
		UnityUtil.SetResize3x3(this);

		UnityUtil.SetButtonScript(this);

		// animation
		m_aniBlack = new TimeAnimation(0.1f, new TimeAnimation.DelegateAni(DelegateAniBlack));

		Localization.SetSpriteText(m_textBestTitle, "#TotalBestRecord");
		Localization.SetSpriteText(m_textMyBestRecordTitle, "#MyBestRecord");
		Localization.SetSpriteText(m_textMapInfoTitle, "#FishMapInfo");
	}

	//-------------------------------------------------------------------------
	void Update()
	{
		if (m_aniBlack != null)
		{
			m_aniBlack.Update();
		}
	}

	/// <summary>
	/// Passes the choice to m_delegateCommand. Clearing m_bDefaultSound skips only the next button
	/// sound, because the flag is set back to true afterwards.
	/// </summary>
	void OnYes()
	{
		m_delegateCommand(this, true);
		if (m_bDefaultSound)	SoundManager.Instance.PlayUISound(UI_SOUND.ButtonConfirm);
		m_bDefaultSound = true;
	}
	void OnNo()
	{
		m_delegateCommand(this, false);
		if (m_bDefaultSound)	SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		m_bDefaultSound = true;
	}

	/// <summary>
	/// Stores the ids for ShowAfter, resets the record texts to placeholders, hides the picture
	/// frame and sends the request while a loading indicator shows. The popup only appears inside
	/// the response callback. On failure an error popup is shown and Hide runs instead. ShowAfter
	/// recomputes fFishScale from the model bounds.
	/// </summary>
	public void Show(string fishId, string prefabId, string strMapInfo, bool bGotBossFish, float fFishScale, int iRarity)
	{
		m_strFishId = fishId;
		m_strPrefabId = prefabId;
		m_strMapInfo = strMapInfo;

		m_textMyBestRecord.Text ="---";
		m_textMyGotFishDate.Text = string.Empty;

		m_textBestUserName.text = string.Empty;
		m_textBestLength.Text = "---";
		m_textBestGotFishDate.Text = string.Empty;
		m_objBestUserPicture.transform.parent.gameObject.SetActive(false);

		// 1) top list check
		SReqTopFishRecord req = new SReqTopFishRecord();
		req.m_strFishID = fishId;
		PluginManager.Instance.ShowLoading();
		PhpManager.Instance.SendSimple(req, delegate(bool success, SResTopFishRecord res)
		{
			PluginManager.Instance.HideLoading();
			if (success == false)
			{
				PopupCamera.InstantiateErrorResDbFail();
				Hide();
				return;
			}

			// my best
			if (res.m_nMyBestFishLength > 0.0f)
			{
				m_textMyBestRecord.Text = Localization.GetLengthOfFish(res.m_nMyBestFishLength);
				m_textMyGotFishDate.Text = Localization.GetShortDate(res.m_dateMyBest);

				// Puts the date 2 units right of the record text's end at a fixed height. For
				// example, a record at x 5 with width 10 puts the date at x 17.
				Vector3 vecPos = m_textMyBestRecord.transform.localPosition;
				vecPos.x += m_textMyBestRecord.TotalWidth + 2f;
				vecPos.y = -2.15f;
				m_textMyGotFishDate.transform.localPosition = vecPos;
			}
			else
			{
				m_textMyBestRecord.Text = "---";
				m_textMyGotFishDate.Text = string.Empty;
			}

			// world best
			if (res.m_fWorldBestFishLength > 0.0f)
			{
				m_textBestLength.Text = Localization.GetLengthOfFish(res.m_fWorldBestFishLength);
				m_textBestGotFishDate.Text = Localization.GetShortDate(res.m_dateWorldBest);

				// The picture arrives later, and Hide may destroy m_objBestUserPicture before
				// then, hence the null check. The user name is set here too, so it stays empty if
				// no picture comes back.
				PictureManager.Instance.RequestProfile(res.m_nWorldBestHubUID, delegate(Texture tex)
				{
					if (m_objBestUserPicture != null)
					{
						m_objBestUserPicture.transform.parent.gameObject.SetActive(true);
						m_objBestUserPicture.renderer.material.SetTexture("_MainTex", tex);

						
						string strHubUserName = Hub2Manager.Instance.GetHub2UserName(res.m_nWorldBestHubUID);
						m_textBestUserName.text = Localization.Get(strHubUserName);
					}
				});
			}

			_Show(true, bGotBossFish, fFishScale, iRarity);
		});
	}

	public void Hide()
	{
		// Only the first argument matters when hiding.
		_Show(false, false, 40.0f, -1);
	}

	void ShowItemDetail(string strId)
	{
		PopupItemDetailCamera pi = PopupItemDetailCamera.Instantiate();
		pi.Show(strId);
	}

	/// <summary>
	/// Showing pushes the popup onto PopupCameraManager and leaves the setup to ShowAfter. Hiding
	/// destroys the created objects before popping and leaves the teardown to HideAfter.
	/// </summary>
	void _Show(bool show, bool bGotBossFish, float fFishScale, int iRarity)
	{
		if (null == m_delegateHide)
		{
			if (D.L) Debug.LogError("link is null");
		}
		if (null == m_delegateCommand)
		{
			if (D.L) Debug.LogError("link is null");
		}

		if (show)
		{
			PopupCameraManager.Push(this, GetType().ToString());
			StartCoroutine(ShowAfter(bGotBossFish, fFishScale, iRarity));
		}
		else
		{
			DestroyImmediate(m_objBestUserPicture);
			m_objBestUserPicture = null;

			if (m_objFish != null)
			{
				DestroyImmediate(m_objFish);
				m_objFish = null;
			}

			PopupCameraManager.Pop(this);
			StartCoroutine(HideAfter());
		}
	}

	IEnumerator ShowAfter(bool bGotBossFish, float fFishScale, int iRarity)
	{
		yield return null;

		if (m_strPrefabId == null || m_strPrefabId == string.Empty)
		{
			if (D.L) Debug.LogError("fish path error!");
			yield return null;
		}

		if (m_objFish)
		{
			DestroyImmediate(m_objFish);
			m_objFish = null;
		}

		// for star effect
		for (int i = 0; i < m_arrStar.Length; i++ )
		{
			if (i < iRarity)
			{
				UnityUtil.SetLayerRecursively(m_arrStar[i], (int)UnityUtil.ReservedLayers.PopupCamera);
			}
			else
			{
				UnityUtil.SetLayerRecursively(m_arrStar[i], (int)UnityUtil.ReservedLayers.PopupCameraBlack);
			}
			m_arrStar[i].PauseAnim();
		}

		// The model's first child carries the Animation, which loops the idle clip at 0.7 speed.
		PatchLoader2.LoadFish(m_strPrefabId, delegate(UnityEngine.Object obj)
		{
			if( obj == null && D.L ) Debug.LogWarning("obj error. m_strPrefabId : " + m_strPrefabId);

			m_objFish = Instantiate(obj) as GameObject;
			GameObject objAniFish = m_objFish.transform.GetChild(0).gameObject;

			objAniFish.animation.Play(FishAni.strAni[(int)eFishAni.Idle]);
			objAniFish.animation[FishAni.strAni[(int)eFishAni.Idle]].wrapMode = WrapMode.Loop;
			objAniFish.animation[FishAni.strAni[(int)eFishAni.Idle]].speed = 0.7f;

			// find SkinnedMeshRenderer
			GameObject obj2 = null;
			SkinnedMeshRenderer rd = null;
			// Takes the first direct child with a SkinnedMeshRenderer. Its local bounds give the
			// model size used for scaling.
			for (int i = 0; i < objAniFish.transform.childCount; ++i)
			{
				obj2= objAniFish.transform.GetChild(i).gameObject;
				rd = obj2.GetComponent<SkinnedMeshRenderer>();
				if (rd != null)
				{
					break;
				}
			}
			Transform tmFish = m_objFish.transform;
			tmFish.parent = m_tmFishPosDummy;

			// 슬라이스로 정사각형 만들어 놔서 fish 크기를 알고 있음.
			{
				// W is the half width. Above 0.7 the scale is 40/W, otherwise 30/W. For example, W
				// = 1.0 gives 40 and W = 0.5 gives 60. The scale is applied to the animated child,
				// not the root.
				float W = rd.localBounds.extents.x;
				if (W > 0.7f)
				{
					fFishScale = 40f / W;
				}
				else
				{
					fFishScale = 30f / W;
				}

				if (D.L) Debug.LogWarning("fFishScale : " + fFishScale);

				objAniFish.transform.localScale = new Vector3(fFishScale, fFishScale, fFishScale);
			}

			// Fish ids that contain any of these strings get an extra 45 degree roll on the dummy.
			// All others get only the 270 degree turn.
			string[] rgstrFaceZ = new string[]
			{
				"Fi_0113",
				"Fi_0114",
				"Fi_0115",
				"Fi_0164_01",
			};

			bool bFaceZ = false;

			for( int i = 0; i < rgstrFaceZ.Length; ++i )
			{
				if (m_strFishId.Contains(rgstrFaceZ[i]))
				{
					bFaceZ = true;
					break;
				}
			}

			if (bFaceZ)
			{
				m_tmFishPosDummy.localRotation = Quaternion.Euler(new Vector3(0, 270f, 45f));
			}
			else
			{
				m_tmFishPosDummy.localRotation = Quaternion.Euler(new Vector3(0, 270f, 0f));
			}

			// The dummy sits at a fixed spot and the model root sits at the dummy's origin.
			m_tmFishPosDummy.localPosition = new Vector3(-10, -3, -20);
			tmFish.localPosition = Vector3.zero;

			// Uncaught fish get the Shader/Black resource on the first renderer found under the
			// animated object.
			if (!bGotBossFish)
			{
				// 못잡은 물고기는 검은색으로 칠하자.
				Renderer rdBlack = objAniFish.GetComponentInChildren<Renderer>();
				rdBlack.material.shader = Resources.Load("Shader/Black") as Shader;
			}

			m_textMapInfo.LocalizedText = m_strMapInfo;

			// The scroll is reset so a previous position does not carry over.
			m_sclMapInfo.ScrollPosition = 0f;

			// The backdrop, panel and sound start only after the model is ready.
			m_aniBlack.Show(true);
			m_panel.BringIn();
			SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
		});
	}

	IEnumerator HideAfter()
	{
		// Waits one frame, then dismisses the panel, fades the backdrop, notifies the owner and
		// destroys the popup.
		yield return null;

		m_panel.Dismiss();
		m_aniBlack.Show(false);
		
		m_delegateHide(this);
		Destroy(gameObject, 0f);
	}

	//-------------------------------------------------------------------------
	public static PopupFishBookInfoCamera Instantiate()
	{
		// Returns null if the prefab is missing or lacks this component, destroying the created
		// object in the second case. Otherwise Init runs before the popup is returned.
		UnityEngine.Object prefab_obj = Resources.Load("UI/PopupPanel/PopupFishBookInfoCamera");
		if (null == prefab_obj)
		{
			if (D.L) Debug.LogError("Resources.Load(PopupFishBookInfoCamera) fail");
			return null;
		}
		GameObject go = Instantiate(prefab_obj) as GameObject;

		PopupFishBookInfoCamera p = go.GetComponent<PopupFishBookInfoCamera>();
		if (null == p)
		{
			if (D.L) Debug.LogError("Resources.Load(PopupFishBookInfoCamera) -> GetComponent<PopupFishBookInfoCamera>() fail");
			Destroy(go);
			return null;
		}
		p.Init();
		return p;
	}
}
