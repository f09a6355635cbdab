/*
 * Spawns floating reward labels at a world position, converted into a 800 by 480 UI space centered
 * on the origin.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour {
	
	public Transform coinLabel;
	
	private Transform theLabel;
	
	private Transform thePanel;
	
	private Camera theCamera;
	
	private Vector3 labelPosNGUI = Vector3.zero;
	
	private float screenWidthR;
	private float screenHeightR;
	
	public static ScoreLabel theScoreLabel;
	
	void Start () {
		// Static handle to the most recently started instance, so other code can call Show.
		theScoreLabel = this;
		thePanel = GameObject.Find("Panel").transform;
		theCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		
		// Ratios scale real pixels to the 800 by 480 layout; they are read once, so later
		// resolution changes are missed.
		screenWidthR = 800/(float)Screen.width;
		screenHeightR = 480/(float)Screen.height;
	}
	
	public void Show(Vector3 posToShow, string name){
		
		// Example on a 1600 by 960 screen: point (1600, 480) gives x = -400 + 1600 * 0.5 = 400 and
		// y = -240 + 480 * 0.5 = 0.
		labelPosNGUI = theCamera.WorldToScreenPoint(posToShow);
		labelPosNGUI.x = -400 + labelPosNGUI.x*screenWidthR;
		labelPosNGUI.y = -240 + labelPosNGUI.y*screenHeightR;
		
		theLabel = (Transform)Instantiate(coinLabel);
		
		theLabel.parent = thePanel;
		theLabel.localScale = new Vector3(1,1,1);
		theLabel.localPosition = labelPosNGUI;
		
		// CoinLabel.Start reads this name to pick the label's text, color and size.
		theLabel.gameObject.name = name;
	}
}
