/*
 * Shows the stored "total2" value, 0 if unset.
 */
using UnityEngine;

public class Total2 : MonoBehaviour {
	
	void Start () {
		gameObject.GetComponent<UILabel>().text = string.Empty + PlayerPrefs.GetInt("total2",0);
	}
}
