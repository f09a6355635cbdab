/*
 * Flashes the mesh renderer. OneShow turns it on, and Update hides it once more than oneShowTime
 * (0.1 s) has passed. Calls made during a flash neither restart nor extend it.
 */
using UnityEngine;

public class EnemyGunEffect : MonoBehaviour {

	private float theTime=0;
	private bool isShow=false;

	private float oneShowTime=0.1f;
	public void OneShow()
	{
		if(isShow)
		{
			return;
		}

		isShow=true;


		gameObject.GetComponent<MeshRenderer>().enabled=true;
	}

	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<MeshRenderer>().enabled=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isShow)
		{
			theTime+=Time.deltaTime;
			if(theTime>oneShowTime)
			{
				isShow=false;
				theTime=0;
				gameObject.GetComponent<MeshRenderer>().enabled=false;
			}
		}
	}

}
