using UnityEngine;

public class Foe : Character
{	
	private SpawnDemons spawner;

	private bool have_target;
	private GameObject kitsune;

	private float attack_range = 1.0f;
	private float attack_cooldown_time = 2.0f;
	private float attack_cooldown_time_max = 2.0f;

	public AudioSource sound_death;

	void Start()
	{
		kitsune  = GameObject.FindGameObjectWithTag("Player");
		tilemap  = GameObject.Find("TileMap").GetComponent<TileMap>();
		animator = GetComponent<Animator>();
		spawner  = GameObject.Find ("DemonSpawner").GetComponent<SpawnDemons> ();
		sound_death = GetComponent<AudioSource> (); 

		// Slower than the base step of 0.05 per frame.
		move_speed = 0.03f;
	}

	bool Attack()
	{
		if (Vector2.Distance(transform.position, kitsune.transform.position) < attack_range)
		{
			Vector2 location;
			// Distance is already under attack_range, so this places the hit right on the hero.
			location = Vector2.MoveTowards(transform.position, kitsune.transform.position, attack_range);
			GameObject melee_attack;
			melee_attack = (GameObject) Instantiate(melee_hit, location, transform.rotation);

			AttackHit hit = melee_attack.GetComponent<AttackHit>();
			hit.owner_tag = "Foe";
			hit.attack_power = this.attack_power;

			// Every strike or desecration restarts the two second cooldown.
			attack_cooldown_time = attack_cooldown_time_max;

			return true;
		}
		else
		{
			return false;
		}
	}

	// Update is called once per frame
	void Update()
	{		
		if (paused) 
		{
			return;
		}

		// While cooling down, the foe neither attacks, moves nor desecrates.
		if (attack_cooldown_time > float.Epsilon)
		{
			attack_cooldown_time -= Time.deltaTime;
			return;
		}

		if (Attack ())
		{
			return;
		}


		if (have_target)
		{
			MoveTowardTarget ();
			
			// Within 0.1 of the target it stops walking and checks the tile in this same frame.
			if (Vector2.Distance(transform.position,target) < 0.1)
			{
				have_target = false;
			}
			else
			{
				return;
			}
		}		

		Vector2 tile_coords = GetTileCoords();
		// Positive harmony means the tile can still be desecrated.
		int state = tilemap.GetTileHarmony(tile_coords);

		//Check current tile status - Are we on a desecratable tile? Y or N?
		if (state > 0)
		{
			//If yes, desecrate I.e change tile state to another state, attack
			tilemap.HarmTile(tile_coords);	

			animator.SetTrigger("Desecrate");

			attack_cooldown_time = attack_cooldown_time_max;
		}
		else
		{
			//If N, move to nearest desecratable tile
			target = tilemap.FindNearbyVulnerableTile( GetTileCoords() );		
			have_target = true;
		}

	}

	protected override void Die()
	{
		Debug.Log("Dying!");
		// The spawner is notified while the object still exists, before it is destroyed.
		spawner.NotifyDemonWasKilled(gameObject);
		// The source dies with this object, so the clip plays from a source of its own.
		AudioSource.PlayClipAtPoint(sound_death.clip, transform.position);
		Instantiate(fx_death, transform.position, transform.rotation);
		Destroy(gameObject);
	}

}
