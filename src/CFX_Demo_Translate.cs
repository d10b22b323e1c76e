/*
 * Turns to a random local rotation at start, then travels along its local axis at speed units per
 * second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
	
	public bool gravity = false;
	Vector3 dir;
	public float speed = 30.0f;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;

	void Start () {
		dir = new Vector3(Random.Range(0.0f,360.0f),Random.Range(0.0f,360.0f),Random.Range(0.0f,360.0f));
		// The scale is componentwise, so the default (0,0,1) keeps only the random z angle.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}
	
	void Update () {
		transform.Translate (axis * speed * Time.deltaTime, Space.Self);
	}
}
