/*
 * Destroys its object three seconds after it starts.
 */
using UnityEngine;

public class DestroySFX : MonoBehaviour
{
	void Start()
	{
		Destroy(gameObject, 3.0f);
	}
}
