/*
 * Closes the rank panel on Escape or click by playing CloseRankPanel on the parent.
 */
using UnityEngine;

public class RankPanelBack : MonoBehaviour {

	void Start()
	{
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			transform.parent.GetComponent<Animation>().Play("CloseRankPanel");
	}

	void OnClick()
	{
		transform.parent.GetComponent<Animation>().Play("CloseRankPanel");
	}
}
