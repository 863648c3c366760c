// 물고기 크기 등급 : GameData.GetFishGrade 가 (최대 길이 대비 길이) 로 1 ~ 7 단계를 준다.
public enum FISH_GRADE
{
	FISH_GRADE_1 = 1,
	FISH_GRADE_2,
	FISH_GRADE_3,
	FISH_GRADE_4,
	FISH_GRADE_5,
	FISH_GRADE_6,
	FISH_GRADE_7,
}
