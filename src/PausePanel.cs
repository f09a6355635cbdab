/*
 * StopGmae freezes time and sets the paused flag; BackFinish destroys the panel after 0.3 seconds.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {

	void Start () {
	
	}

	public void StopGmae()
	{
		MyDefine.isStoped = true;
		// BCancel and BQuite set the time scale back to 1.
		Time.timeScale = 0;

	}

	public void BackFinish()
	{
		Destroy(gameObject,0.3f);
	}
}
