// Stand-in for the Google Mobile Ads SDK (a plain stand-in for the ad service): ads load a blank
// placeholder at once, raise their events, and say on standard output what they show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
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
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>Whether the banner shows.</summary>
		public bool Showing { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			unit = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			Showing = true;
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

	/// <summary>Shown once: Show uses the loaded ad up.</summary>
	public class InterstitialAd
	{
		readonly string unit;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId)
		{
			unit = adUnitId;
		}

		/// <summary>The ad arrives at the end of the frame.</summary>
		public void LoadAd(AdRequest request)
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
			Host.Write("[ad] interstitial " + unit + " shown");
		}
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance = new RewardBasedVideoAd();
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		static RewardBasedVideoAd()
		{
			Host.Resetting += () => instance = new RewardBasedVideoAd();
		}

		public static RewardBasedVideoAd Instance { get { return instance; } }

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
			if (OnAdLoaded != null)
				OnAdLoaded(this, EventArgs.Empty);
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
			Host.Write("[ad] reward video shown");
		}
	}
}
