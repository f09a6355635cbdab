using UnityEngine;

/// <summary>
/// Builds the menu scenes: the copyright splash and the welcome menu with the panels its buttons open.
/// Only what a script looks up or links is built; names are the ones the scripts use.
/// </summary>
public static class MenuScenes
{
	public static void Register()
	{
		Host.Register("Copyright", Copyright);
		Host.Register("Welcome", Welcome);
	}

	static void Copyright()
	{
		GameObject panel = Child("CopyrightPanel", null);
		panel.AddComponent<CopyrightPanel>();
		AnimationClip clip = Clip(panel, "Copyright", 2f, "CopyrightPanelOver");
		panel.GetComponent<Animation>().clip = clip;
	}

	static void Welcome()
	{
		// The map, rate and shop panels go under Camera; settings, rank and exit under Panel.
		GameObject camera = Child("Camera", null);
		camera.AddComponent<ChangeSound>();
		Child("Panel", null);
		Child("Loading", null).AddComponent<UILabel>().enabled = false;

		GameObject ad = Child("Ad", null);
		ad.tag = "Ad";
		ad.AddComponent<GoogleMobileAdsDemoScript>();

		BPlay play = Child("BPlay", null).AddComponent<BPlay>();
		play.mapPanel = MapPanel();
		play.ratePanel = RatePanel();
		Child("BOptions", null).AddComponent<BOptions>().settingPanel = SettingPanel();
		Child("BShop", null).AddComponent<BShop>().shopPanel = ShopPanel();
		Child("BRank", null).AddComponent<BRank>().tRankPanel = RankPanel();
		Child("BExit", null).AddComponent<BExit>().ExitPanel = ExitPanel();
		Button<BMore>("BMore", null);
		Button<LinkCS>("LinkCS", null);
		Button<LinkSniper>("LinkSniper", null);
		Button<Rate>("Rate", null);
	}

	/// <summary>
	/// The map choice comes before the level buttons, so that ChooseMap's Start reads the saved map
	/// before theirs. The back button sits under otherMaps: it closes the panel two levels up.
	/// </summary>
	static GameObject MapPanel()
	{
		GameObject panel = ClosingPanel<PanelMap>("PanelMap", "CloseMapPanel");
		GameObject otherMaps = Child("OtherMaps", panel);
		GameObject buttons = Child("Buttons", panel);
		for(int map = 1; map <= 2; map++)
		{
			ChooseMap choose = Child("BMap" + map, otherMaps).AddComponent<ChooseMap>();
			choose.otherMaps = otherMaps;
			choose.buttonsFather = buttons;
			Child("Select", choose.gameObject);
		}
		Child("BBackMapPanel", otherMaps).AddComponent<BBackMapPanel>();

		for(int level = 1; level <= 45; level++)
		{
			GameObject button = Button<LevelButton>(level.ToString(), buttons).gameObject;
			Child("Background", button).AddComponent<UISprite>();
			Child("Lock", button).AddComponent<UISprite>();
			for(int star = 1; star <= 3; star++)
			{
				GameObject sprite = Child("Star" + star, button);
				sprite.AddComponent<UISprite>();
				sprite.AddComponent<MapPanelStar>();
			}
		}
		GameObject bar = Child("ScrollBar", buttons);
		bar.AddComponent<UIScrollBar>();
		bar.AddComponent<ScrollBar>();
		return Host.Prefab(panel);
	}

	/// <summary>
	/// The star buttons sit in the part that CloseBeforeRate closes; AfterRate waits beside it.
	/// </summary>
	static GameObject RatePanel()
	{
		GameObject panel = Child("RatePanel", null);
		panel.AddComponent<RatePanel>();
		GameObject before = Child("BeforeRate", panel);
		Clip(before, "CloseBeforeRate", 0.5f, null);
		GameObject after = Child("AfterRate", panel);
		after.SetActive(false);
		Child("BBate1_4", before).AddComponent<BBate1_4>().afterRate = after;
		Child("BRate5", before).AddComponent<BRate5>();
		Child("BCloseRatePanel", panel).AddComponent<BCloseRatePanel>();
		return Host.Prefab(panel);
	}

	static GameObject SettingPanel()
	{
		GameObject panel = ClosingPanel<PanelSetting>("PanelSetting", "CloseSettingPanel");
		SettingSlider<LSensitivityValue>("LSensivitySetting", panel);
		SettingSlider<RSensitivityValue>("RSensivitySetting", panel);
		SettingSlider<LVolumeValue>("VolumeSetting", panel);
		Child("BBackSettingPanel", panel).AddComponent<BBackSettingPanel>();
		return Host.Prefab(panel);
	}

	/// <summary>
	/// A slider (Slider sets its start value) sending its value to a label named after the label's script.
	/// </summary>
	static void SettingSlider<T>(string name, GameObject panel) where T : MonoBehaviour
	{
		GameObject slider = Child(name, panel);
		GameObject label = Child(typeof(T).Name, slider);
		label.AddComponent<UILabel>();
		label.AddComponent<T>();
		slider.AddComponent<UISlider>().eventReceiver = label;
		slider.AddComponent<Slider>();
	}

	static GameObject ShopPanel()
	{
		GameObject panel = ClosingPanel<ShopPanel>("ShopPanel", "CloseShopPanel");
		Child("BBackShopPanel", Child("Top", panel)).AddComponent<BBackShopPanel>();
		return Host.Prefab(panel);
	}

	static GameObject RankPanel()
	{
		GameObject panel = ClosingPanel<RankPanel>("RankPanel", "CloseRankPanel");
		Button<RankPanelBack>("RankPanelBack", panel);
		UILabel status = Child("AuthenticateLabel", panel).AddComponent<UILabel>();
		Button<rank1>("rank1", panel).authenticateLabel = status;
		Button<rank2>("rank2", panel).authenticateLabel = status;
		GameObject total = Child("Total1", panel);
		total.AddComponent<UILabel>();
		total.AddComponent<Total1>();
		total = Child("Total2", panel);
		total.AddComponent<UILabel>();
		total.AddComponent<Total2>();
		return Host.Prefab(panel);
	}

	static GameObject ExitPanel()
	{
		GameObject panel = Child("PanelExit", null);
		panel.AddComponent<PanelExit>();
		Child("BcancelExite", panel).AddComponent<BcancelExite>();
		Button<BQuiteGame>("BQuiteGame", panel);
		return Host.Prefab(panel);
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A button whose script sets the volume of its click.
	/// </summary>
	static T Button<T>(string name, GameObject parent) where T : MonoBehaviour
	{
		GameObject go = Child(name, parent);
		go.AddComponent<UIButtonSound>().audioClip = new AudioClip("click");
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A panel that closes through its clip, whose end calls the panel's BackFinish.
	/// </summary>
	static GameObject ClosingPanel<T>(string name, string closeClip) where T : MonoBehaviour
	{
		GameObject panel = Child(name, null);
		panel.AddComponent<T>();
		Clip(panel, closeClip, 0.5f, "BackFinish");
		return panel;
	}

	/// <summary>
	/// Adds an Animation holding one clip; an end event, when named, calls that function at its end.
	/// </summary>
	static AnimationClip Clip(GameObject go, string name, float length, string endEvent)
	{
		AnimationClip clip = new AnimationClip(name, length);
		if(endEvent != null)
			clip.AddEvent(new AnimationEvent { time = length, functionName = endEvent });
		go.AddComponent<Animation>().AddClip(clip, name);
		return clip;
	}
}
