/*
 * Closes the map panel by playing CloseMapPanel on the grandparent's Animation, on click or
 * Escape.
 */
using UnityEngine;

public class BBackMapPanel : MonoBehaviour {

	void OnClick()
	{
		transform.parent.parent.GetComponent<Animation>().Play("CloseMapPanel");
	}

	void Update()
	{
		// Escape is ignored while a shop or rate panel is open, so the map underneath stays up.
		if(Input.GetKeyDown(KeyCode.Escape) && !ShopPanel.on && !RatePanel.on)
			transform.parent.parent.GetComponent<Animation>().Play("CloseMapPanel");
	}
}
