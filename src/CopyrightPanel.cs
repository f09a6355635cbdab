using UnityEngine;

public class CopyrightPanel : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	void CopyrightPanelOver()
	{
		Destroy(gameObject);
		Application.LoadLevel("Welcome");
	}
}
