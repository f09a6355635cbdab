/*
 * Activates one random entry of triggers at start. Random.Range excludes its upper bound, and the
 * other entries keep their current state.
 */
using UnityEngine;

public class ChooseTrigger : MonoBehaviour {

	//事件源
	public GameObject[] triggers;
	// Use this for initialization
	void Start () 
	{
		int index=Random.Range(0,triggers.Length);
		for(int i=0;i<triggers.Length;i++)
		{
			if(i==index)
			{
				triggers[i].SetActive(true);
			}
		}
	}
}
