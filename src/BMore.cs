/*
 * Sets the button's click volume from MyDefine.volumn. A click shows Chartboost more-apps when
 * cached, otherwise it requests caching.
 */
using UnityEngine;
using ChartboostSDK;

public class BMore : MonoBehaviour 
{
	private float theTime=0;
	void Start () 
	{
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;
	}

	void OnClick()
	{
		if(Chartboost.hasMoreApps(CBLocation.Default))
		{
			Chartboost.showMoreApps(CBLocation.Default);
		}else
		{
			Chartboost.cacheMoreApps(CBLocation.Default);
		}
	}
}
