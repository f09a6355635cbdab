/*
 * Clicking loads the Welcome scene.
 */
using UnityEngine;

public class BOk : MonoBehaviour {

	void OnClick () 
	{
		Application.LoadLevel("Welcome");
	}

}
