/*
 * Base for combatants on the tile map, holding health and combat stats, damage and healing,
 * stepwise movement toward a stored target and tile lookup; Die is an empty hook for subclasses.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	protected TileMap  tilemap;
	protected Vector2  target; 
	protected bool     moving;	
	protected Animator animator;
	protected bool     paused;
	protected float    move_speed = 0.05f;

	public int         health                     = 10;
	public int         health_max                 = 10;
	public int         damage_reduction_defense   = 0;
	public int         attack_power               = 2;
	public int         dreams                     = 0;

	public GameObject  melee_hit;
	public GameObject  fx_heal;
	public GameObject  fx_death;

	// Use this for initialization
	void Start()
	{
		tilemap  = GameObject.Find("TileMap").GetComponent<TileMap>();
		animator = GetComponent<Animator>();
	}

	public void SetPaused(bool paused)
	{
		this.paused = paused;
	}

	public void TakeDamage(int raw_damage)
	{
		int damage = raw_damage - damage_reduction_defense;
		health -= damage;
		if (health <= 0)
		{
			Debug.Log(name + " was killed!");
			Die ();
		}
	}

	public void Heal(int amount)
	{
		int health_in = health;
		health += amount;
		// Health is capped at health_max, so the effect below spawns only when health actually
		// rose, and a heal at full health shows nothing.
		health = Mathf.Min (health, health_max);
		if (health > health_in) 
		{
			Instantiate (fx_heal, transform.position, transform.rotation);
		}
	}

	public void MoveTowardTarget()
	{
		// Moves at most move_speed units per call, not per second, and the Vector2 result sets z
		// to 0.
		transform.position = Vector2.MoveTowards(transform.position, target, move_speed);
	}

	public Vector2 GetTileCoords()
	{
		Vector2 tile_coords = new Vector2();
		
		// Tiles are 2 units wide with a 0.5 offset, so an x of 3.4 gives floor(3.9 / 2) = 1.
		tile_coords.x = Mathf.Floor((transform.position.x + 0.5f) / 2.0f);
		tile_coords.y = Mathf.Floor((transform.position.y + 0.5f) / 2.0f);

		return tile_coords;
	}

	protected virtual void Die()
	{	
	}
}
