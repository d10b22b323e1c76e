/*
 * Drives the player character from input. Update only latches the K key; FixedUpdate counts down
 * the melee and Maho cooldowns, runs HandleInput, then clears that latch. Holding space summons a
 * single Maho orb and steers it with the movement axes until the orb reports back through
 * NotifyMahoGone. Otherwise the axes move the sprite toward a target one unit away, optionally
 * snapped to whole coordinates. Dreams act as a currency that other code checks with SpendDreams
 * before calling Fireball.
 */
using UnityEngine;

public class Kitsune : Character {

	/// <summary>
	/// Seconds left before another Maho may be summoned; set to maho_delay_max on each summon.
	/// </summary>
	float maho_delay;
	float maho_delay_max = 1f;
	/// <summary>
	/// Seconds left during which movement and new melee strikes are blocked; set to
	/// movement_delay_max after each strike.
	/// </summary>
	public float movement_delay;
	float movement_delay_max = 0.25f;
	/// <summary>
	/// K caught in Update, as a key press lasts one frame; the next physics step strikes once and
	/// clears it.
	/// </summary>
	bool melee_pressed;
	/// <summary>
	/// True from summoning a Maho until the orb calls NotifyMahoGone; while set, space steers the
	/// existing orb instead of creating another.
	/// </summary>
	bool is_using_maho;
	public float maho_force = 10f;

	/// <summary>
	/// Last direction of travel on each axis, each -1, 0 or 1; used to aim melee strikes and
	/// fireballs.
	/// </summary>
	public Vector2 facing = new Vector2(0,0);
	public bool snap_to_grid = true;

	public GameObject spell_fireball;
	public GameObject maho_prefab;
	GameObject maho;

	void Start () 
	{
		// A missing TileMap object is swallowed here, leaving tilemap unset.
		try
		{
			tilemap = GameObject.Find("TileMap").GetComponent<TileMap>();
		}
		catch{}
		animator = GetComponent<Animator>();

		move_speed = 0.15f;
		health_max = 12;
		attack_power = 5;
	}

	public void NotifyMahoGone(bool gate_hit)
	{
		is_using_maho = false;
		if (gate_hit)
		{
			tilemap.DoGateHitEffect(GetTileCoords());
		}
	}

	public void ToggleSnapToGrid()
	{
		snap_to_grid = !snap_to_grid;
	}

	/// <summary>
	/// Each axis is reduced to its sign, scaled by distance and offset from the current position;
	/// e.g. x=0.3, y=-2, distance 1 gives position + (1, -1), so diagonals are not normalised.
	/// </summary>
	Vector2 FindTargetPoint(float x, float y, float distance)
	{
		Vector2 v2 = new Vector2(0,0);
		if (x > 0)
		{ v2.x++; }
		else if (x < 0)
		{ v2.x--; }

		if (y > 0)
		{ v2.y++; }
		else if (y < 0)
		{ v2.y--; }

		v2 *= distance;

		v2 += new Vector2(transform.position.x, transform.position.y);

		return v2;
	}

	void FixedUpdate () 
	{
		if (paused) return;

		// Cooldowns only count down while above epsilon, so they stop at or slightly below zero.
		if (movement_delay > float.Epsilon)
		{
			movement_delay -= Time.deltaTime;
		}

		if (maho_delay > float.Epsilon)
		{
			maho_delay -= Time.deltaTime;
		}

		HandleInput();
		melee_pressed = false;
	}

	void Update ()
	{
		if (paused == false && Input.GetKeyDown(KeyCode.K))
		{
			melee_pressed = true;
		}
	}

	void HandleInput()
	{
		float h = Input.GetAxisRaw("Horizontal");
		float v = Input.GetAxisRaw("Vertical");
		bool space = Input.GetKey("space");

		if (space)
		{
			if(is_using_maho == false)
			{
				// This returns before the steering line too, so holding space during the cooldown
				// has no effect.
				if (maho_delay > float.Epsilon) return;

				is_using_maho = true;
				maho = Instantiate(maho_prefab, transform.position, transform.rotation) as GameObject;
				maho_delay = maho_delay_max;
			}

			// Force is added on every physics step that space is held, so the orb keeps
			// accelerating in the held direction.
			maho.GetComponent<Rigidbody2D>().AddForce(new Vector2(h, v) * maho_force);
		}
		else
		{
			float move_this_frame = move_speed;
			if (movement_delay > float.Epsilon)
			{
				// During the post-strike delay the target and animator still update, but
				// MoveTowards moves by zero.
				move_this_frame = 0;
			}

			animator.SetInteger("H", 0);
			animator.SetInteger("V", 0);

			// If only vertical input is held, facing.x is cleared so facing becomes purely
			// vertical; with no input at all, facing keeps its last value.
			if (h != 0)
			{
				moving = true;

				if (h > 0)
				{
					target.x = transform.position.x + 1;
					facing.x = 1;
					animator.SetInteger("H", 1);
				}
				else
				{
					target.x = transform.position.x - 1;
					facing.x = -1;
					animator.SetInteger("H", -1);
				}
			}
			else
			{
				if (v != 0)
				{
					facing.x = 0;
				}

				// With no horizontal input the target x snaps to the nearest whole number, e.g.
				// 3.4 becomes 3, which pulls the sprite back onto a grid line.
				if(snap_to_grid)
				{
					target.x = Mathf.Round(transform.position.x);
				}
				else
				{
					target.x = transform.position.x;
				}
			}

			if (v != 0)
			{
				moving = true;
				
				if (v > 0)
				{
					target.y = transform.position.y + 1;
					facing.y = 1;
					animator.SetInteger("V", 1);
				}
				else
				{
					target.y = transform.position.y - 1;
					facing.y = -1;
					animator.SetInteger("V", -1);
				}
			}
			else
			{
				if (h != 0)
				{
					facing.y = 0;
				}

				if(snap_to_grid)
				{
					target.y = Mathf.Round(transform.position.y);
				}
				else
				{
					target.y = transform.position.y;
				}
			}

			// The strike spawns one unit away in the facing direction, diagonals included, and
			// starts movement_delay, which also blocks the next strike until it runs out.
			if (melee_pressed)
			{
				if (movement_delay <= float.Epsilon)
				{
					Debug.Log(h + ", " + v);
					GameObject obj = Instantiate(melee_hit, FindTargetPoint(facing.x, facing.y, 1), transform.rotation) as GameObject;
					AttackHit attack_script = obj.GetComponent<AttackHit>();
					attack_script.owner_tag = "Player";
					attack_script.attack_power = attack_power; 
					
					movement_delay = movement_delay_max;
				}
			}

			if (Input.GetKeyDown(KeyCode.L))
			{
				Debug.Log( GetTileCoords() );
			}

			//  MOVE THE PLAYER SPRITE
			if (moving)
			{
				// move_speed is a distance per physics step and is not scaled by time.
				transform.position = Vector2.MoveTowards(transform.position, target, move_this_frame);

				if (Vector2.Distance(transform.position, target) < .01f)
				{
					moving = false;
				}
			}
		}
	}

	public void GetDreams(int amount)
	{
		dreams += amount;
	}

	/// <summary>
	/// Fails without any change when cost exceeds dreams; a cost equal to dreams succeeds and
	/// leaves zero.
	/// </summary>
	public bool SpendDreams(int cost)
	{
		Debug.Log("SpendDreams. Cost vs dreams: " + cost + " vs " + dreams);

		if (cost > dreams)
		{
			return false;
		}

		dreams -= cost;

		return true;
	}

	public void Fireball()
	{
		GameObject fireball = Instantiate(spell_fireball, transform.position, transform.rotation) as GameObject;
		AttackHit attack_script = fireball.GetComponent<AttackHit>();
		attack_script.owner_tag = "Player";
		attack_script.attack_power = 10;
		attack_script.damage_type = "fire";
		// A facing of (0,0), its starting value, gives no push, so the fireball stays where it
		// spawned.
		fireball.GetComponent<Rigidbody2D>().AddForce(facing * 200);
	}

	/// <summary>
	/// Reports the loss to the tile map, to the GameManager on the StoryManager object and to the
	/// UI before destroying the player object.
	/// </summary>
	override protected void Die()
	{
		Debug.Log("Kitsune down!");
		
		Instantiate(fx_death, transform.position + new Vector3(0,0,-1), transform.rotation);
		tilemap.NotifyGameOver(false);
		GameObject.Find("StoryManager").GetComponent<GameManager>().NotifyGameOver(false);

		GetComponent<UI_Kitsune>().GameOver();
		Destroy(gameObject);
	}
}
