/*
 * Opens the pause panel from a click or Escape and requests an interstitial ad from the object
 * tagged "Ad".
 */
using UnityEngine;

public class BStop : MonoBehaviour {

	public GameObject stopPanel;

	void Start()
	{
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	/// <summary>
	/// Each call instantiates a new panel, so callers must check the guard flags first.
	/// </summary>
	void ShowStopPanel()
	{
		GameObject temp = ((GameObject)Instantiate(stopPanel));		
		temp.transform.parent = GameObject.Find("Panel").transform;
		temp.transform.localPosition = new Vector3(-580,332,0);
		temp.transform.localScale = new Vector3(1,1,1);
		
	}

	void OnClick()
	{
		
		// isStoped is set by PausePanel.StopGmae, so once the pause takes effect a second click or
		// Escape cannot stack another panel.
		if(MyDefine.isStoped || MyDefine.isBuying)
				return;
		
		ShowStopPanel();
		
		GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitialOther();
	}
		

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(MyDefine.isStoped || MyDefine.isBuying)
				return;
			
			ShowStopPanel();
			
			GameObject.FindGameObjectWithTag("Ad").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitialOther();
		}
	}
}
