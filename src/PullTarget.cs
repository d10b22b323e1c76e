/*
 * Pulls every body inside the trigger toward its centre with a force of fixed size, then zeroes
 * that body's velocity when it leaves.
 */
using UnityEngine;

public class PullTarget : MonoBehaviour {

	public float force_strength = 10;

	void Start () {
	
	}

	void OnTriggerStay2D(Collider2D other)
	{
		Vector2 start = other.transform.position;
		Vector2 end = transform.position;

		// Normalising keeps the pull at force_strength at any distance.
		Vector2 pull_force = (end - start).normalized * force_strength;

		other.GetComponent<Rigidbody2D>().AddForce(pull_force);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		other.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
	}

	void Update () {
	
	}
}
