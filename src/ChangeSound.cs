using UnityEngine;

public class ChangeSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This sets the global listener volume once, when the object starts.
		AudioListener.volume=MyDefine.volumn;
	}
	

}
