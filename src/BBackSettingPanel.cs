/*
 * Plays the parent's CloseSettingPanel animation when this button is clicked or Escape is pressed.
 */
using UnityEngine;

public class BBackSettingPanel : MonoBehaviour {
	
	private void OnClick()
	{		
		transform.parent.GetComponent<Animation>().Play("CloseSettingPanel");
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			transform.parent.GetComponent<Animation>().Play("CloseSettingPanel");
		}
	}
}
