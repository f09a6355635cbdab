/*
 * Results screen star: enables its sprite when the stored time left for the current map and level
 * passes the star's threshold.
 */
using UnityEngine;

public class StartL : MonoBehaviour {

	private int timeLeft;

	private int starID;

	void Start () 
	{
		if(gameObject.name == "Star1")
		{
			starID = 1;
		}

		if(gameObject.name == "Star2")
		{
			starID = 2;
		}

		if(gameObject.name == "Star3")
		{
			starID = 3;
		}
		// Reads the level just played, not a parent name as MapPanelStar does.
		timeLeft = PlayerPrefs.GetInt("timeLeft_" + MyDefine.mapID + "_"+MyDefine.nowLevel, 0);

		// Sprites are only ever enabled here, so a star hidden in the scene stays hidden below its
		// threshold. Example on map 2 with 15 stored: star 1 (over 10) shows, stars 2 and 3 stay
		// as set.
		if(starID == 1)
		{
			switch (MyDefine.mapID)
			{
				case 1:
					if(timeLeft > 15)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					break;
				case 2:
					if(timeLeft > 10)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					break;
			}
		}

		else if (starID == 2)
		{
			switch (MyDefine.mapID)
			{
				case 1:
					if(timeLeft > 25)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					break;
				case 2:
					if(timeLeft > 20)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					break;
			}
		}
		else
		{
			switch (MyDefine.mapID)
			{
				case 1:
					if(timeLeft > 45)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					break;
				case 2:
					if(timeLeft > 40)
					{
						gameObject.GetComponent<UISprite>().enabled = true;
					}
					break;
			}
		}
	}
}
