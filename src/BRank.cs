/*
 * Clicking opens one rank panel under the object named "Panel".
 */
using UnityEngine;

public class BRank : MonoBehaviour {

	public GameObject tRankPanel;

	void OnClick()
	{
		// RankPanel.BackFinish clears this flag when the panel is destroyed.
		if(RankPanel.on)
			return;

		
		GameObject temp = (GameObject)Instantiate(tRankPanel);
		temp.transform.parent = GameObject.Find("Panel").transform;
		temp.transform.localPosition = new Vector3(793,470,-60);
		temp.transform.localScale = new Vector3(1,1,1);
		RankPanel.on = true;
	}
}
