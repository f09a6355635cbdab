/*
 * Shows and stores the left sensitivity slider value in the "LValue" preference.
 */
using UnityEngine;

public class LSensitivityValue : MonoBehaviour {

	void Start () {
		string temp = PlayerPrefs.GetFloat("LValue",0.5f).ToString();
		// Keeps at most three characters, truncating: 0.75 shows as "0.7" and 1 as "1".
		gameObject.GetComponent<UILabel>().text = temp.Substring(0,temp.Length >= 3 ? 3:1);
	}

	public void OnSliderChange( float value )
	{
		PlayerPrefs.SetFloat("LValue",value);
		gameObject.GetComponent<UILabel>().text = value.ToString().Substring(0,value.ToString().Length >= 3 ? 3:1);
	}
}
