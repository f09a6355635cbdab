/*
 * Floating reward label spawned by ScoreLabel.Show: it rises and destroys itself after about two
 * seconds.
 */
using UnityEngine;

public class CoinLabel : MonoBehaviour {

	private Transform mTransform;
	private float time = 0;
	private int speed = 40;
	private int bigSize = 45;

	void Start () {
		mTransform = gameObject.transform;

		// The name is set by ScoreLabel.Show after Instantiate, which finishes before Start runs,
		// so it picks the style. Any other name keeps size 45 and the prefab's text.
		if(gameObject.name == "l1")
		{
			bigSize = 25;
			gameObject.GetComponent<UILabel>().text = "+100$";
			gameObject.GetComponent<UILabel>().color = Color.green;
		}
		else if(gameObject.name == "l3")
		{
			bigSize = 30;
			gameObject.GetComponent<UILabel>().text = "+150$";
			gameObject.GetComponent<UILabel>().color = Color.red;
		}
		else if(gameObject.name == "l2")
		{
			bigSize = 23;
			gameObject.GetComponent<UILabel>().text = "+50$";
			gameObject.GetComponent<UILabel>().color = Color.white;
		}

		mTransform.localScale = new Vector3(bigSize,bigSize,0);
	}

	void Update () {
		time += Time.deltaTime;
		// At 40 units per second the label climbs about 80 units before removal.
		mTransform.localPosition += new Vector3(0,speed * Time.deltaTime,0);

		// Lifetime counts scaled time, so the label freezes while the game is paused.
		if(time > 2)
		{
			Destroy(gameObject);
		}
	}
}
