/*
 * On each physics step, moves anything inside the trigger up to max_speed toward this object's
 * centre.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {

	public float max_speed = 0.05f;

	void OnTriggerStay2D(Collider2D other)
	{
		other.transform.position = Vector2.MoveTowards(other.transform.position, transform.position, max_speed);
	}
}
