/*
 * Keeps at most two demons alive. After each spawn it waits delay_max seconds, then rolls every
 * frame and picks a random tile on a 10 by 10 grid whose harmony is below 1. Spawned demons are
 * parented to this object and tracked, so SetPaused reaches them and NotifyDemonWasKilled frees a
 * slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnDemons : MonoBehaviour {

	public GameObject prefab_demon;

	List<GameObject> pandemonium;
	TileMap tilemap;

	bool paused;

	float delay = 3;
	public float delay_max = 3;

	public float spawn_chance = 0.1f;

	void Start()
	{
		pandemonium = new List<GameObject>();
		tilemap = GameObject.Find("TileMap").GetComponent<TileMap>();
	}

	void Update()
	{
		if (paused) return;

		if (delay > float.Epsilon)
		{
			delay -= Time.deltaTime;
			return;
		}

		if (pandemonium.Count < 2)
		{
			// roll the dice here.
			if (Random.value > spawn_chance * Time.deltaTime)
			{
				return;
			}

			// now find a valid spawn coord; give up if we can't find one.
			Vector2 v2;
			int checks = 0;
			// After eleven failed picks the frame is abandoned, and the next frame tries again.
			while (true)
			{
				// Integer Random.Range excludes the upper bound, so indices run from 0 to 9.
				v2 = new Vector2(Random.Range(0,10), Random.Range(0,10));
				if (tilemap.GetTileHarmony(v2) < 1)
				{
					// Tile indices become world units through the tile prefab's scale, e.g. index
					// (3,4) with scale 2 gives (6,8).
					v2.x = v2.x * tilemap.prefab_tile.transform.localScale.x;
					v2.y = v2.y * tilemap.prefab_tile.transform.localScale.y;
					break;
				}

				checks++;
				if (checks > 10)
				{
					return;
				}
			}

			GameObject demon = Instantiate(prefab_demon, v2, transform.rotation) as GameObject;
			demon.transform.SetParent(transform);
			demon.GetComponent<Animator>().SetInteger("direction", 3);
			pandemonium.Add(demon);
			delay = delay_max;
		}
	}

	public void SetPaused(bool pause)
	{
		Debug.Log("Pausing DemonSpawner.");

		paused = pause;
		foreach(GameObject demon in pandemonium)
		{
			demon.GetComponent<Foe>().SetPaused(pause);
		}
	}

	public void NotifyDemonWasKilled(GameObject demon)
	{
		pandemonium.Remove(demon);
	}
}
