/// <summary>
/// Holds two public, writable static float values, 22 and 219.
/// </summary>
public class ServerConstData
{
	public static float constUpgradeGold = 22f;
	public static float constUpgradeCash = 219f;
}
