/*
 * Clicking quits the application; Start copies the stored volume to the button sound.
 */
using UnityEngine;

public class BQuiteGame : MonoBehaviour {

	void Start()
	{
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick()
	{
		
		Application.Quit();
	}
}
