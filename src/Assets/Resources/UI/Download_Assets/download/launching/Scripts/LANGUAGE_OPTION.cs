// 게임 언어. OptionInfo 가 (int) 로 저장하고, Localization.SetLocale 이 언어별 문자열/폰트를 고른다.
// 같은 언어의 여러 이름은 같은 값.
public enum LANGUAGE_OPTION
{
	NONE = -1,

	KOREA = 0,
	USA,
	JAPAN,
	CHINA_HANT,
	CHINA_HANS,
	FRANCE,
	GERMANY,
	SPANISH,
	TURKISH,
	UK,
	EN_CA,
	LATINAMERICA,
	BRAZIL,
	PORTUGAL,

	KOREAN		= KOREA,
	Korean		= KOREA,
	KO			= KOREA,
	KO_KR		= KOREA,
	LTK_KOR		= KOREA,
	SM_KOREAN	= KOREA,

	ENGLISH		= USA,
	EN			= USA,

	JAPANESE	= JAPAN,
	Japanese	= JAPAN,
	JP			= JAPAN,

	CHINESE_T	= CHINA_HANT,
	ChineseHant	= CHINA_HANT,
	CHINESE_S	= CHINA_HANS,
	ChineseHans	= CHINA_HANS,

	FRENCH		= FRANCE,
	SPAIN		= SPANISH,
	Turkish		= TURKISH,
}
