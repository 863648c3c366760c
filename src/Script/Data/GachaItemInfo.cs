/// <summary>
/// Pairs a gacha item's data with the minimum-to-maximum count shown.
/// </summary>
public class GachaItemInfo
{
	public GachaItemData m_data;

	public int m_iMinCount;

	public int m_iMaxCount;
}
