/*
 * Shows or hides one star of a level on the map panel from the stored time left for that map and
 * level. The level comes from the parent's name and the star number from this object's name.
 */
using UnityEngine;

public class MapPanelStar : MonoBehaviour {

	private int timeLeft;
	
	private int starID;

	private int myLevel;

	private int myMap;

	void Start()
	{
		// Throws if the parent's name is not a whole number.
		myLevel = int.Parse(gameObject.transform.parent.name);

		if(gameObject.name == "Star1")
		{
			starID = 1;
		}
		
		// Names other than Star1 to Star3 leave starID at 0, which falls into the third-star
		// branch below.
		if(gameObject.name == "Star2")
		{
			starID = 2;
		}
		
		if(gameObject.name == "Star3")
		{
			starID = 3;
		}

		ChangeMap();
	}

	/// <summary>
	/// Reruns on each ChangeMap broadcast from ChooseMap, so stars follow map switches.
	/// </summary>
	public void ChangeMap()
	{
		myMap = MyDefine.mapID;

		// Default 0 shows no stars for unplayed levels. Example on map 1 with 30 stored: star 1
		// (over 15) and star 2 (over 25) show, star 3 (over 45) hides.
		timeLeft = PlayerPrefs.GetInt("timeLeft_" + myMap + "_"+myLevel, 0);
		
		if(starID == 1)
		{
			// Map IDs other than 1 or 2 match no case and leave the sprite as it was.
			switch (myMap)
			{
				case 1:
					if(timeLeft > 15)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					else
					{
						gameObject.GetComponent<UISprite>().enabled = false;
					}
					break;
				case 2:
					// Map 2 uses lower thresholds than map 1: 10, 20 and 40 against 15, 25 and 45.
					if(timeLeft > 10)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					else
					{
						gameObject.GetComponent<UISprite>().enabled = false;
					}
					break;
			}
		}
		
		else if (starID == 2)
		{
			switch (myMap)
			{
				case 1:
					if(timeLeft > 25)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					else
					{
						gameObject.GetComponent<UISprite>().enabled = false;
					}
					break;
				case 2:
					if(timeLeft > 20)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					else
					{
						gameObject.GetComponent<UISprite>().enabled = false;
					}
					break;
			}
		}
		else
		{
			switch (myMap)
			{
				case 1:
					if(timeLeft > 45)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					else
					{
						gameObject.GetComponent<UISprite>().enabled = false;
					}
					break;
				case 2:
					if(timeLeft > 40)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					else
					{
						gameObject.GetComponent<UISprite>().enabled = false;
					}
					break;
			}
		}
	}
}
