// Stand-in for KontagentWrapper (Kontagent analytics). Analytics record nothing here: the session is only marked
// started, and events and device information go nowhere.
public class KontagentWrapper
{
	static bool s_sessionStarted = false;

	public static void StartSession(bool log)
	{
		s_sessionStarted = true;
	}

	public static void SendDeviceInfomation()
	{
	}

	public static void SendEvent(string st1, string st2, string st3, string name, int level)
	{
	}

	public static void SendEvent(string st1, string st2, string st3, string name, int level, int value)
	{
	}
}
