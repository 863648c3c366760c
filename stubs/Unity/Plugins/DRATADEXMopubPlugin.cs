// Stand-in for DRATADEXMopubPlugin (the publisher's MoPub banner-ad SDK). Ads show nothing: there are no banners
// to destroy.
public class DRATADEXMopubPlugin
{
	public void destroy(int adType)
	{
	}
}
