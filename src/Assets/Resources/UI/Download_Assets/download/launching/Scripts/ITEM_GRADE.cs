// 장비 등급 : ShopInfo.GradeNormal(1) ~ GradeLegend(5) 와 같은 값. D 가 가장 낮은 등급.
public enum ITEM_GRADE
{
	ITEM_GRADE_D = 1,
	ITEM_GRADE_C,
	ITEM_GRADE_B,
	ITEM_GRADE_A,
	ITEM_GRADE_S,
}
