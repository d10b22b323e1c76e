using UnityEngine;

public class EvilCube : MonoBehaviour
{
	private Vector3 r;
	public Vector2  v;


	// Use this for initialization
	void Start ()
	{
		r = new Vector3 (0.0f,0.1f,1.0f);
		v = new Vector2 (Random.Range (-1.0f, 1.0f), Random.Range (-1.0f, 1.0f));
		v = v * 10.0f;

		// A single random push at start, each axis ranging from -10 to 10.
		rigidbody2D.AddForce (v);
	}
	
	// Update is called once per frame
	void Update ()
	{	
		transform.RotateAround(transform.position, r, 1);
	}

	void OnTriggerEnter2D(Collider2D other)
	{		
		// Any trigger contact destroys it, whatever the other collider is.
		Destroy(gameObject);
	}
}
