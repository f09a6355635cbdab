/*
 * Opens the exit panel from a button click or from Escape. If a cached Chartboost interstitial is
 * ready, it is shown first and another is cached. PanelExit.on stops a second panel being made
 * while one is already up.
 */
using UnityEngine;
using ChartboostSDK;

public class BExit : MonoBehaviour {
	public GameObject ExitPanel;
	
	void Start()
	{
		// Caching in Start means an ad can already be ready on the first exit attempt.
		Chartboost.cacheInterstitial(CBLocation.Default);
	}
	
	private void OnClick()
	{		
		if(Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
		
		GeneratePanel();
	}
	
	private void GeneratePanel()
	{
		if(PanelExit.on)
			return;
		
		GameObject go = (GameObject)Instantiate(ExitPanel);
		go.transform.parent=GameObject.Find("Panel").transform;
		go.transform.localPosition=new Vector3(0,0,0);
		go.transform.localScale=new Vector3(1,1,1);
		
		PanelExit.on=true;
	}
	
	void Update()
	{
		// Escape is ignored while the map, shop, rank or setting panel flag is set.
		if(Input.GetKeyDown(KeyCode.Escape) && !PanelMap.on && !ShopPanel.on && !RankPanel.on && !PanelSetting.on)
		{
			if(Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
				Chartboost.cacheInterstitial(CBLocation.Default);
			}
			
			GeneratePanel();
		}
	}
}
