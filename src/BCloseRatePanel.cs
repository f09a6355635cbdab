/*
 * Clicking destroys the rate panel and clears RatePanel.on so BPlay can show it again.
 */
using UnityEngine;

public class BCloseRatePanel : MonoBehaviour {

	void Start () {
	}
	
	void OnClick () {
		Destroy (gameObject.transform.parent.gameObject);
		RatePanel.on = false;
	}

}
