// Stand-in for the Google Mobile Ads service: ads load at once, showing one prints it, and a
// rewarded video pays a fixed reward of 10 coins before it closes.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class Reward : EventArgs {
		public string Type;
		public double Amount;
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd (string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd (AdRequest request) => loaded = true;
		public bool IsLoaded () => loaded;
		public void Destroy () => loaded = false;

		public void Show () {
			loaded = false;
			Console.WriteLine ("Ad: interstitial " + adUnitId);
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}

	public class RewardBasedVideoAd {
		public static RewardBasedVideoAd Instance = new RewardBasedVideoAd ();

		string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request, string adUnitId) {
			this.adUnitId = adUnitId;
			loaded = true;
		}

		public bool IsLoaded () => loaded;

		public void Show () {
			loaded = false;
			Console.WriteLine ("Ad: rewarded video " + adUnitId);
			OnAdRewarded?.Invoke (this, new Reward { Type = "coins", Amount = 10 });
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
