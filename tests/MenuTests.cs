/*
 * Plays the menu scenes through Host and checks the results in the panels, the sprites,
 * PlayerPrefs, the MyDefine statics and the lines that Host records. Most steps go through Tap,
 * which fails if the named object is not active and then runs one frame. Closing steps go through
 * Escape or Host.Run(1), which leaves time for the closing clips to finish before the next check.
 * Welcome reloads the scene, so a test can check a return from a level by setting
 * MyDefine.isBackToWelcome or by going through BackFrom.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu jobs M1 to M11, played on the scenes of example/ as a player would, and the rules they rest on.
/// </summary>
public class MenuTests : Fresh
{
	/// <summary>
	/// The prefix of the recorded line for a store page. Tests append the app's suffix to it.
	/// </summary>
	const string Store = "[browser] https://play.google.com/store/apps/details?id=com.dallevex.";

	[Fact]
	public void M1_the_splash_loads_Welcome_when_its_clip_ends()
	{
		Host.Load("Copyright");
		// The panel is still up at 1 s, and Welcome has loaded by 2.5 s.
		Host.Run(1);
		Assert.NotNull(GameObject.Find("CopyrightPanel"));
		Host.Run(1.5f);
		Assert.Equal("Welcome", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("BPlay"));
	}

	[Fact]
	public void M2_play_opens_one_map_panel_that_back_or_Escape_closes_and_a_return_from_a_level_reopens()
	{
		Welcome();
		Tap("BPlay");
		// A second tap opens no second panel.
		Tap("BPlay");
		Assert.Equal(1, Children("Camera"));
		Tap("BBackMapPanel");
		Host.Run(1);
		Assert.False(PanelMap.on);
		Assert.Equal(0, Children("Camera"));

		Tap("BPlay");
		Escape();
		Assert.Equal(0, Children("Camera"));
		Assert.Equal(0, Children("Panel"));

		// Back from a level, as LevelButton leaves it.
		MyDefine.isBackToWelcome = true;
		Welcome();
		Assert.Equal(1, Children("Camera"));
		Assert.NotNull(GameObject.Find("BMap1"));
	}

	[Fact]
	public void M3_choosing_map_2_saves_it_and_refreshes_the_panel_but_the_chosen_map_does_nothing()
	{
		// Levels 1 to 4 of map 2 are open, so 5 is the first one locked.
		PlayerPrefs.SetInt("blockIDMap2", 4);
		Welcome();
		Tap("BPlay");
		Assert.True(Selected("BMap1"));
		Assert.True(Shows("4", "Lock"));

		Tap("BMap2");
		Assert.Equal(2, PlayerPrefs.GetInt("nowMapID", 1));
		Assert.True(Selected("BMap2"));
		Assert.False(Selected("BMap1"));
		Assert.True(Shows("4", "Background"));
		Assert.False(Shows("4", "Lock"));
		Assert.True(Shows("5", "Lock"));
		// With 4 open on map 2, the scroll bar sits at 1/15. With 10 open on map 1, it sits at
		// 3/15.
		Assert.Equal(1 / 15f, Bar());

		// The map already chosen: nothing is refreshed.
		PlayerPrefs.SetInt("blockIDMap2", 5);
		Tap("BMap2");
		Assert.True(Shows("5", "Lock"));

		// Next start: the saved choice wins over the one in memory.
		Tap("BBackMapPanel");
		Host.Run(1);
		// The saved nowMapID of 2 wins over MyDefine.mapID on the next start.
		MyDefine.mapID = 1;
		Welcome();
		Tap("BPlay");
		Assert.True(Selected("BMap2"));
		Assert.True(Shows("5", "Background"));
	}

	[Fact]
	public void M4_an_open_level_loads_its_map_and_a_locked_one_does_nothing()
	{
		PlayerPrefs.SetInt("blockIDMap1", 10);
		Welcome();
		Tap("BPlay");
		Assert.True(Shows("10", "Background"));
		Assert.False(Shows("11", "Background"));
		Assert.True(Shows("11", "Lock"));
		Assert.Equal(3 / 15f, Bar());

		Tap("11");
		Assert.Equal("Welcome", Application.loadedLevelName);
		Assert.False(GameObject.Find("Loading").GetComponent<UILabel>().enabled);

		// Click without a frame, so the Loading label can be checked before the frame that loads
		// Dust2.
		Assert.True(Host.Click("10"));
		Assert.True(GameObject.Find("Loading").GetComponent<UILabel>().enabled);
		Assert.Equal(10, MyDefine.nowLevel);
		Assert.False(PanelMap.on);
		Host.Frame();
		Assert.Equal("Dust2", Application.loadedLevelName);

		Welcome();
		Tap("BMap2");
		Tap("1");
		Assert.Equal("Village", Application.loadedLevelName);
	}

	[Fact]
	public void M5_settings_start_at_the_saved_values_and_the_sliders_save_and_set_the_volume()
	{
		// The saved left sensitivity is 0.3. The right one is unsaved and shows 0.5. The volume
		// comes from MyDefine.volumn.
		PlayerPrefs.SetFloat("LValue", 0.3f);
		MyDefine.volumn = 0.6f;
		Welcome();
		Assert.Equal(0.6f, AudioListener.volume);
		Tap("BOptions");
		Tap("BOptions");
		Assert.Equal(1, Children("Panel"));
		Assert.Equal(0.3f, Slider("LSensivitySetting"));
		Assert.Equal(0.5f, Slider("RSensivitySetting"));
		Assert.Equal(0.6f, Slider("VolumeSetting"));
		Assert.Equal("0.3", Text("LSensitivityValue"));
		Assert.Equal("0.5", Text("RSensitivityValue"));

		Assert.True(Host.Slide("RSensivitySetting", 0.83f));
		Assert.Equal(0.83f, PlayerPrefs.GetFloat("RValue", 0));
		// The full 0.83 is saved, and the label rounds it to one decimal.
		Assert.Equal("0.8", Text("RSensitivityValue"));
		Assert.True(Host.Slide("VolumeSetting", 0.4f));
		Assert.Equal(0.4f, MyDefine.volumn);
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal("0.4", Text("LVolumeValue"));

		Escape();
		Assert.False(PanelSetting.on);
		Assert.Equal(0, Children("Panel"));
	}

	[Fact]
	public void M6_one_shop_panel_that_back_or_Escape_closes_alone()
	{
		Welcome();
		Tap("BPlay");
		Tap("BShop");
		Tap("BShop");
		// The shop opens over the map panel, and Escape closes only the shop.
		Assert.Equal(2, Children("Camera"));
		Escape();
		Assert.False(ShopPanel.on);
		Assert.Null(GameObject.Find("BBackShopPanel"));
		Assert.True(PanelMap.on);
		Assert.Equal(1, Children("Camera"));

		Tap("BBackMapPanel");
		Host.Run(1);
		Tap("BShop");
		Escape();
		Assert.Equal(0, Children("Camera"));
		Assert.Equal(0, Children("Panel"));

		Tap("BShop");
		Tap("BBackShopPanel");
		Host.Run(1);
		Assert.False(ShopPanel.on);
		Assert.Equal(0, Children("Camera"));
	}

	[Fact]
	public void M7_rank_shows_the_totals_signs_in_then_reports_to_each_board()
	{
		PlayerPrefs.SetInt("total1", 1200);
		PlayerPrefs.SetInt("total2", 300);
		Welcome();
		Tap("BRank");
		Tap("BRank");
		Assert.Equal(1, Children("Panel"));
		Assert.Equal("1200", Text("Total1"));
		Assert.Equal("300", Text("Total2"));

		// The first tap only signs in. Reports start with the later taps.
		Tap("rank1");
		Assert.Equal("Authenticated", Text("AuthenticateLabel"));
		Assert.False(Said("reported"));
		Tap("rank1");
		Tap("rank2");
		Assert.Contains("[sign-in] reported 1200 to YOUR_LEADERBOARD_ID_1", Host.Lines);
		Assert.Contains("[sign-in] reported 300 to YOUR_LEADERBOARD_ID_2", Host.Lines);
		Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID_2: 300", Host.Lines);

		Escape();
		Assert.False(RankPanel.on);
		Assert.Equal(0, Children("Panel"));
	}

	[Fact]
	public void M8_the_rate_prompt_after_level_1_offers_stars_the_store_and_close()
	{
		Welcome();
		Tap("BPlay");
		BackFrom(1);
		Assert.True(RatePanel.on);
		Assert.Null(GameObject.Find("AfterRate"));

		// Escape leaves the map panel open under the prompt.
		Escape();
		Assert.True(PanelMap.on);

		Tap("BBate1_4");
		Assert.NotNull(GameObject.Find("AfterRate"));
		// Tapping a rating of 1 to 4 shows AfterRate and plays the closing clip.
		Assert.True(GameObject.Find("BeforeRate").GetComponent<Animation>().IsPlaying("CloseBeforeRate"));
		Tap("BRate5");
		Tap("Rate");
		// Both the five-star button and Rate open the store page.
		Assert.Equal(2, Count(Store + "gunshootwar2"));

		Tap("BCloseRatePanel");
		Assert.False(RatePanel.on);
		Assert.Null(GameObject.Find("BRate5"));
	}

	[Fact]
	public void M9_exit_shows_the_cached_ad_and_one_panel_that_cancels_or_quits()
	{
		Welcome();
		Tap("BExit");
		// Each tap on exit shows the interstitial, but the panel stays single.
		Assert.Equal(1, Count("[chartboost] interstitial shown"));
		Tap("BExit");
		Assert.Equal(2, Count("[chartboost] interstitial shown"));
		Assert.Equal(1, Children("Panel"));

		Tap("BcancelExite");
		Assert.False(PanelExit.on);
		Assert.Equal(0, Children("Panel"));

		// Escape on Welcome opens the exit panel.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1, Children("Panel"));
		Tap("BQuiteGame");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void M10_more_apps_and_store_links_click_at_the_saved_volume()
	{
		MyDefine.volumn = 0.5f;
		Welcome();
		Tap("BMore");
		// More apps shows on the second tap only.
		Assert.Equal(0, Count("[chartboost] more apps shown"));
		Tap("BMore");
		Assert.Equal(1, Count("[chartboost] more apps shown"));

		Tap("LinkCS");
		Tap("LinkSniper");
		Assert.Contains(Store + "gunshootwar", Host.Lines);
		Assert.Contains(Store + "snipershootwar", Host.Lines);
		// Four taps in this test, each clicked at volume 0.5.
		Assert.Equal(4, Host.Played.FindAll(p => p == "click@0.5").Count);
	}

	[Fact]
	public void M11_one_ad_object_lives_on_shows_the_banner_that_a_level_hides_and_its_interstitials()
	{
		Welcome();
		Assert.Equal(1, Count("[ad] banner BANNER_AD_UNIT_ID shown"));
		// Welcome's start gives two loaded events. The pause inside the level adds a third.
		Assert.Equal(2, Count("HandleInterstitialLoaded event received."));
		// Welcome again: its copy of the ad object leaves before it starts, so no second banner.
		Welcome();
		Assert.Single(GameObject.FindGameObjectsWithTag("Ad"));
		Assert.Equal(1, Count("[ad] banner BANNER_AD_UNIT_ID shown"));

		Tap("BPlay");
		LevelScene.withoutPackageCheck = true;
		Tap("1");
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Ad"));
		Assert.Contains("[ad] banner BANNER_AD_UNIT_ID hidden", Host.Lines);
		// The pause button shows the other interstitial, and the next one is requested.
		Tap("BStop");
		Assert.Contains("[ad] interstitial INTERSTITIAL_OTHER_AD_UNIT_ID shown", Host.Lines);
		Assert.Equal(3, Count("HandleInterstitialLoaded event received."));
	}

	[Fact]
	public void Rule_stars_follow_the_best_time_left_over_each_maps_thresholds()
	{
		// Map 1's thresholds are above 15, 25 and 45, and map 2's are above 10, 20 and 40. For
		// example, 16 gives one star and 26 gives two.
		int[] map1 = { 15, 16, 25, 26, 45, 46 };
		int[] map2 = { 10, 11, 20, 21, 40, 41 };
		string[] stars = { "---", "*--", "*--", "**-", "**-", "***" };
		for(int i = 0; i < 6; i++)
		{
			PlayerPrefs.SetInt("timeLeft_1_" + (i + 1), map1[i]);
			PlayerPrefs.SetInt("timeLeft_2_" + (i + 1), map2[i]);
		}
		Welcome();
		Tap("BPlay");
		for(int i = 0; i < 6; i++)
			Assert.Equal(stars[i], Stars(i + 1));
		Tap("BMap2");
		for(int i = 0; i < 6; i++)
			Assert.Equal(stars[i], Stars(i + 1));
	}

	[Fact]
	public void Rule_the_rate_prompt_shows_once_per_install_after_levels_1_3_and_7()
	{
		PlayerPrefs.SetInt("blockIDMap1", 7);
		Welcome();
		Tap("BPlay");
		int[] levels = { 1, 2, 3, 7, 1, 3, 7 };
		for(int i = 0; i < levels.Length; i++)
		{
			BackFrom(levels[i]);
			// Levels 1, 3 and 7 prompt on the first pass only, and level 2 never does.
			Assert.Equal(i != 1 && i < 4, RatePanel.on);
			if(RatePanel.on)
				Tap("BCloseRatePanel");
		}
	}

	/// <summary>
	/// Loads Welcome and runs a few frames: the first starts the scene, the next start what it opened.
	/// </summary>
	static void Welcome()
	{
		Host.Load("Welcome");
		// 0.1 s gives a few frames.
		Host.Run(0.1f);
	}

	/// <summary>
	/// Plays a level of map 1 from the map panel and comes back to Welcome, as the level's buttons do.
	/// </summary>
	static void BackFrom(int level)
	{
		// Level buttons are named by their number.
		Tap(level.ToString());
		Assert.Equal("Dust2", Application.loadedLevelName);
		Welcome();
	}

	static void Tap(string name)
	{
		Assert.True(Host.Click(name), "no active " + name);
		Host.Frame();
	}

	/// <summary>
	/// Escape, and time for a closing clip and its BackFinish.
	/// </summary>
	static void Escape()
	{
		Host.Key(KeyCode.Escape);
		Host.Run(1);
	}

	static int Children(string name)
	{
		int count = 0;
		// Enumerating a Transform yields its direct children only.
		foreach(Transform child in GameObject.Find(name).transform)
			count++;
		return count;
	}

	static bool Shows(string button, string sprite)
	{
		return GameObject.Find(button).transform.FindChild(sprite).GetComponent<UISprite>().enabled;
	}

	static string Stars(int level)
	{
		// For example, "**-" is two stars of three.
		string stars = string.Empty;
		for(int star = 1; star <= 3; star++)
			stars += Shows(level.ToString(), "Star" + star) ? "*" : "-";
		return stars;
	}

	static bool Selected(string map)
	{
		return GameObject.Find(map).transform.FindChild("Select").gameObject.activeSelf;
	}

	static float Bar()
	{
		return GameObject.Find("ScrollBar").GetComponent<UIScrollBar>().scrollValue;
	}

	static float Slider(string name)
	{
		return GameObject.Find(name).GetComponent<UISlider>().sliderValue;
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	static int Count(string line)
	{
		// An exact match, where Said matches any part of a line.
		return Host.Lines.FindAll(l => l == line).Count;
	}

	static bool Said(string text)
	{
		return Host.Lines.Exists(l => l.Contains(text));
	}
}
