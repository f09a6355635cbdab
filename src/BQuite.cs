/*
 * Leaves a game for the Welcome scene, first undoing the pause state.
 */
using UnityEngine;

public class BQuite : MonoBehaviour {


	void OnClick()
	{
		// Time scale and these statics outlive the scene load, so they are reset before it.
		MyDefine.isStoped = false;
		Time.timeScale = 1;
		MyDefine.InitGun();
		Application.LoadLevel("Welcome");
		
	}

}
