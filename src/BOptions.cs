/*
 * A click makes one setting panel under the object named Panel, placed at x 800. PanelSetting.on
 * blocks any further panel.
 */
using UnityEngine;

public class BOptions : MonoBehaviour {
	public GameObject settingPanel;
	
	void OnClick()
	{
		if(PanelSetting.on)
			return;
		
		GameObject go=(GameObject)Instantiate(settingPanel);
		go.transform.parent=GameObject.Find("Panel").transform;
		go.transform.localPosition=new Vector3(800,-0.5f,-2);
		go.transform.localScale=new Vector3(1,1,1);
		
		PanelSetting.on=true;
	}
}
