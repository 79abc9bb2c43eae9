/*
 * Stand-in for an interstitial-ad service: shows nothing and only counts the ads asked for.
 */
public static class InterstitialAds
{
	public static int shown;

	public static void Show()
	{
		shown++;
	}
}
