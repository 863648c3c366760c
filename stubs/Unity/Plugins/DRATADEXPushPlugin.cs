// Stand-in for DRATADEXPushPlugin (the publisher's push-notification SDK). There is no notification centre on this
// machine: local pushes are kept in a schedule (id -> when and what) and never shown; the push on/off setting is kept.
using System;
using System.Collections.Generic;

public class DRATADEXPushPlugin
{
	static DRATADEXPushPlugin s_instance = null;
	public static DRATADEXPushPlugin Instance
	{
		get
		{
			if (s_instance == null) s_instance = new DRATADEXPushPlugin();
			return s_instance;
		}
	}

	class LocalPush
	{
		public int id;
		public string title;
		public string message;
		public DateTime due;
	}

	bool m_created = false;
	bool m_enabled = true;
	readonly List<LocalPush> m_schedule = new List<LocalPush>();

	DRATADEXPushPlugin()
	{
	}

	public void createPlugin()
	{
		m_created = true;
	}

	public void setPush(int enable)
	{
		m_enabled = enable != 0;
	}

	public void registerLocalpush(int id, string title, string message, string ticker, string type, string sound, string image, string action, long seconds)
	{
		if (!m_created) return;
		LocalPush push = new LocalPush();
		push.id = id;
		push.title = title;
		push.message = message;
		push.due = DateTime.Now.AddSeconds(seconds);
		m_schedule.Add(push);
	}

	public void unRegisterLocalpush(int id)
	{
		m_schedule.RemoveAll(delegate(LocalPush p) { return p.id == id; });
	}
}
