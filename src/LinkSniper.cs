/*
 * Clicking opens a store page in the browser; Start sets the button sound volume.
 */
using UnityEngine;

public class LinkSniper : MonoBehaviour {
	
	void Start()
	{
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}
	
	void OnClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dallevex.snipershootwar");
	}
}
