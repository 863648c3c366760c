using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 비트맵 폰트 정의(TextAsset) 보관소. 같은 이름의 폰트는 한번만 보관하고 같은 것을 돌려준다.
/// </summary>
public static class FontStore
{
	private static Dictionary<string, TextAsset> s_fonts = new Dictionary<string, TextAsset>();

	public static TextAsset GetFont(TextAsset fontDef)
	{
		if (fontDef == null)
		{
			return null;
		}

		TextAsset font;
		if (s_fonts.TryGetValue(fontDef.name, out font) && font != null)
		{
			return font;
		}

		s_fonts[fontDef.name] = fontDef;
		return fontDef;
	}
}
