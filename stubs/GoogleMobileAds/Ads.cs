// Stand-in for the Google Mobile Ads SDK (a plain stand-in for the ad service): ads load a blank
// placeholder at once, raise their events, and say on standard output what they show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Imitates the ad SDK without a network: every load succeeds, and each show writes a line
	/// through Host.Write.
	/// </summary>
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1
	}

	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";
		public readonly List<string> settings = new List<string>();

		/// <summary>Keeps what it is given.</summary>
		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			Builder Add(string setting)
			{
				request.settings.Add(setting);
				return this;
			}

			public Builder AddTestDevice(string deviceId) { return Add("testDevice=" + deviceId); }
			public Builder AddKeyword(string keyword) { return Add("keyword=" + keyword); }
			public Builder SetGender(Gender gender) { return Add("gender=" + gender); }
			public Builder SetBirthday(DateTime birthday) { return Add("birthday=" + birthday.ToString("yyyy-MM-dd")); }
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return Add("childDirected=" + tagForChildDirectedTreatment); }
			public Builder AddExtra(string key, string value) { return Add(key + "=" + value); }
			public AdRequest Build() { return request; }
		}
	}

	public class BannerView
	{
		readonly string unit;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>Whether the banner shows.</summary>
		public bool Showing { get; private set; }

		/// <summary>
		/// The SDK sizes and places the banner by these arguments; this stub ignores them.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			unit = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			// Raised at once and never failing, unlike the SDK, which loads over the network.
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
		}

		/// <summary>The banner is presented: OnAdOpening, as a full-screen ad's Show raises it.</summary>
		public void Show()
		{
			Showing = true;
			// The SDK raises OnAdOpening when the user opens the ad, not on Show.
			if (OnAdOpening != null)
				OnAdOpening(this, EventArgs.Empty);
			Host.Write("[ad] banner " + unit + " shown");
		}

		public void Hide()
		{
			Showing = false;
			Host.Write("[ad] banner " + unit + " hidden");
		}

		public void Destroy()
		{
			Showing = false;
			Host.Write("[ad] banner " + unit + " destroyed");
		}
	}

	/// <summary>An ad shown once: it arrives at the end of the frame it is asked for in, and Show uses it up.</summary>
	public abstract class FullScreenAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		protected abstract string Kind { get; }

		protected void Load()
		{
			Host.Later(() =>
			{
				loaded = true;
				if (OnAdLoaded != null)
					OnAdLoaded(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			if (OnAdOpening != null)
				OnAdOpening(this, EventArgs.Empty);
			Host.Write("[ad] " + Kind + " shown");
		}
	}

	public class InterstitialAd : FullScreenAd
	{
		readonly string unit;

		public InterstitialAd(string adUnitId)
		{
			unit = adUnitId;
		}

		protected override string Kind { get { return "interstitial " + unit; } }

		public void LoadAd(AdRequest request)
		{
			Load();
		}
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		static RewardBasedVideoAd instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		static RewardBasedVideoAd()
		{
			Host.Resetting += () => instance = new RewardBasedVideoAd();
		}

		public static RewardBasedVideoAd Instance { get { return instance; } }

		protected override string Kind { get { return "reward video"; } }

		public void LoadAd(AdRequest request, string adUnitId)
		{
			// The unit id is ignored and OnAdRewarded never comes, unlike the SDK.
			Load();
		}
	}
}
