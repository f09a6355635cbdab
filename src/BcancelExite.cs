/*
 * Clicking destroys the exit panel and clears PanelExit.on.
 */
using UnityEngine;

public class BcancelExite : MonoBehaviour {

	void Start () {
		
	}
	
	void OnClick () {
		Destroy (gameObject.transform.parent.gameObject);
		PanelExit.on = false;
	}

}
