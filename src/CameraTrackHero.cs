/*
 * Each frame, slides the camera toward the target's x and y by up to move_speed units per frame,
 * keeping its starting z.
 */
using UnityEngine;

public class CameraTrackHero : MonoBehaviour
{
	public GameObject target;
	private Vector3   target_position;
	public float      move_speed = 0.2f;

	void Start()
	{
		target_position.z = transform.position.z;
	}

	void Update()
	{
		target_position.x = target.transform.position.x;
		target_position.y = target.transform.position.y;

		// Converting to Vector2 drops z, so only the planar gap is compared.
		if (Vector2.Distance(transform.position, target_position) > float.Epsilon)
		{
			transform.position = Vector3.MoveTowards(transform.position, target_position, move_speed);
		}
	}
}
