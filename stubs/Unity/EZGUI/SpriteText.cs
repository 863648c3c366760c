// Stand-in for EZ GUI's SpriteText (Above and Beyond Software, the game's custom build): a text label that keeps its
// text, colours, size and layout settings and measures itself (glyph advance ~0.55 x characterSize, a CJK glyph a full one).
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public enum Anchor_Pos { Upper_Left, Upper_Center, Upper_Right, Middle_Left, Middle_Center, Middle_Right, Lower_Left, Lower_Center, Lower_Right }
	public enum Alignment_Type { Left, Center, Right }

	// Stand-in hook: the game's localisation (LocalizationInEditorMode) sets it; LocalizedText's setter applies it.
	public static System.Func<string, string> Localize;

	public string text = "";
	public float characterSize = 1f;
	public float lineSpacing = 1.1f;
	public Anchor_Pos anchor = Anchor_Pos.Upper_Left;
	public Alignment_Type alignment = Alignment_Type.Left;
	public float maxWidth;
	public bool multiline = true;
	public bool removeUnsupportedCharacters;
	public Color color = Color.white;
	public Camera renderCamera;

	Color m_outlineLineColor = Color.black;
	Color m_outlineTextColor = Color.white;
	bool m_hidden;

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	public string LocalizedText
	{
		get { return text; }
		set { Text = (Localize != null && value != null) ? Localize(value) : value; }
	}

	public Color Color { get { return color; } set { SetColor(value); } }
	public Color OutlineLineColor { get { return m_outlineLineColor; } set { m_outlineLineColor = value; } }
	public Color OutlineTextColor { get { return m_outlineTextColor; } set { m_outlineTextColor = value; } }
	public Anchor_Pos Anchor { get { return anchor; } set { anchor = value; } }
	public Camera RenderCamera { get { return renderCamera; } set { renderCamera = value; UpdateCamera(); } }

	public void SetColor(Color c) { color = c; }
	public void SetCharacterSize(float size) { characterSize = size; }
	public void SetAlignment(Alignment_Type a) { alignment = a; }
	public void SetMaxWidth(float w) { maxWidth = w; }
	public void UpdateCamera() { }

	public void Hide(bool tf) { m_hidden = tf; }
	public bool IsHidden() { return m_hidden; }

	// Height of one line of glyphs.
	public float BaseHeight { get { return characterSize; } }

	// Width of the widest displayed line.
	public float TotalWidth
	{
		get
		{
			float w = 0f;
			foreach (string line in DisplayLines())
				w = Mathf.Max(w, GetWidth(line));
			return w;
		}
	}

	// Width and height of the displayed text block.
	public Vector2 Size
	{
		get
		{
			int n = GetDisplayLineCount();
			float h = n > 0 ? BaseHeight + (n - 1) * characterSize * lineSpacing : 0f;
			return new Vector2(TotalWidth, h);
		}
	}

	public int GetDisplayLineCount() { return text.Length == 0 ? 0 : DisplayLines().Count; }

	// Width the given string would take at this label's character size (colour tags "[#rrggbb]" take no room).
	public float GetWidth(string str)
	{
		float w = 0f;
		if (str == null) return w;
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] == '[' && i + 8 < str.Length && str[i + 1] == '#' && str[i + 8] == ']') { i += 8; continue; }
			w += GlyphWidth(str[i]);
		}
		return w;
	}

	float GlyphWidth(char c)
	{
		if (c == '\n' || c == '\r') return 0f;
		bool wide = (c >= 0x1100 && c <= 0x11FF) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFF00 && c <= 0xFF60);
		return characterSize * (wide ? 1f : 0.55f);
	}

	// The text broken into lines: at '\n', and, when multiline with a maxWidth, wrapped at the last space that fits
	// (or at the glyph that overflows when the line has no space).
	List<string> DisplayLines()
	{
		List<string> lines = new List<string>();
		foreach (string raw in text.Replace("\r", "").Split('\n'))
		{
			if (!multiline || maxWidth <= 0f) { lines.Add(raw); continue; }
			string rest = raw;
			while (GetWidth(rest) > maxWidth && rest.Length > 1)
			{
				int cut = 1;
				while (cut < rest.Length && GetWidth(rest.Substring(0, cut + 1)) <= maxWidth) cut++;
				int space = rest[cut] == ' ' ? cut : rest.LastIndexOf(' ', cut - 1, cut);
				if (space > 0) cut = space;
				lines.Add(rest.Substring(0, cut));
				rest = rest.Substring(cut).TrimStart(' ');
			}
			lines.Add(rest);
		}
		return lines;
	}
}
