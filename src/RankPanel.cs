/*
 * Flags an open rank panel; BackFinish clears it and destroys the panel after 0.3 seconds.
 */
using UnityEngine;

public class RankPanel : MonoBehaviour {

	public static bool on = false;

	public void BackFinish()
	{
		on = false;
		Destroy(gameObject,0.3f);
	}

}
