using UnityEngine;
using System.Collections.Generic;

// 어항 씬 환경 값 : 어항 종류(AquariumData.m_strBaseID) 마다 물 안의 안개색, 주변광, 기포가 올라오는 위치.
public class AquaSceneDataManager
{
	public class AquaEffect
	{
		public Color m_fogColor;
		public Color m_ambient;
		public Vector3[] m_arrBubbleUpPos;		// 기포가 자주 올라오는 자리 3곳

		public AquaEffect(Color fogColor, Color ambient, Vector3[] arrBubbleUpPos)
		{
			m_fogColor = fogColor;
			m_ambient = ambient;
			m_arrBubbleUpPos = arrBubbleUpPos;
		}
	}

	public static Dictionary<string, AquaEffect> DicAquaEffect = new Dictionary<string, AquaEffect>();

	// 어항 바닥 (iQuariumProc 의 임의 기포 위치와 같은 높이/깊이)
	const float BUBBLE_Y = -4.1f;
	const float BUBBLE_Z = 5f;

	static readonly Vector3 DEF_BUBBLE_UP_POS = new Vector3(0f, BUBBLE_Y, BUBBLE_Z);

	public static void Init()
	{
		DicAquaEffect.Clear();

		int idx = 0;
		foreach (AquariumData aqua in GameData.ListAquarium)
		{
			string strBaseID = aqua.m_strBaseID;
			if (string.IsNullOrEmpty(strBaseID) || DicAquaEffect.ContainsKey(strBaseID))
				continue;

			// 어항마다 물빛을 조금씩 다르게 (깊은 청록 ~ 푸른 빛)
			float t = (idx % 4) / 3f;
			Color fog = Color.Lerp(new Color(0.04f, 0.22f, 0.30f, 1f), new Color(0.05f, 0.14f, 0.38f, 1f), t);
			Color ambient = Color.Lerp(new Color(0.55f, 0.65f, 0.70f, 1f), new Color(0.50f, 0.58f, 0.75f, 1f), t);

			// 바닥의 왼쪽/가운데/오른쪽 중 한 곳, 어항마다 자리를 조금 옮긴다.
			float fShift = ((idx % 3) - 1) * 0.3f;
			Vector3[] arrPos = new Vector3[]
			{
				new Vector3(-1.2f + fShift, BUBBLE_Y, BUBBLE_Z),
				new Vector3( 0.0f + fShift, BUBBLE_Y, BUBBLE_Z),
				new Vector3( 1.2f + fShift, BUBBLE_Y, BUBBLE_Z),
			};

			DicAquaEffect.Add(strBaseID, new AquaEffect(fog, ambient, arrPos));
			idx++;
		}
	}

	public static Vector3 GetBubbleUpPos(string strAquaBaseID, int idx)
	{
		AquaEffect effect;
		if (strAquaBaseID == null || !DicAquaEffect.TryGetValue(strAquaBaseID, out effect))
			return DEF_BUBBLE_UP_POS;

		if (idx < 0 || idx >= effect.m_arrBubbleUpPos.Length)
			return DEF_BUBBLE_UP_POS;

		return effect.m_arrBubbleUpPos[idx];
	}
}
