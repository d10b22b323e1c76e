using UnityEngine;

public class GrantDreams : MonoBehaviour
{
	public float       delay_max = 3.0f;
	private float      delay;

	public GameObject  kitsune;

	// Use this for initialization
	void Start ()
	{
		delay = delay_max;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Grants one dream every delay_max seconds, three by default, while enabled.
		if (delay > float.Epsilon)
		{
			delay -= Time.deltaTime;
			return;
		}

		kitsune.GetComponent<Kitsune> ().GetDreams (1);
		delay = delay_max;
	}
}
