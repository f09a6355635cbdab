/*
 * Shows the volume slider value and applies it to MyDefine.volumn and AudioListener.volume.
 */
using UnityEngine;

public class LVolumeValue : MonoBehaviour {

	void Start () {
		// Unlike OnSliderChange, Start shows the full value without trimming to three characters.
		gameObject.GetComponent<UILabel>().text = string.Empty + MyDefine.volumn;
	}
	
	public void OnSliderChange( float value )
	{
		MyDefine.volumn = value;
		AudioListener.volume = MyDefine.volumn;
		gameObject.GetComponent<UILabel>().text = value.ToString().Substring(0,value.ToString().Length >= 3 ? 3:1);
	}
}
