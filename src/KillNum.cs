/*
 * Shows "X" plus the sum of the four static kill counters, read once at Start.
 */
using UnityEngine;

public class KillNum : MonoBehaviour {

	void Start () 
	{
		gameObject.GetComponent<UILabel>().text = "X" + (EnemyRobot.killNum + EnemyPerson.killNum + Zombie.killNum + ZombieCanWalk.killNum);
		
	}

}
