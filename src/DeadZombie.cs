using UnityEngine;

public class DeadZombie : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// The corpse is removed 6 seconds after it spawns, whatever else happens to it.
		GameObject.Destroy(gameObject,6.0f);
	}

}
