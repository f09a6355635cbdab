/*
 * Static flag read by BPlay and BBackMapPanel; set when a rate panel opens.
 */
using UnityEngine;

public class RatePanel : MonoBehaviour {

	public static bool on = false;
}
