// Stand-in for VibrationSingleton (the device vibration bridge). There is no motor here: the vibration asked for
// (length, until when) and the line tension fed in are kept, and cancelling stops it.
using System;

public class VibrationSingleton
{
	static VibrationSingleton s_instance = null;
	public static VibrationSingleton Instance
	{
		get
		{
			if (s_instance == null) s_instance = new VibrationSingleton();
			return s_instance;
		}
	}

	static float s_tension = 0f;
	DateTime m_vibeUntil = DateTime.MinValue;

	VibrationSingleton()
	{
	}

	// the fishing line's tension, which drives the continuous vibration while fighting a fish
	public static void InputTension(float tension)
	{
		s_tension = tension;
	}

	public void Vibe(long milliseconds)
	{
		DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
		if (until > m_vibeUntil) m_vibeUntil = until;
	}

	public void VibeCancel()
	{
		m_vibeUntil = DateTime.MinValue;
	}
}
