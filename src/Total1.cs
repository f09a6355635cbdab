using UnityEngine;

public class Total1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Saved total for leaderboard 1; 0 if never set.
		gameObject.GetComponent<UILabel>().text = string.Empty + PlayerPrefs.GetInt("total1",0);
	}
}
