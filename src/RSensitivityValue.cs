/*
 * Shows and stores the right sensitivity slider value in the "RValue" preference.
 */
using UnityEngine;

public class RSensitivityValue : MonoBehaviour {

	void Start () 
	{
		string temp = PlayerPrefs.GetFloat("RValue",0.5f).ToString();
		// Keeps at most three characters, truncating: 0.75 shows as "0.7".
		gameObject.GetComponent<UILabel>().text = temp.Substring(0,temp.Length >= 3 ? 3:1);
	}

	public void OnSliderChange( float value )
	{
		PlayerPrefs.SetFloat("RValue",value);
		gameObject.GetComponent<UILabel>().text = value.ToString().Substring(0,value.ToString().Length >= 3 ? 3:1);
	}
}
