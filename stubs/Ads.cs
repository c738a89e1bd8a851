// Stand-ins for the ad SDKs (Heyzap's interstitial and rewarded video, and the AdsManager banner
// wrapper): ad services are not rebuilt. Nothing is fetched or shown; the host closes a rewarded
// video with HZIncentivizedAd.Close, and the counts let a run see what was asked for.
namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public static int shown;

		public static void show()
		{
			shown++;
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		static AdDisplayListener listener;
		static bool fetched, showing;

		public static void Fetch()
		{
			fetched = true;
		}

		public static bool IsAvailable()
		{
			return fetched;
		}

		public static void Show()
		{
			showing = fetched;
			fetched = false;
		}

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		// Host side: the viewer closes the ad that Show put up, watched to the end or not.
		public static void Close(bool watchedToEnd)
		{
			if (!showing) return;
			showing = false;
			listener(watchedToEnd ? "incentivized_result_complete" : "incentivized_result_incomplete", "");
		}
	}
}

namespace AssemblyCSharp
{
	public class AdsManager
	{
		static readonly AdsManager shared = new AdsManager();
		public bool bannerShown;

		public static AdsManager SharedObject()
		{
			return shared;
		}

		public void ShowBanner() { bannerShown = true; }
		public void HideBanner() { bannerShown = false; }
		public void HideAdmobInterstitial() { }
	}
}
