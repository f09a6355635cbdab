/*
 * Resumes from pause: restores time scale, clears the paused flag and plays the close animation.
 */
using UnityEngine;

public class BCancel : MonoBehaviour {

	void Start()
	{
		gameObject.GetComponent<UIButtonSound>().volume = MyDefine.volumn;
	}

	void OnClick()
	{
		// Time.timeScale is left at 0 while paused, so it must be set back to 1 here.
		Time.timeScale = 1;
		MyDefine.isStoped = false;
		transform.parent.GetComponent<Animation>().Play("ClosePausePanel");
		Debug.Log( "Play close" );
	}

}
