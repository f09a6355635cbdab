/*
 * Runs on the welcome screen and spawns the map panel and a rate prompt under the object named
 * "Camera". Static guard flags keep at most one of each panel open.
 */
using UnityEngine;

public class BPlay : MonoBehaviour {
	public GameObject mapPanel;

	public GameObject ratePanel;

	void Start () {
		// isBackToWelcome is set by LevelButton before a game scene loads, so this branch only
		// runs when coming back from play and reopens the map.
		if(MyDefine.isBackToWelcome)
		{
			GenerateMapPanel();

			// Each persisted rate key makes the prompt appear only the first time the player
			// returns after levels 1, 3 and 7.
			if(MyDefine.nowLevel == 1)
			{
				if(PlayerPrefs.GetInt("rate1",0) == 0)
				{
					ShowRatePanel();
					PlayerPrefs.SetInt("rate1",1);
				}
			}

			if(MyDefine.nowLevel == 3)
			{
				if(PlayerPrefs.GetInt("rate2",0) == 0)
				{
					ShowRatePanel();
					PlayerPrefs.SetInt("rate2",1);
				}
			}

			if(MyDefine.nowLevel == 7)
			{
				if(PlayerPrefs.GetInt("rate3",0) == 0)
				{
					ShowRatePanel();
					PlayerPrefs.SetInt("rate3",1);
				}
			}
		}

		// Cleared so later loads of this scene skip the block above.
		MyDefine.isBackToWelcome = false;
	}

	void ShowRatePanel()
	{
		// RatePanel.on is reset by BCloseRatePanel when the prompt is destroyed.
		if(RatePanel.on)
			return;
		
		GameObject temp = (GameObject)Instantiate(ratePanel);
		temp.transform.parent = GameObject.Find("Camera").transform;
		temp.transform.localPosition = new Vector3(0, 0.5f, -50);
		temp.transform.localScale = new Vector3(1,1,1);
		RatePanel.on = true;
	}

	void GenerateMapPanel()
	{
		// PanelMap.on is reset by LevelButton.OnClick when a level is chosen.
		if(PanelMap.on)
			return;

		GameObject temp = (GameObject)Instantiate(mapPanel);
		temp.transform.parent = GameObject.Find("Camera").transform;
		temp.transform.localPosition = new Vector3(800,-0.5f,-2);
		temp.transform.localScale = new Vector3(1,1,1);
		PanelMap.on = true;
	}

	void OnClick()
	{
		GenerateMapPanel();
	}
}
