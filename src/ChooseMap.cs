/*
 * Map selection button: tracks the chosen map in a stored preference and MyDefine.mapID and
 * highlights its Select child.
 */
using UnityEngine;

public class ChooseMap : MonoBehaviour {

	private int myID;//my id

	public GameObject otherMaps;
	public GameObject buttonsFather;

	void Start () {
		// Names other than BMap1 or BMap2 leave myID at 0, which never matches a stored map ID.
		if(gameObject.name == "BMap1")
		{
			myID = 1;
		}

		else if(gameObject.name == "BMap2")
		{
			myID = 2;
		}

		// Defaults to map 1 when nothing is stored.
		MyDefine.mapID = PlayerPrefs.GetInt("nowMapID",1);


		ChangeMap();
	}

	void Update () {
	
	}

	public void ChangeMap()
	{
		if(myID == MyDefine.mapID)
		{
			gameObject.transform.FindChild("Select").gameObject.SetActive(true);
		}
		else
		{
			gameObject.transform.FindChild("Select").gameObject.SetActive(false);
		}
	}

	void OnClick () {
		if(MyDefine.mapID == myID)
			return;

		PlayerPrefs.SetInt("nowMapID",myID);
		MyDefine.mapID = myID;

		ChangeMap();

		// Broadcasting ChangeMap lets other map buttons, level buttons, stars and the scroll bar
		// refresh; DontRequireReceiver avoids errors on objects without it.
		otherMaps.BroadcastMessage("ChangeMap",SendMessageOptions.DontRequireReceiver);

		buttonsFather.BroadcastMessage("ChangeMap",SendMessageOptions.DontRequireReceiver);
	}
}
