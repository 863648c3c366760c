using UnityEngine;

// GameObject 확장 : UnityUtil 의 아이콘/레이어 함수를 게임오브젝트에서 바로 부른다.
public static class GameObjectExtension
{
	public static void ResizeIcon(this GameObject go)
	{
		UnityUtil.ResizeIcon(go);
	}

	public static void SetLayerRecursively(this GameObject go, int nLayer)
	{
		UnityUtil.SetLayerRecursively(go, nLayer);
	}
}
