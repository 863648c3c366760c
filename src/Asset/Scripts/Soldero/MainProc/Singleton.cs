/// <summary>
/// 상태(FSMState) 객체처럼 하나만 있으면 되는 클래스의 공용 인스턴스.
/// Singleton&lt;InGameProc&gt;.Instance
/// </summary>
public static class Singleton<T> where T : class, new()
{
	private static T m_instance = null;

	public static T Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new T();
			}
			return m_instance;
		}
	}
}
