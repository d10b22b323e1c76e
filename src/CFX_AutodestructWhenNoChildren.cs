/*
 * Destroys the object on the first frame it has no child transforms left.
 */
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour {
	void Update () {
		if (this.transform.childCount == 0) {
			GameObject.Destroy(this.gameObject);
		}
	}
}
