/*
 * When the player enters this trigger, spawns one zombie at each born pose. Further entries are
 * then ignored until oneTime seconds have passed.
 */
using UnityEngine;

public class ZombieTrigger : MonoBehaviour {
	private bool bStart = false;
	public Transform[] zombieBornPoses;
	public GameObject zombie;
	
	public int oneTime = 20;
	/// <summary>
	/// Starts far above oneTime so the first player entry spawns at once. Update only counts time
	/// after that first spawn.
	/// </summary>
	private float timeElapse = 10000;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( !bStart )
		{
			return;
		}
		
		timeElapse += Time.deltaTime;
	}
	
	void GenerateZombie()
	{
		for( int i=0; i<zombieBornPoses.Length; i++ )
		{
			Instantiate( zombie, zombieBornPoses[i].position, zombieBornPoses[i].rotation );
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if( timeElapse < oneTime )
		{
			return;
		}
		if( other.tag != "Player" )
		{
			return;
		}
		
		timeElapse = 0;
		bStart = true;
		GenerateZombie();
	}
}
