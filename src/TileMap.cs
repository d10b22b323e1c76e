using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Owns the WORLD_SIZE_X by WORLD_SIZE_Y grid of tile objects, indexed [x, y]; board coordinates
/// are scaled by the tile prefab's localScale to get world positions.
/// </summary>
public class TileMap : MonoBehaviour {

	public GameObject prefab_tile;
	public GameObject gate_sensor;
	public Text score_display;
	public GameObject fx_death;
	public GameObject sfx_heal_land;
	public GameObject sfx_harm_land;

	Spells spell_manager;

	public const int WORLD_SIZE_X = 11;
	public const int WORLD_SIZE_Y = 11;

	GameObject[,] tiles;

	public int[] gate_location;

	// Use this for initialization
	void Start () {
		// Try to get a Spells reference through StoryManager.
		spell_manager = GameObject.Find("StoryManager").GetComponent<Spells>();

		// Instantiate grid.
		tiles = new GameObject[WORLD_SIZE_X, WORLD_SIZE_Y];
		// Gate position is divided by 2 to turn world units into board coordinates, so this
		// assumes tiles are 2 units wide; a gate at x 7.9 gives (int)7.9 / 2 = 3.
		gate_location = new int[] {(int)gate_sensor.transform.position.x / 2,
									(int)gate_sensor.transform.position.y / 2};
		vulnerable_tiles_cache = new List<Vector2>();

		// Render graphically.
		for (int y = 0; y < WORLD_SIZE_Y; y++) {
			for (int x = 0; x < WORLD_SIZE_X; x++) {
				// 0-10 x 0-10
				Vector3 pos = new Vector3(x * prefab_tile.transform.localScale.x,
					y * prefab_tile.transform.localScale.y, 0.25f);

				tiles[x, y] = (GameObject)Instantiate(prefab_tile, pos, transform.rotation);
				tiles[x, y].transform.SetParent(this.transform);
				TileData td = tiles[x, y].GetComponent<TileData>();
				string terr_name;
				// Terrain generation is based on these percentages:
				// Desert:   15%
				// Forest:   15%
				// Grass:    45%
				// Mountain: 25%
				int map_gen = UnityEngine.Random.Range(0, 100);
				// Range(0, 100) yields 0 to 99, so each band width equals its percentage: 15, 15,
				// 45 and 25.
				if (map_gen < 15) {
					terr_name = "desert";
				} else if (map_gen < 30) {
					terr_name = "forest";
				} else if (map_gen < 75) {
					terr_name = "grass";
				} else {
					terr_name = "mountain";
				}
				td.SetTerrain(terr_name);

				// Tiles close to the gate are left untouched; the further away, the more harmony is lost.
				int manhattan_distance = Mathf.Abs(gate_location[0]-x) + Mathf.Abs(gate_location[1]-y);
				// Distances 0 to 2 keep full harmony, 3 loses 1, 4 loses 2, and 5 or more lose 3.
				if (manhattan_distance < 3) {
					continue;
				} else if (manhattan_distance < 4) {
					td.ChangeHarmony(-1);
				} else if (manhattan_distance < 5) {
					td.ChangeHarmony(-2);
				} else {
					td.ChangeHarmony(-3);
				}
			}
		}
	}
	
	// Update is called once per frame.
	void Update () {
		// Rebuilding only when flagged keeps the per-frame cost down; anything that changes
		// harmony must set the flag.
		if (vulnerable_tiles_cache_dirty) {
			FindVulnerableTiles();
		}
	}

	// End the game.
	public void NotifyGameOver(bool win) {
		Debug.Log("Game over.");
		if (win) {
			// Calling CalculateScore writes the plain score to the display first, and this line
			// then overwrites it with the doubled value.
			score_display.text = "Score: " + CalculateScore() * 2;
			// Update would rewrite the plain score on the next frame.
			enabled = false;
		} else {
			Instantiate(fx_death, gate_sensor.transform.position, transform.rotation);
		}
	}

	List<Vector2> vulnerable_tiles_cache;
	bool vulnerable_tiles_cache_dirty = true;

	private bool IsTileValid(Vector2 tile_coords) {
		if (tile_coords.x < 0 || tile_coords.y < 0 ||
			tile_coords.x >= WORLD_SIZE_X || tile_coords.y >= WORLD_SIZE_Y) {
			return false;
		}
		return true;
	}

	// Healing from the heal gate happens in a wave from the center.
	public void DoGateHitEffect(Vector2 kitsune_coords) {
		if (!IsTileValid(kitsune_coords)) {
			return;
		}
		// The tile the player is standing on is healed at once, then the wave spreads outwards.

		List<Vector2> examined = new List<Vector2>();
		List<Vector2> old_edges = new List<Vector2>();
		List<Vector2> edges = new List<Vector2>();

		// Tiles sharing this terrain carry the wave onward; other terrain can be healed but never
		// spreads it further.
		string wave_terrain = tiles[(int)kitsune_coords.x,(int)kitsune_coords.y].GetComponent<TileData>().terrain;
		tiles[(int)kitsune_coords.x,(int)kitsune_coords.y].GetComponent<TileData>().ChangeHarmony(1);
		examined.Add(kitsune_coords);
		old_edges.Add(kitsune_coords);
		int distance = 0;
		bool more_to_greenify = true;
		// Breadth-first wave: each pass expands one ring from the previous ring's tiles, and
		// distance counts rings, giving a heal delay of one second per ring.
		while(more_to_greenify) {
			more_to_greenify = false;
			foreach(Vector2 tile in old_edges) {
				List<Vector2> adjacent_tiles = GetAdjacentTiles(tile);
				foreach(Vector2 candidate_tile in adjacent_tiles) {
					// Marking a tile as examined before it is tested means a tile skipped by
					// chance is never offered again from another side.
					if (!examined.Contains(candidate_tile)) {
						examined.Add(candidate_tile);
						if (tiles[(int)candidate_tile.x, (int)candidate_tile.y].GetComponent<TileData>().terrain ==
								wave_terrain) {
							// Same terrain: a 25% chance heals it and stops it there; otherwise it
							// is always healed and joins the next ring.
							if (UnityEngine.Random.value < 0.25) {
								StartCoroutine(HealTile(candidate_tile, 1*distance));
								continue;
							}
						} else {
							if (UnityEngine.Random.value < 0.25) {
								StartCoroutine(HealTile(candidate_tile, 1*distance));
							}
							continue;
						}
						more_to_greenify = true;
						StartCoroutine(HealTile(candidate_tile, 1*distance));
						edges.Add(candidate_tile);
					}
				}
			}
			old_edges.Clear();
			foreach(Vector2 edge in edges) {
				old_edges.Add(edge);
			}
			edges.Clear();
			distance++;
		}
	} // END function

	/// <summary>
	/// Runs after the delay, so harmony can change between the wave's start and this heal.
	/// </summary>
	private IEnumerator HealTile(Vector2 v, float delay) {
		yield return new WaitForSeconds(delay);
		TileData tile_script = tiles[(int)v.x,(int)v.y].GetComponent<TileData>();
		tile_script.ChangeHarmony(1);
		Vector3 position = new Vector3(
			v.x * prefab_tile.transform.localScale.x,
			v.y * prefab_tile.transform.localScale.y, -0.5f);
		Instantiate(sfx_heal_land, position, transform.rotation);
		vulnerable_tiles_cache_dirty = true;
	}

	public void HarmTile(Vector2 v) {
		HarmTile(v, 1);
	}

	public void HarmTile(Vector2 v, int damage) {
		TileData td = tiles[(int)v.x, (int)v.y].GetComponent<TileData>();
		int harmony_before = td.harmony;

		td.ChangeHarmony(-damage);
		Vector3 position = new Vector3(
			v.x * prefab_tile.transform.localScale.x,
			v.y * prefab_tile.transform.localScale.y - 0.5f, -0.1f);
		Instantiate(sfx_harm_land, position, transform.rotation);
		vulnerable_tiles_cache_dirty = true;

		// Destruction is reported only when this hit brings harmony down to 0.
		if (harmony_before > 0 && td.harmony == 0) {
			spell_manager.NotifyTileDestroyed(position);
		}
	}

	public void DestroyTilesOutsideRange(int x1, int y1, int x2, int y2) {
		// Epsilon for fuzziness at the range's edges.
		float epsilon = 0.1f;

		for (int y = 0; y < WORLD_SIZE_Y; y++) {
			for (int x = 0; x < WORLD_SIZE_X; x++) {
				Rect bounds;
				bounds = new Rect();
				// The rectangle is compared against world positions built from localScale, so x1
				// to x2 and y1 to y2 are world units and not tile indices; the 0.1 margin keeps
				// tiles lying exactly on the border inside.
				bounds.xMin = x1 - epsilon;
				bounds.yMin = y1 - epsilon;
				bounds.xMax = x2 + epsilon;
				bounds.yMax = y2 + epsilon;

				Vector3 tile_coords;
				tile_coords = new Vector3(
					x * prefab_tile.transform.localScale.x,
					y * prefab_tile.transform.localScale.y, -0.1f);

				if (!bounds.Contains(tile_coords)) {
				// Every tile outside the rectangle takes 3 damage, once per call.
				HarmTile(new Vector2(x, y), 3);
				}
			}
		}
		vulnerable_tiles_cache_dirty = true;
	}

	public int GetTileHarmony(Vector2 coords) {
		return tiles[(int)coords.x,(int)coords.y].GetComponent<TileData>().harmony;
	}

	// Lookup the tiles which are directly adjacent to a source tile.
	private List<Vector2> GetAdjacentTiles(Vector2 source) {
		List<Vector2> results = new List<Vector2>();
		if (source.x > 0) {
			results.Add(new Vector2(source.x - 1, source.y));
		}
		if (source.x < (WORLD_SIZE_X - 1)) {
			results.Add(new Vector2(source.x + 1, source.y));
		}
		if (source.y > 0) {
			results.Add(new Vector2(source.x, source.y - 1));
		}
		if (source.y < (WORLD_SIZE_Y - 1)) {
			results.Add(new Vector2(source.x, source.y + 1));
		}
		return results;
	}

	private int CalculateScore() {
		int score = 0;

		for (int y = 0; y < WORLD_SIZE_Y; y++) {
			for (int x = 0; x < WORLD_SIZE_X; x++) {
				int harmony = tiles [x, y].GetComponent<TileData> ().harmony;
				score += harmony;
			}
		}

		score_display.text = "Score: " + score;
		return score;
	}

	private void FindVulnerableTiles() {
		vulnerable_tiles_cache.Clear ();
		
		for (int y = 0; y < WORLD_SIZE_Y; y++) {
			for (int x = 0; x < WORLD_SIZE_X; x++) {
				Vector2 coords = new Vector2 (x, y);
				int harmony = tiles [x, y].GetComponent<TileData> ().harmony;

				// Blank tiles can't be destroyed further.
				if (harmony == 0) {
					continue;
				}

				// If fewer than three neighbors aren't blank, add this tile as a vulnerable spot.
				List<Vector2> adjacent_tiles = GetAdjacentTiles (coords);
				int nonempty_neighbors = 0;

				foreach (Vector2 tile in adjacent_tiles) {
					if (tiles [(int)tile.x, (int)tile.y].GetComponent<TileData> ().harmony > 0) {
						nonempty_neighbors++;
					}
				}

				// An interior tile with 4 neighbours needs 2 blank ones to count; a corner tile
				// has only 2 neighbours, so it is always vulnerable while it has harmony.
				if (nonempty_neighbors < 3) {
					vulnerable_tiles_cache.Add (coords);
				}
			}
		}

		// The flag is cleared after the rebuild, so changes made during this pass would be lost; a
		// coroutine heal cannot run in the middle of it.
		vulnerable_tiles_cache_dirty = false;

		// The score is refreshed each time the cache is rebuilt.
		CalculateScore ();
	}

	// Find a tile that's "vulnerable" - that is, it has less than three neighbors with nonzero values.
	// An NPC starting on that tile would be in danger.
	public Vector2 FindNearbyVulnerableTile(Vector2 source_coords) {
		// The cache is only as fresh as the last Update, and an empty cache makes this return the
		// input unscaled, in board coordinates.
		if (vulnerable_tiles_cache.Count == 0) {
			// No valid tiles exist in the first place, so we return the source tile.
			// There's nothing to do.
			return source_coords;
		}

		float min_distance = float.MaxValue;
		Vector2 min_dist_tile = new Vector2();
		foreach (Vector2 v in vulnerable_tiles_cache) {
			float dist = Vector2.Distance(v, source_coords);
			// With a strict less-than, the earlier tile in y-then-x scan order wins any tie.
			if (dist < min_distance) {
				min_distance = dist;
				min_dist_tile = v;
			}
		}

		// Now we transform the game board's coordinates into world coordinates.
		min_dist_tile.x = min_dist_tile.x * prefab_tile.transform.localScale.x;
		min_dist_tile.y = min_dist_tile.y * prefab_tile.transform.localScale.y;

		return min_dist_tile;
	}

} // CLASS END
