// Stand-in for Partytrack (Adways Party Track install tracking). Analytics record nothing here.
public class Partytrack
{
	public static void start(int appId, string appKey)
	{
	}
}
