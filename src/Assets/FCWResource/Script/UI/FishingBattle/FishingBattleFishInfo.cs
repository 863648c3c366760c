/*
 * Shows one selectable fish cell for choosing a battle fish. Init fills the localized name label,
 * loads a silhouette prefab from Resources by fish id and places a new instance under m_tmFishPos,
 * replacing any earlier one. OnSelectFish passes the id kept by Init to the BattleInfo singleton
 * and opens the battle detail popup, so Init must run before a tap is handled.
 */
using UnityEngine;

public class FishingBattleFishInfo : MonoBehaviour 
{
	const int					LAYER_FISH = 13;

	public SpriteText			m_textFishName;
	public Transform			m_tmFishPos;

	GameObject 					m_objFish = null;
	string						m_strFishId = "";

	/////////////////////////////////////////////////////////////////
	#region Unity Event

	void Start () 
	{
	}

	void Update () 
	{
	}

	#endregion

	/////////////////////////////////////////////////////////////////
	#region UI Event

	public void Init(string strFishId)
	{
		UnityUtil.SetButtonScript(this);

		m_strFishId = strFishId;
		string strFishPathPrefix = "FishSilhouette/Prefabs/";
		// The prefab path is the fixed folder prefix followed by the raw fish id.
		string strFishPath = strFishPathPrefix + strFishId;
		string strLocalize = Localization.Get(strFishId);

		m_textFishName.characterSize = 4f;
		m_textFishName.LocalizedText = strLocalize;
		// Line spacing is tightened to 0.9 only when the name wraps and the locale is not Korean.
		bool isMultiline = Localization.ResizeMultilineLocalizedText(m_textFishName, strLocalize);
		if (isMultiline && Localization.IsKO == false) 
			m_textFishName.lineSpacing = 0.9f;

		Object o = Resources.Load(strFishPath);
		// A fish id with no prefab falls back to the Fi_0006_01 silhouette, so the cell still
		// shows a fish.
		if ( o == null ) 
		{
			if(D.L) Debug.LogWarning("o is null! strFishPath : " + strFishPath);
			o = Resources.Load(strFishPathPrefix + "Fi_0006_01");
		}

		// A reused cell may call Init again, and the old instance is destroyed at once so only one
		// fish stays under the anchor.
		if (m_objFish != null)
			Object.DestroyImmediate(m_objFish);

		m_objFish = Instantiate( o ) as GameObject;
		// The layer is set on every child so the whole model renders on LAYER_FISH.
		UnityUtil.SetLayerRecursively(m_objFish.transform, LAYER_FISH);

		Transform tmFish = m_objFish.transform;
		tmFish.parent = m_tmFishPos;
		tmFish.localPosition = new Vector3(0,0,-0.1f);
		// These two ids keep full scale and every other fish is drawn at 0.8.
		if(strFishId=="Fi_0018_01"
		|| strFishId=="Fi_0004_01")
			tmFish.localScale = Vector3.one;
		else
			tmFish.localScale = new Vector3(0.8f, 0.8f, 0.8f);
	}

	void OnSelectFish()
	{
		// Input is locked for half a second so a double tap cannot open two popups.
		PluginManager.LockInputTimer(0.5f);
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);

		if(D.L) Debug.Log("OnSelectFish(). m_strFishId=" + m_strFishId);

		BattleInfo.Instance.SetFirstBattleInfo(m_strFishId);

		PopupFishingBattleDetailCamera popup = PopupFishingBattleDetailCamera.Instantiate();
		popup.Init();
		popup.Show();
	}

	#endregion
}
