/*
 * Spawns two random guns: one at a random pose with index 0 to 2, and one at index 3 or 4.
 */
using UnityEngine;

public class PlaceGuns : MonoBehaviour {
	public Transform[] poses;
	public GameObject[] guns;
	
	// Use this for initialization
	void Start () {
		Instantiate(guns[Random.Range(0,guns.Length)],poses[Random.Range(0,3)].position,Quaternion.identity);
		Instantiate(guns[Random.Range(0,guns.Length)],poses[Random.Range(3,5)].position,Quaternion.identity);
	}
}
