/*
 * Clicking shows the afterRate object and plays CloseBeforeRate on the parent.
 */
using UnityEngine;

public class BBate1_4 : MonoBehaviour {
	
	public GameObject afterRate;

	void Start () {
	
	}
	
	void OnClick () {
		afterRate.SetActive(true);
		transform.parent.GetComponent<Animation>().Play("CloseBeforeRate");
	}
}
