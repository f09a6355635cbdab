/*
 * Clicking opens a store page in the device browser.
 */
using UnityEngine;

public class BRate5 : MonoBehaviour {

	void Start () {
		
	}
	
	void OnClick () {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dallevex.gunshootwar2");
	}
}
