/*
 * Sets a slider's start value from its name: left or right sensitivity from preferences, else the
 * volume.
 */
using UnityEngine;

public class Slider : MonoBehaviour {

	/// <summary>
	/// Awake runs before Start, so the value is in place before label scripts read it.
	/// </summary>
	void Awake () {
		if(gameObject.name == "LSensivitySetting")
		{
			gameObject.GetComponent<UISlider>().sliderValue = PlayerPrefs.GetFloat("LValue",0.5f);
		}
		else if(gameObject.name == "RSensivitySetting")
		{
			gameObject.GetComponent<UISlider>().sliderValue = PlayerPrefs.GetFloat("RValue",0.5f);
		}
		else
		{
			gameObject.GetComponent<UISlider>().sliderValue = MyDefine.volumn;
		}
	}
}
