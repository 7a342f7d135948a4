// Stand-in for the Heyzap ads SDK: ads print what a person would see and send their states to the
// display listener. A fetch makes a video available; Show plays the states of a watched video;
// a banner sends "loaded". Send stands for the ad network sending any other state.
using System;

namespace Heyzap {
	public delegate void AdDisplayListener(string adState, string adTag);

	public class HeyzapAds {
		public static void Start(string publisherId, int options) { Console.WriteLine("Heyzap: started"); }
		public static void OnBackPressed() { Console.WriteLine("Heyzap: back pressed"); }
	}

	public class HZAd<T> {
		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }
		public static bool IsAvailable() { return available; }
		public static void Fetch() { Send("available"); }

		public static void Send(string adState) {
			if(adState == "available") available = true;
			if(adState == "fetch_failed" || adState == "show") available = false;
			if(listener != null) listener(adState, "default");
		}
	}

	public class HZInterstitialAd : HZAd<HZInterstitialAd> {
		public static void Show() {
			Console.WriteLine("Heyzap: interstitial ad");
			Send("show");
			Send("hide");
		}
	}

	public class HZIncentivizedAd : HZAd<HZIncentivizedAd> {
		public static void Show() {
			Console.WriteLine("Heyzap: rewarded video");
			Send("show");
			Send("incentivized_result_complete");
			Send("hide");
		}
	}

	public class HZBannerShowOptions {
		public string Position;
	}

	public class HZBannerAd : HZAd<HZBannerAd> {
		public static void ShowWithOptions(HZBannerShowOptions options) {
			Console.WriteLine("Heyzap: banner at " + options.Position);
			Send("loaded");
		}

		public static void Destroy() { Console.WriteLine("Heyzap: banner removed"); }
	}
}
