/*
 * Casts the player's two spells from keys 1 and 2 or from the buttons, paying in dreams first, and
 * shows each button only while the player can afford it. Iron-Walled World places barrier objects
 * on the player's tile and keeps up to four. A fifth cast near the gate checks whether those four
 * form a rectangle around the gate and, if so, ends the game as a win. NotifyTileDestroyed removes
 * a barrier whose tile is gone.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spells : MonoBehaviour {

	public GameObject bIronWallWorld;
	public GameObject bFireball;
	public int SPELL_COST_IRONWALLLWORLD = 5;
	public int SPELL_COST_FIREBALL = 2;

	public GameObject kitsune;
	Kitsune kitsune_script;
	TileMap tilemap;

	public GameObject barrier_spell;
	List<GameObject> barrier_spells;

	void Start()
	{
		kitsune_script = kitsune.GetComponent<Kitsune>();
		tilemap = GameObject.Find("TileMap").GetComponent<TileMap>();

		barrier_spells = new List<GameObject>();
	}

	void Update()
	{
		if (Input.GetKeyDown("1") )
		{
			SpellIronWallWorld();
		}

		if (Input.GetKeyDown("2") )
		{
			SpellFireball();
		}

		UpdateSpellButtons();
	}

	public void UpdateSpellButtons()
	{
		bIronWallWorld.SetActive(kitsune_script.dreams >= SPELL_COST_IRONWALLLWORLD);
		bFireball.SetActive(kitsune_script.dreams >= SPELL_COST_FIREBALL);
	}

	public void SpellFireball()
	{
		if (kitsune_script.SpendDreams(SPELL_COST_FIREBALL) == false) return;

		kitsune_script.Fireball();
	}

	public void SpellIronWallWorld()
	{
		// Dreams are spent before any check, so a fifth cast that does not win is still paid for.
		if (kitsune_script.SpendDreams(SPELL_COST_IRONWALLLWORLD) == false) return;

		if (barrier_spells.Count == 4)
		{
			// Within 2 units of the gate, a fifth cast becomes a win check instead of a new
			// barrier; farther away, the oldest barrier is replaced.
			float dist = Vector3.Distance(tilemap.gate_sensor.transform.position, kitsune.transform.position);
			if (dist < 2)
			{
				List<float> x_set = new List<float>();
				List<float> y_set = new List<float>();

				foreach(GameObject b in barrier_spells)
				{
					//  if there are two distinct X and Y coordinates, then it's likely enough to be a rectangle around the gate.
					float x = b.transform.position.x;
					float y = b.transform.position.y;
					
					if (x_set.Contains(x) == false)
					{
						x_set.Add(x);
					}

					if (y_set.Contains(y) == false)
					{
						y_set.Add(y);
					}
				}

				// The four barriers must use exactly two distinct x values and two distinct y
				// values, e.g. x {2,8} and y {4,10}.
				if (x_set.Count == 2 && y_set.Count == 2) 
				{
					// Gate tile indices are doubled into world units, as barriers are below; e.g.
					// gate (2,3) becomes (4,6), which lies strictly inside 2..8 by 4..10 and wins.
					int gate_x = tilemap.gate_location[0] * 2;
					int gate_y = tilemap.gate_location[1] * 2;

					int left = (int)Mathf.Min (x_set[0], x_set[1]);
					int right = (int)Mathf.Max (x_set[0], x_set[1]);
					int bottom = (int)Mathf.Min (y_set[0], y_set[1]);
					int top = (int)Mathf.Max (y_set[0], y_set[1]);

					Debug.Log(left + "," + bottom + "," + right + "," + top);

					if (gate_x > left && gate_x < right && gate_y > bottom && gate_y < top )
					{
						Debug.Log("Win!");
						
						kitsune_script.GetComponent<UI_Kitsune>().YouWin();
						GameObject.Find("StoryManager").GetComponent<GameManager>().NotifyGameOver(true);

						tilemap.DestroyTilesOutsideRange(left, bottom, right, top);
						tilemap.NotifyGameOver(true);
						bFireball.SetActive(false);
						bIronWallWorld.SetActive(false);
						enabled = false;
					}
				}
				else
				{
					Debug.Log("Nope!");
				}
				// A check cast never places a barrier, whether or not it wins.
				return;
			}
			else
			{
				Debug.Log("There are four lights!");
				GameObject extra = barrier_spells[0];
				barrier_spells.RemoveAt(0);
				Destroy(extra);
			}
		}
	
		Vector2 v2 = kitsune_script.GetTileCoords(); 
		// Tile coordinates times 2 give the tile's world position, keeping the player's z.
		Vector3 tilecoord = new Vector3(v2.x * 2, v2.y * 2, kitsune.transform.position.z);

		GameObject spellob = Instantiate(barrier_spell, tilecoord, kitsune.transform.rotation) as GameObject;
		barrier_spells.Add(spellob);
	}

	public void NotifyTileDestroyed(Vector3 where)
	{
		foreach(GameObject spell in barrier_spells)
		{
			if (Vector3.Distance(spell.transform.position, where) < .6f)
			{
				// Returning right after Remove stops the foreach from continuing over the changed
				// list; only the first barrier within 0.6 is removed.
				barrier_spells.Remove(spell);
				Destroy(spell);
				return;
			}
		}
	}
}
