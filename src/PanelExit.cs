/*
 * Static flag that marks an exit panel as open.
 */
using UnityEngine;

public class PanelExit : MonoBehaviour {

	public static bool on = false;
}
