/*
 * Holds three strings, set in the Inspector, that describe a zone.
 */
using UnityEngine;

public class ZoneInfo : MonoBehaviour {
	public string zone_name;
	public string zone_info;
	public string scene;
}
