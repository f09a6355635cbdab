using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private InterstitialAd interstitialOther;
	private RewardBasedVideoAd rewardBasedVideo;
	private float deltaTime = 0.0f;

	private static string outputMessage = string.Empty;
	private static GoogleMobileAdsDemoScript instance;


	void Awake() {    
		// DontDestroyOnLoad runs before the singleton check, but a second copy is destroyed right
		// away, so only the first instance survives scene loads.
		DontDestroyOnLoad(gameObject);
		
		if (instance == null)
		{ 
			instance = this;  
		} 
		else 
		{   
			Destroy(gameObject);  
		}
	} 


	public static string OutputMessage
	{
		set { outputMessage = value; }
	}

	void Start()
	{
		
		// The handlers are added in Start, which runs once on the surviving instance, so they are
		// registered only once on the shared reward video object.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		
		// RewardBasedVideoAd is a singleton, so handlers should only be registered once.
		rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

		// Create a 320x50 banner at the bottom of the screen.
		this.RequestBanner();

		// Show is called right after LoadAd; the banner is asked to show before its ad has
		// finished loading.
		this.myShowBanner();

		// Initialize an InterstitialAd.
		this.RequestInterstitial();

		// Both interstitials are requested at startup so each can be shown later without waiting
		// for a load.
		this.RequestInterstitialOther();

	}

	public void RequestBanner()
	{
		string adUnitId = "BANNER_AD_UNIT_ID";

		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

		// Called when the ad is finished loading and being prepared for display.
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		// Called when a banner ad request completes with an error.
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		// Called when an ad request loaded an ad and it's about to be presented to the user.
		bannerView.OnAdOpening += this.HandleAdOpened;
		// Called when the user returned from the app after an ad click.
		bannerView.OnAdClosed += this.HandleAdClosed;
		// Called when an ad request caused the user to leave the application.
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		
		// Load a banner ad.
		bannerView.LoadAd(this.createAdRequest());
	}

	public void myShowBanner()
	{
		bannerView.Show ();
	}

	public void myHideBanner()
	{
		bannerView.Hide ();
	}

	public void myDestroyBanner()
	{
		bannerView.Destroy ();
	}

	public void RequestInterstitialOther()
	{
		string adUnitIdOther = "INTERSTITIAL_OTHER_AD_UNIT_ID";
		
		// Initialize an InterstitialAd.
		interstitialOther = new InterstitialAd(adUnitIdOther);
		// Called when an ad request has successfully loaded.
		interstitialOther.OnAdLoaded += this.HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitialOther.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		interstitialOther.OnAdOpening += this.HandleInterstitialOpened;
		// Called when the ad is closed.
		interstitialOther.OnAdClosed += this.HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitialOther.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		
		// Load an interstitial ad.
		interstitialOther.LoadAd(this.createAdRequest());
	}

	public void RequestInterstitial()
	{
		string adUnitId =   "INTERSTITIAL_AD_UNIT_ID";
		
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);
		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		interstitial.OnAdOpening += this.HandleInterstitialOpened;
		// Called when the ad is closed.
		interstitial.OnAdClosed += this.HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		interstitial.LoadAd(this.createAdRequest());
	}

	// Returns an ad request with custom ad targeting.
	public AdRequest createAdRequest()
	{
		// Every request for the banner, both interstitials and the reward video is built here, so
		// any targeting change applies to all of them.
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}

	private void RequestRewardBasedVideo()
	{
		string adUnitId = "INSERT_ANDROID_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";

		rewardBasedVideo.LoadAd(this.createAdRequest(), adUnitId);
	}


	/// <summary>
	/// An InterstitialAd object is shown only once, so a fresh one is requested right after Show to
	/// have the next ad ready. If it has not loaded, nothing is shown and no new request is made.
	/// </summary>
	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
			// This replaces the field with a new object and adds a new set of handlers to it.
			RequestInterstitial();
		}
		else
		{
			MonoBehaviour.print("Interstitial is not ready yet.");
		}
	}

	/// <summary>
	/// Same pattern as ShowInterstitial, but for the second ad unit, so the two can be shown at
	/// different points in the game.
	/// </summary>
	public void ShowInterstitialOther()
	{
		if (interstitialOther.IsLoaded())
		{
			interstitialOther.Show();
			RequestInterstitialOther();
		}
		else
		{
			MonoBehaviour.print("Interstitialother is not ready yet.");
		}
	}

	/// <summary>
	/// This only shows a reward video that has already loaded. Loading is done separately by
	/// RequestRewardBasedVideo.
	/// </summary>
	private void ShowRewardBasedVideo()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			MonoBehaviour.print("Reward based video ad is not ready yet.");
		}
	}
	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}
	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
			MonoBehaviour.print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLeftApplication event received");
	}
	#endregion
	
	#region RewardBasedVideo callback handlers
	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLoaded event received.");
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print(
			"HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}
	
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
	}
	
	/// <summary>
	/// Amount is a double; it is only logged here and grants nothing in the game.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print(
			"HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion
}
