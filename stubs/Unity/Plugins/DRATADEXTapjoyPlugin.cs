// Stand-in for DRATADEXTapjoyPlugin (the publisher's Tapjoy offer-wall SDK). Offers show nothing; the user id and
// the point balance (always 0, nothing is earned here) are kept.
public class DRATADEXTapjoyPlugin
{
	string m_userId = string.Empty;
	int m_points = 0;
	bool m_paused = false;

	public void setUserID(string userId)
	{
		m_userId = userId;
	}

	public void showOffers()
	{
	}

	public int getPoints()
	{
		return m_points;
	}

	public void pause()
	{
		m_paused = true;
	}

	public void resume()
	{
		m_paused = false;
	}
}
