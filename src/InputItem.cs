/*
 * Holds shared input state written by the control scripts: press flags and an axis value.
 */
using UnityEngine;

public class InputItem : MonoBehaviour 
{
		//用于判断是否被按下,对于GUI
		[HideInInspector]
		public bool up;
		[HideInInspector]
		public bool down;
		[HideInInspector]
		public bool got;
		[HideInInspector]
		public float axis;
		public string id;
}
