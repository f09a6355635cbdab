/*
 * Sets the level list scroll bar from the highest unlocked level of the current map.
 */
using UnityEngine;

public class ScrollBar : MonoBehaviour {

	private int topLevel;

	void Start () {
		ChangeMap();
	}

	public void ChangeMap()
	{
		topLevel = PlayerPrefs.GetInt("blockIDMap"+MyDefine.mapID,1);

		// Integer division by 3 comes first: top level 10 gives 9 / 3 = 3, then 3 / 15 = 0.2;
		// level 1 gives 0.
		gameObject.GetComponent<UIScrollBar>().scrollValue = (topLevel-1)/3/15f;
	}
}
