/*
 * Clears the static flag shared by all instances, then destroys this object 0.3 seconds later.
 */
using UnityEngine;

public class PanelMap : MonoBehaviour {
	public static bool on = false;

	public void BackFinish() {
		on = false;
		Destroy(gameObject, 0.3f);
	}
}
