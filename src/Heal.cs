/*
 * While a Player-tagged collider stays in the trigger, heals its Kitsune by 1 each time the
 * delay_max countdown runs out.
 */
using UnityEngine;

public class Heal : MonoBehaviour
{
	public float  delay_max = 0.2f;
	private float delay;

	// Use this for initialization
	void Start ()
	{
		delay = delay_max;
	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.tag != "Player")
		{
			return;
		}
		
		if (delay > float.Epsilon)
		{
			delay -= Time.deltaTime;
			return;
		}
		
		delay = delay_max;

		Kitsune target = other.GetComponent<Kitsune> ();
		target.Heal(1);
	}
}
