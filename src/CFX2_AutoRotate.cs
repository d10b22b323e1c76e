/*
 * Spins the object each frame by speed degrees per second, so the rate does not depend on frame
 * rate.
 */
using UnityEngine;

public class CFX2_AutoRotate : MonoBehaviour {
	
	public Vector3 speed = new Vector3(0.0f,40.0f,0.0f);
	
	void Update () {
		this.transform.Rotate(speed * Time.deltaTime);
	}	
}
