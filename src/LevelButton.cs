/*
 * Level select button whose GameObject name is its level number; it locks or unlocks by the
 * highest stored level for the current map.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

	public static bool isCheck = false;

	private int topLevel;

	private int myLevel; 

	private float theTime = 0;
	
	void Start () {
		// int.Parse throws if the object name is not a whole number.
		myLevel = int.Parse(gameObject.name);
		ChangeMap();

		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	public void ChangeMap()
	{
		// Default 1 means level 1 of each map is always unlocked.
		topLevel = PlayerPrefs.GetInt("blockIDMap"+MyDefine.mapID,1);
		if(topLevel >= myLevel)
		{
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().enabled = true;
			gameObject.transform.FindChild("Lock").GetComponent<UISprite>().enabled = false;
		}
		else
		{
			gameObject.transform.FindChild("Background").GetComponent<UISprite>().enabled = false;
			gameObject.transform.FindChild("Lock").GetComponent<UISprite>().enabled = true;
		}
	}

	void Update () {
	
	}

	void OnClick()
	{
		// Locked levels ignore clicks; topLevel is refreshed by each ChangeMap broadcast.
		if(myLevel > topLevel)
			return;

		GameObject.Find("Loading").GetComponent<UILabel>().enabled = true;

		MyDefine.nowLevel = myLevel;
		// Map 1 loads Dust2; any other map ID loads Village.
		if(MyDefine.mapID == 1)
		{
			Application.LoadLevel("Dust2");
		}
		else {
			Application.LoadLevel("Village");
		}


		// These statics survive the scene change; BPlay reads isBackToWelcome when Welcome loads
		// again.
		MyDefine.isBackToWelcome = true;

		PanelMap.on = false;
	}
}
