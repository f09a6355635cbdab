/*
 * Clears the static open flag, then destroys the panel 0.3 seconds later.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour {

	public static bool on = false;

	public void BackFinish()
	{
		on = false;
		Destroy(gameObject,0.3f);
	}
}
