/*
 * Holds one tile's terrain and harmony, from 0 to 3, and keeps its sprite and collider in step
 * with them: at harmony 0 the sprite hides and the collider turns on, and above 0 the reverse
 * holds.
 */
using UnityEngine;

public class TileData : MonoBehaviour {

	public TileSetConstants tsc;

	public string terrain;
	public int harmony = 3;

	BoxCollider2D box_collider;
	SpriteRenderer sprite;


	void Awake()
	{
		tsc = GameObject.Find("TileSetConstants").GetComponent<TileSetConstants>();

		box_collider = GetComponent<BoxCollider2D>();
		sprite = GetComponent<SpriteRenderer>();
	}

	public void SetTerrain(string terrain)
	{
		this.terrain = terrain;
		SetSprite();
	}

	public void ChangeHarmony(int howmuch)
	{
		harmony += howmuch;
		// Clamped to 0..3, e.g. 2 + 5 gives 3 and 1 - 4 gives 0.
		harmony = Mathf.Max(0, Mathf.Min(3, harmony));

		if (harmony == 0)
		{
			box_collider.enabled = true;

			gameObject.GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			box_collider.enabled = false;
			
			gameObject.GetComponent<SpriteRenderer>().enabled = true;
		}

		SetSprite();
	}

	void SetSprite()
	{
		// Harmony 0 still loads the level-1 sprite name, e.g. terrain T gives the name T1.
		string sprite_name = terrain + Mathf.Max(1, harmony).ToString();
		sprite.sprite = tsc.GetSprite(sprite_name);
	}
}
