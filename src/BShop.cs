/*
 * Clicking opens one shop panel under the object named "Camera".
 */
using UnityEngine;

public class BShop : MonoBehaviour {

	public GameObject shopPanel;

	void OnClick()
	{
		// While ShopPanel.on is true, later clicks do nothing.
		if(ShopPanel.on)
			return;

		GameObject temp = ((GameObject)Instantiate(shopPanel));
		temp.transform.parent = GameObject.Find("Camera").transform;
		temp.transform.localPosition = new Vector3(0,0,-40);
		temp.transform.localScale = new Vector3(1,1,1);
		ShopPanel.on = true;
	}
}
