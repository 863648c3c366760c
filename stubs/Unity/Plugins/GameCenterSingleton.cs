// Stand-in for GameCenterSingleton (the iOS Game Center achievements bridge). There is no Game Center here: the
// progress reported for each achievement is kept on this machine (the highest value reported).
using System.Collections.Generic;

public class GameCenterSingleton
{
	static GameCenterSingleton s_instance = null;
	public static GameCenterSingleton Instance
	{
		get
		{
			if (s_instance == null) s_instance = new GameCenterSingleton();
			return s_instance;
		}
	}

	bool m_initialized = false;
	readonly Dictionary<string, float> m_progress = new Dictionary<string, float>();

	GameCenterSingleton()
	{
	}

	public void Initialize()
	{
		m_initialized = true;
	}

	public void ReportAchievementProgress(string achievementId, float progress)
	{
		if (!m_initialized || string.IsNullOrEmpty(achievementId)) return;
		float old;
		if (!m_progress.TryGetValue(achievementId, out old) || progress > old) m_progress[achievementId] = progress;
	}
}
