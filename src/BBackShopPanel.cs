/*
 * Closes the shop panel by playing CloseShopPanel on the grandparent's Animation, on Escape or
 * click.
 */
using UnityEngine;

public class BBackShopPanel : MonoBehaviour {

	void Start () {
	
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			transform.parent.parent.GetComponent<Animation>().Play("CloseShopPanel"); 
	}
	
	void OnClick()
	{
		transform.parent.parent.GetComponent<Animation>().Play("CloseShopPanel"); 
	}
}
