/*
 * Tracks the active UI language and serves text for it. SetLocale builds a key-to-string
 * dictionary from LocalizationData.ListString and picks a bitmap font, then hands both to
 * LocalizationInEditorMode. Get and SetSpriteText rebuild that dictionary whenever it is empty.
 * The other helpers shrink SpriteText font size so text fits on a set number of lines, and format
 * lengths, dates, times and money. Lengths are metric for Korean, Chinese and Japanese, and feet
 * or inches for every other language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
    public const char KRW_SS = '￦';
    public const char KRW = '₩';
    public const char JPY = '￥';
    public const char POINT = '·';

    /// <summary>
    /// The language starts as NONE. A lazy load through Get or SetSpriteText passes NONE into
    /// SetLocale, whose final branch turns it into USA.
    /// </summary>
    static LANGUAGE_OPTION language = LANGUAGE_OPTION.NONE;
	public static LANGUAGE_OPTION currentLanguage
	{
		get { return language; }
	}

	public static bool IsKO {get {return language == LANGUAGE_OPTION.KOREA;}}
	public static bool IsEN {get {return language == LANGUAGE_OPTION.USA;}}
	public static bool IsZhHant {get {return language == LANGUAGE_OPTION.CHINA_HANT;}}
	public static bool IsZhHans {get {return language == LANGUAGE_OPTION.CHINA_HANS;}}
	public static bool IsJP {get {return language == LANGUAGE_OPTION.JAPAN;}}
	public static bool IsES {get {return language == LANGUAGE_OPTION.SPANISH;}}
	public static bool IsFR {get {return language == LANGUAGE_OPTION.FRANCE;}}
	public static bool IsDE {get {return language == LANGUAGE_OPTION.GERMANY;}}

    public static void SetLocale(LANGUAGE_OPTION lan)
    {
        SetLocale(lan, false);
    }

    /// <summary>
    /// Unless forced is true, calling this with the current language does nothing. The forced path
    /// is how the lazy loaders reload a dictionary that has been emptied.
    /// </summary>
    public static void SetLocale(LANGUAGE_OPTION lan, bool forced)
    {
		if( !forced && language == lan )
		{
			return;
		}

		if (D.L){
			Debug.Log("SetLocale: lan="+lan+", forced="+forced);
		}
      

		List<StringData> lstStr = LocalizationData.ListString;

        // Load the dictionary for the language
		string strFont = "bm_ko";
		// Dictionary.Add throws on a duplicate key. LoadFontFromJson keeps only one entry per key
		// in ListString, which keeps these loops from throwing.
		Dictionary<string, string> dic = new Dictionary<string, string>();
        language = lan;
        
		// SetFont
		if(language == LANGUAGE_OPTION.KOREA) {
            strFont = "bm_ko";
            foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strKO); }
        } else if(language == LANGUAGE_OPTION.USA) {
            strFont = "bm_en";
            foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strEN); }
        } else if(language == LANGUAGE_OPTION.FRANCE) {
			strFont = "bm_en";
			foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strFR); }
        } else if(language == LANGUAGE_OPTION.GERMANY) {
			strFont = "bm_en";
			foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strDE); }
        } else if(language == LANGUAGE_OPTION.SPANISH) {
			strFont = "bm_en";
			foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strEN); } // no Spanish strings: the English ones, which bm_en draws
        } else if(language == LANGUAGE_OPTION.JAPAN) {
            strFont = "bm_jp";
            foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strJP); }
        } else if(language == LANGUAGE_OPTION.CHINA_HANT) {
			strFont = "bm_ch_hant";
			foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strZhHant); }
		} else if(language == LANGUAGE_OPTION.CHINA_HANS) {
			strFont = "bm_ch_hans";
			foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strZhHans); }
		} else {
			// Any language without a branch of its own, including NONE, is stored as USA, so
			// currentLanguage never stays unknown after this call.
			language = LANGUAGE_OPTION.USA;
			strFont = "bm_en";
			foreach (var item in lstStr) { dic.Add(item.m_strKey, item.m_strEN); }
        }


		TextAsset fontdata;
		Material fontmaterial;

		// 다운로드된 폰트 로딩
		AssetBundle abfont = PatchLoader2.GetFont();
		// The font from the downloaded patch bundle is preferred. It is used only when both the
		// font data and its "_Material" load; otherwise the code falls through to the built-in
		// Resources copy.
		if( abfont != null )
		{
			fontdata = abfont.Load(strFont, typeof(TextAsset)) as TextAsset;
			fontmaterial = abfont.Load(strFont+"_Material", typeof(Material)) as Material;
			if( fontdata != null && fontmaterial != null )
			{
				LocalizationInEditorMode.SetDictionary(dic, FontStore.GetFont( fontdata ), fontmaterial, currentLanguage);
				return;
			}
		}

		// 지정된 폰트가 없으면 기본 리소스 사용
		fontdata = Resources.Load("Font/Texture/"+strFont) as TextAsset;
		fontmaterial = Resources.Load("Font/Material/"+strFont+"_Material") as Material;
		LocalizationInEditorMode.SetDictionary( dic, FontStore.GetFont( fontdata ), fontmaterial, currentLanguage);

		return;
    }
    
	/// <summary>
	/// Localization 을 지원하지 않는 UI 용 Localization 함수
	/// </summary>
	public static void SetSpriteText(SpriteText spr, string key, params object[] args)
	{
		// Check to see the the dictionary has been loaded.
		
		if (LocalizationInEditorMode.IsEmpty) SetLocale(currentLanguage, true);
		
		// Set the value
		LocalizationInEditorMode.SetSpriteText(spr, key, args);
	}

	/// <summary>
	/// Does the same as the SpriteText overload, but targets the button's spriteText.
	/// </summary>
	public static void SetSpriteText(UIButton btn, string key, params object[] args)
	{
		if (LocalizationInEditorMode.IsEmpty) SetLocale(currentLanguage, true);

		LocalizationInEditorMode.SetSpriteText(btn.spriteText, key, args);
	}

	public static bool ResizeMultilineLocalizedText(SpriteText text, string str)
	{
		return ResizeMultilineLocalizedText(text, str, 0.9f);
	}

	public static bool ResizeMultilineLocalizedText(SpriteText[] text)
	{
		return ResizeMultilineLocalizedText(text, 0.9f);
	}

	/// <summary>
	/// Every element shrinks together. If any one of them wraps past one line, all of them have
	/// their size multiplied by fRatio once and their text reapplied. For example, size 10 with
	/// ratio 0.9 becomes 9. If nothing wraps, the sizes are left alone and the method returns
	/// false.
	/// </summary>
	public static bool ResizeMultilineLocalizedText(SpriteText[] text, float fRatio)
	{
		bool bChanged = false;

		for(int i = 0; i < text.Length; i++)
		{
			if(text[i].GetDisplayLineCount() > 1)
			{
				bChanged = true;
			}
		}

		if(!bChanged)
			return false;

		for(int i = 0; i < text.Length; i++)
		{
			if(text[i].GetDisplayLineCount() > 1)
				bChanged = true;

			text[i].characterSize = text[i].characterSize * fRatio;
			text[i].LocalizedText = text[i].Text;
		}

		return true;
	}
	
	/// <summary>
	/// Shrinks only once. After one pass the text may still wrap, and the caller can tell only that
	/// a shrink happened.
	/// </summary>
	public static bool ResizeMultilineLocalizedText(SpriteText text, string str, float fRatio)
	{
		// 한줄 인지 체크합니다. 한줄이상이면 폰드 크기를 줄이고 str을 설정합니다.
		if(text.GetDisplayLineCount() > 1)
		{
			text.characterSize = text.characterSize * fRatio;
			text.LocalizedText = str;

			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Gives all texts one shared size. Each text is first reset to fDefaultTextSize and fitted by
	/// itself, and the smallest ratio is kept. For example, ratios 1.0, 0.8 and 0.9 leave every
	/// text at 0.8 × fDefaultTextSize. That ratio is returned.
	/// </summary>
	public static float ResizeToSinglelineLocalizeText(SpriteText[] arrText, float fDefaultTextSize)
	{
		float fRatio = 1.0f;
		float fRatioMin = 1.0f;
		
		foreach(SpriteText text in arrText)
		{
			text.characterSize = fDefaultTextSize;
			text.LocalizedText = text.Text;
			fRatio = ResizeToSinglelineLocalizeText(text, text.Text);
			fRatioMin = fRatio < fRatioMin ? fRatio : fRatioMin;
		}
		
		float tempSize = 1.0f;
		
		foreach(SpriteText text in arrText)
		{
			tempSize = fDefaultTextSize * fRatioMin;
			
			text.characterSize = tempSize;
			text.LocalizedText = text.Text;
		}
		
		return fRatioMin;
	}
	
	public static float ResizeToSinglelineText(SpriteText text, string str)
	{
		return ResizeToSingleline(text, str, false);
	}
	
	public static float ResizeToSinglelineLocalizeText(SpriteText text, string str)
	{
		return ResizeToSingleline(text, str, true);
	}
	
	/// <summary>
	/// Tries sizes of 1.0, 0.9, 0.8 and so on times the starting size, until the text fits on one
	/// line. The ratio that fits is returned, for example 0.7 if the text first fits at 70%.
	/// </summary>
	private static float ResizeToSingleline(SpriteText text, string str, bool isLocalizedText)
	{
		float fDefaultTextSize = text.characterSize;
		float fRatio           = 1.0f;
		bool  isChangeValue    = false;

		// 같으면 텍스트를 교체 하지 않는다.
		if(text.Text != str)
		{
			isChangeValue = true;
		}
		
		// 한줄에 출력 될때 까지 폰트 크기를 줄여 갑니다.
		// 텍스트 길이에 따라서 조절
		for(; fRatio >= 0.0f; fRatio -= 0.1f)
		{
			// The text is assigned only when it differs from what is already shown. The size is
			// set and the line count rechecked on every step.
			if(isChangeValue) 
			{
				if(isLocalizedText) 
				{
					text.LocalizedText = str;				
				} 
				else
				{
					text.Text = str;
				}
			}
			text.SetCharacterSize(fDefaultTextSize * fRatio);
			
			if(text.GetDisplayLineCount() == 1)
			{
				break;
			}
		}
		
		// If no step fit, fRatio has run down past zero, and that value is what gets returned.
		if(fRatio <= 0.0f && D.L)
		{
			Debug.LogWarning("make singleline fail. " + str + ", fRatio : " + fRatio);
		}
				
		return fRatio;
	}
	
	/// <summary>
	/// Measures the rendered width of the current text against twice maxWidth. For example, a width
	/// of 150 with a maxWidth of 100 gives 0.75.
	/// </summary>
	public static float GetFontLengthRatio(SpriteText text)
	{
		float fFontLength     = text.GetWidth(text.Text);
		float fMaxFontLength  = text.maxWidth * 2;
		
		if (D.L){
			Debug.LogWarning("text : " + text.Text + 
			               ", fFontLength : "     + fFontLength + 
			               ", fMaxFontLength : "  + fMaxFontLength +
			               ", fFontLength / fMaxFontLength : " + (fFontLength / fMaxFontLength));
		}
		
		return fFontLength / fMaxFontLength;
	}
	
	/// <summary>
	/// Shrinks in steps of 90%, 80% and so on of the starting size while the text uses more than
	/// lineCnt lines. It returns true as soon as the text fits within lineCnt lines, including when
	/// it already fitted.
	/// </summary>
	public static bool ResizeToCustomLineLocalizedText(SpriteText text, string str, int lineCnt)
	{
		float fDefaultTextSize = text.characterSize;
		float fRatio = 0.9f;

		// 한줄이 되면 Text를 다시 설정한다.

		while(text.GetDisplayLineCount() > lineCnt && fRatio > 0.0f)
		{
			text.characterSize = fDefaultTextSize * fRatio;
			text.LocalizedText = str;
			fRatio -= 0.1f;   
			
			if(fRatio == 0)
				return false;
		}

		return true;
	}

	/**
	 * Retrieves a localized string, and puts the arguments passed into it if they are specified.
	 */
	public static string Get(string key, params object[] args)
	{
		// Loads the dictionary on first use with the current language, then delegates the key
		// lookup and argument formatting.
		if (LocalizationInEditorMode.IsEmpty)
			SetLocale(currentLanguage, true);
		
		return LocalizationInEditorMode.Get(key, args);
	}
	
	public static bool IsExists(string key)
	{
		return LocalizationInEditorMode.IsExists(key);
	}
	
	/// <summary>
	/// Distance is treated as metres. Metric languages show one decimal place with group
	/// separators, for example 1234.5 becomes "1,234.5m". Every other language converts to feet,
	/// for example 100 becomes "328.1ft".
	/// </summary>
	public static string GetLengthOfLineDistance(float fDist)
	{
        string str = string.Empty;

		switch(language)
		{
		case LANGUAGE_OPTION.KOREA:
        case LANGUAGE_OPTION.CHINA_HANT:
        case LANGUAGE_OPTION.CHINA_HANS:
        case LANGUAGE_OPTION.JAPAN:
			{
                str = string.Format("{0:###,##0.0}m", fDist);
			}
			break;
        default:
		{
			fDist = fDist *  3.28084f;
            str = string.Format("{0:###,##0.0}ft", fDist);
            }
			break;
        }

        return str;
    }

	public static string GetLengthOfLineDistanceInt(float fDist)
	{
        string str = string.Empty;

        switch(language)
        {
        case LANGUAGE_OPTION.KOREA:
        case LANGUAGE_OPTION.CHINA_HANT:
        case LANGUAGE_OPTION.CHINA_HANS:
        case LANGUAGE_OPTION.JAPAN:
			{
                str = string.Format("{0:###,##0}m", fDist);
			}
			break;
        default:
		{
			fDist = fDist *  3.28084f;
            str = string.Format("{0:###,##0}ft", fDist);
            }
			break;
        }

        return str;
    }

	/// <summary>
	/// The numeric form of GetLengthOfLineDistanceInt. The cast truncates toward zero, so 10 m
	/// gives 32, because 32.8 ft truncates to 32.
	/// </summary>
	public static int GetIntLengthOfLineDistanceInt(float fDist)
	{
        int intValue = 0;

        switch(language)
        {
        case LANGUAGE_OPTION.KOREA:
        case LANGUAGE_OPTION.CHINA_HANT:
        case LANGUAGE_OPTION.CHINA_HANS:
        case LANGUAGE_OPTION.JAPAN:
			{
                intValue = (int)fDist;
			}
			break;
        default:
		{
			fDist = fDist *  3.28084f;
                intValue = (int)fDist;
			}
			break;
        }

        return intValue;
    }

	/// <summary>
	/// Returns the unit label that GetLengthOfFish uses for the same length and language. USA
	/// switches from inches to feet above 0.3 m.
	/// </summary>
	public static string GetLengthOfFishUnit(float length)
	{
		switch(language)
		{
		case LANGUAGE_OPTION.KOREA:
		case LANGUAGE_OPTION.CHINA_HANT:
		case LANGUAGE_OPTION.CHINA_HANS:
		case LANGUAGE_OPTION.JAPAN:
			{
				return "cm";
			}
		case LANGUAGE_OPTION.USA:
			{
				if(length > 0.3f)
					return "ft";
				else
					return "in";
			}
		default:
			{
				return "ft";
			}
		}
	}

	/// <summary>
	/// The length is in metres. Metric languages show centimetres, so 0.25 gives "25.00 cm". USA
	/// shows inches up to 0.3 m, so 0.25 gives "9.8 in", and feet above that, so 0.5 gives "1.64
	/// ft". Other languages always show feet. When unit is false, only the number is returned.
	/// </summary>
	public static string GetLengthOfFish(float length, bool unit)
	{
		switch(language)
		{
		case LANGUAGE_OPTION.KOREA:
        case LANGUAGE_OPTION.CHINA_HANT:
        case LANGUAGE_OPTION.CHINA_HANS:
        case LANGUAGE_OPTION.JAPAN:
			{
				if( unit )
				{
					return string.Format("{0:0.00} cm", length * 100.0f);
				}
				else
				{
					return string.Format("{0:0.00}", length * 100.0f);
				}
			}
		case LANGUAGE_OPTION.USA:
			{
				if( length > 0.3f )
				{
					float flength = length * 3.28084f;
					if( unit )
					{
						return string.Format("{0:0.00} ft", flength);
					}
					else
					{
						return string.Format("{0:0.00}", flength);
					}
				}
				else
				{
					// Converts metres to centimetres by dividing by 0.01, then centimetres to
					// inches by dividing by 2.54.
					float flength = (length / 0.01f) / 2.54f;
					if( unit )
					{
						return string.Format("{0:0.0} in", flength);
					}
					else
					{
						return string.Format("{0:0.0}", flength);
					}
				}
			}
		default:
			{
				float flength = length * 3.28084f;
				if( unit )
				{
					return string.Format("{0:0.00} ft", flength);
					}
					else
					{
					return string.Format("{0:0.00}", flength);
				}
			}
		}
	}
    
	public static string GetLengthOfFish(float length)
	{
		return GetLengthOfFish(length, true);
	}
    
	/// <summary>
	/// The "###" format prints no digit for zero, so 0 becomes just "%", while 45 becomes "45%".
	/// </summary>
	public static string GetPercentInt(int percent)
	{
        return string.Format("{0:###}%", percent);
    }

	/// <summary>
	/// 서버에서 받아온 유니버설 타임 파싱해서 일시 표시
    /// </summary>
	public static string GetShortDate(DateTime date)
	{
		return string.Format( "{0:0000}/{1:00}/{2:00}", date.Year, date.Month, date.Day );
    }

	/// <summary>
	/// 정보에서 받아온 2014.12.01 01:30:10 스타일의 일시 파싱해서 일시 표시
	/// </summary>
	public static string GetShortDate(string date)
	{
		if(date == null)
		{
			if (D.L){
				Debug.LogError("GetShortDate: date is null");
			}
            return string.Empty;
        }

		// 이 부분에서 오류가 나지 않도록 기존 코드인 UnityUtil.SafeDateParse 대신
		// 닷넷 함수를 그대로 적용
		if(date.Length == 8)
		{
			// xxxxxxxx 형태라면
			string strYear = date.Substring(0, 4);
			string strMonth = date.Substring(4, 2);
			string strDay = date.Substring(6, 2);
			
			// The parts are strings, so the numeric format specifiers do not pad them. "20141201"
			// becomes "2014/12/01" exactly as sliced.
			return string.Format("{0:0000}/{1:00}/{2:00}", strYear, strMonth, strDay);
		}

		DateTime d = new DateTime(0);
		// Any string that is not 8 characters long is parsed with DateTime.TryParse under the
		// current culture. An unparsable string returns an empty string.
		if(DateTime.TryParse(date, out d) == false)
		{
			if (D.L){
				Debug.LogError("GetShortDate: parse fail, date="+date);
			}
            return string.Empty;
        }

        return string.Format("{0:0000}/{1:00}/{2:00}", d.Year, d.Month, d.Day);
    }

	/// <summary>
	/// 현재 일시의 년월일을 reference 와 동일한 방식의 문자열로 리턴
	/// </summary>
	public static string GetDateNow()
	{
		DateTime d = DateTime.Today;
		return string.Format("{0:0000}/{1:00}/{2:00}", d.Year, d.Month, d.Day);
	}

	/// <summary>
	/// YYYYMMDD 8자리형 일시를 분리해서 리턴. 구분자는 slash
	/// </summary>
	public static string GetDate(string str)
	{
		DateTime date = UnityUtil.SafeDateParse(str);
		return GetDate(date);
    }

	/// <summary>
	/// 일시를 분리해서 리턴. 구분자는 slash
	/// </summary>
	public static string GetDate(DateTime d)
	{
		return string.Format("{0:0000}/{1:00}/{2:00}", d.Year, d.Month, d.Day);
    }

	/// <summary>
	/// Fractions of a second are dropped. For example, 125.7 becomes "2m 05s", 45 becomes "45s" and
	/// 5 becomes "05s".
	/// </summary>
	public static string GetTime(float time)
	{
		int totalSec = (int)time;
		int min = totalSec / 60;
		int sec = totalSec % 60;

		if(min > 0) 
		{
			return string.Format("{0}m {1:00}s", min, sec);
		} 
		else 
		{
			return string.Format("{0:00}s", sec);
		}
    }

	/// <summary>
	/// Uses the "n0" format, which gives group separators and no decimals. The separator depends on
	/// the current culture; for example, 1234567 becomes "1,234,567" under an English culture.
	/// </summary>
	public static string GetRealCurrency(int currency)
	{
		return string.Format("{0:n0}", currency);
    }

	public static string GetRealCurrency(float currency)
	{
		return string.Format("{0:n0}", currency);
    }

	public static string GetMapName(MapData data)
    {
		return Localization.Get(data.m_strID + "_Name");
    }

	public static string GetMapName(string strMapID)
    {
		return Localization.Get(strMapID + "_Name");
    }

	/// <summary>
	/// Puts the button on one layer when lan matches the active language and on another when it
	/// does not.
	/// </summary>
	public static void ShowButton(UIButton btn, LANGUAGE_OPTION lan)
    {
		btn.gameObject.layer = (Localization.language == lan ? 8 : 14);
    }

	public static void Show(Component com, LANGUAGE_OPTION lan)
    {
		com.gameObject.layer = (Localization.language == lan ? 13 : 14);
    }

	/// <summary>
	/// The rule ID decides the format. "1" and "3" truncate the value to an integer and format it
	/// through localized templates, "2" formats it as a fish length, and any other ID returns
	/// "---".
	/// </summary>
	public static string ContestRecord(string strRuleID, float fValue)
	{
		if(strRuleID == "1") // 개수
		{
			return Localization.Get("#ContestRecordRuleCount", (int)fValue);
		}
		else if(strRuleID == "2") // 길이
		{
			return Localization.GetLengthOfFish(fValue);
		}
		else if(strRuleID == "3") //포인트
		{
			return Localization.Get("#ContestRecordRulePoint", (int)fValue);
		}
		else
		{
			return "---";
		}
	}
}
