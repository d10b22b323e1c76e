/*
 * A short-lived orb the player steers. It starts with a random push, counts down its lifetime, and
 * gets a full lifetime back on touching a MahoRegen trigger. Whenever it disappears, it calls
 * NotifyMahoGone on the player, passing true only when it hit a Gate.
 */
using UnityEngine;

public class Maho : MonoBehaviour {

	float time_to_live;
	float time_to_live_max = 2f;

	Color color;
	Kitsune fox_script;
	AudioSource sound;
	public GameObject gate_hit_sfx;

	void Awake()
	{
		fox_script = GameObject.FindGameObjectWithTag("Player").GetComponent<Kitsune>();
		sound = GetComponent<AudioSource>();

		time_to_live = time_to_live_max;

		// Each axis is drawn from -1 to 1 and scaled by 150, so the first kick is at most about
		// 212 along a diagonal.
		Vector2 random_force = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		random_force *= 150;

		GetComponent<Rigidbody2D>().AddForce(random_force);
	}

	public void SetTimeToLive(float ttl)
	{
		time_to_live = ttl;
	}

	void Update()
	{
		time_to_live -= Time.deltaTime;

		if (time_to_live < 0)
		{
			fox_script.NotifyMahoGone(false);
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Player and Tile contacts are ignored, and any other tag ends the orb.
		switch(other.tag)
		{
		case "Player":
			break;
		case "Tile":
			break;
		case "MahoRegen":
			time_to_live = time_to_live_max;
			sound.Play();
			break;
		case "Gate":
			Debug.Log("hit!");
			Instantiate(gate_hit_sfx, transform.position, transform.rotation);
			fox_script.NotifyMahoGone(true);
			Destroy(gameObject);
			break;
		default:
			fox_script.NotifyMahoGone(false);
			Destroy(gameObject);
			break;
		}
	}
}
