// 상점 아이템 등급 (ShopInfo.GradeNormal ~ GradeLegend 와 같은 값)
public enum ItemGrade
{
	Normal = ShopInfo.GradeNormal,
	Rare = ShopInfo.GradeRare,
	Named = ShopInfo.GradeNamed,
	Special = ShopInfo.GradeSpecial,
	Legend = ShopInfo.GradeLegend,
}
