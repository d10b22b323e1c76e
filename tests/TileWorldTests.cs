/*
 * Checks the tile world the Overworld builds: each tile's harmony and look, demon targeting,
 * damage and healing, spell costs and where iron walls count. Harmony sums the map's tile values
 * over the whole world and is also used by JobTests to measure healing and desecration. CastAt and
 * CountBarriers let the wall test cast at exact positions and count the walls in Engine.objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The tile world, and the rules that the spells, fights and dreams rest on.</summary>
public class TileWorldTests
{
	/// <summary>
	/// Reads GetTileHarmony for every tile coordinate from (0,0) up to WORLD_SIZE_X by
	/// WORLD_SIZE_Y; the total matches the score text shown at the start.
	/// </summary>
	public static int Harmony(TileMap map)
	{
		int sum = 0;
		for (int x = 0; x < TileMap.WORLD_SIZE_X; x++)
		{
			for (int y = 0; y < TileMap.WORLD_SIZE_Y; y++) sum += map.GetTileHarmony(new Vector2(x, y));
		}
		return sum;
	}

	[Fact]
	public void Harmony_falls_with_distance_from_the_gate_and_void_tiles_are_solid_and_hidden()
	{
		Begin("Overworld");
		TileMap map = Find<TileMap>("TileMap");
		Assert.Equal(121, map.transform.childCount);
		foreach (TileData tile in map.GetComponentsInChildren<TileData>())
		{
			Vector3 p = tile.transform.position;
			// Tiles sit 2 world units apart, so halving gives tile coordinates with the gate at
			// (5,5); a tile at (4,6) is 2 away and gets 3, one at (5,9) is 4 away and gets 1, and
			// one 5 or more away is void.
			int distance = Mathf.Abs((int)p.x / 2 - 5) + Mathf.Abs((int)p.y / 2 - 5);
			Assert.Equal(distance < 3 ? 3 : distance < 5 ? 5 - distance : 0, tile.harmony);
			Assert.Equal(tile.harmony == 0, tile.GetComponent<BoxCollider2D>().enabled);
			Assert.Equal(tile.harmony != 0, tile.GetComponent<SpriteRenderer>().enabled);
			// Sprite names join terrain and harmony, and void tiles use the harmony-1 sprite.
			Assert.Equal(tile.terrain + Mathf.Max(1, tile.harmony), tile.GetComponent<SpriteRenderer>().sprite.name);
		}
		Assert.Equal("Score: " + Harmony(map), Find<Text>("score").text);
	}

	[Fact]
	public void Demons_walk_to_the_nearest_tile_with_fewer_than_three_living_neighbours()
	{
		Begin("Overworld");
		TileMap map = Find<TileMap>("TileMap");
		map.HarmTile(new Vector2(5, 3), 3);
		Run("");
		// (5,2), one tile away, keeps three living neighbours; (4,2) and (6,2) tie, and the first scanned wins.
		Assert.Equal(new Vector2(8, 4), map.FindNearbyVulnerableTile(new Vector2(5, 3)));
	}

	[Fact]
	public void Damage_less_defense_and_heal_up_to_the_maximum()
	{
		Begin("Testbed");
		Fox.damage_reduction_defense = 1;
		Fox.TakeDamage(3);
		Assert.Equal(8, Fox.health);
		// Healing 10 stops at the maximum of 12.
		Fox.Heal(10);
		Assert.Equal(12, Fox.health);
	}

	[Fact]
	public void Spells_are_refused_above_the_dreams_held()
	{
		Begin("Overworld");
		// Four dreams fall short of the cast's price, so pressing 1 spends nothing and creates no
		// wall.
		Fox.dreams = 4;
		Run("1");
		Assert.Equal(4, Fox.dreams);
		Assert.Null(GameObject.Find("barrier(Clone)"));
		Assert.Null(GameObject.Find("bIronWallWorld"));
	}

	static void CastAt(float x, float y)
	{
		// Sets the fox exactly, casts with 1, then runs once more with no key.
		Fox.transform.position = new Vector3(x, y, 0);
		Run("1");
		Run("");
	}

	[Fact]
	public void Iron_walls_keep_four_win_only_around_the_gate_and_fall_with_their_tile()
	{
		Begin("Overworld");
		Find<SpawnDemons>("DemonSpawner").SetPaused(true);
		Fox.dreams = 100;
		// Of five casts along y = 2, four walls remain, and the first one found stands at x = 4.
		foreach (float x in new float[] { 2, 4, 6, 8, 16 }) CastAt(x, 2);
		Assert.Equal(4, CountBarriers());
		Assert.Equal(4, GameObject.Find("barrier(Clone)").transform.position.x);

		Begin("Overworld");
		Find<SpawnDemons>("DemonSpawner").SetPaused(true);
		Fox.dreams = 100;
		// Walls at the four corners around the gate, which is world (10,10); a cast at the centre
		// doesn't win, and one at (11,9) still leaves four walls.
		foreach (float[] at in new[] { new float[] { 10, 8 }, new float[] { 14, 8 }, new float[] { 10, 12 }, new float[] { 14, 12 } }) CastAt(at[0], at[1]);
		CastAt(10, 10);
		Assert.True(Find<Spells>("StoryManager").enabled);
		CastAt(11, 9);
		Assert.Equal(4, CountBarriers());
		Assert.True(Find<Spells>("StoryManager").enabled);

		// Tile (7,6) is world (14,12), so harming it takes that corner's wall down and leaves
		// three.
		Find<TileMap>("TileMap").HarmTile(new Vector2(7, 6), 3);
		Run("");
		Assert.Equal(3, CountBarriers());
	}

	static int CountBarriers()
	{
		return Engine.objects.FindAll(go => go.name == "barrier(Clone)").Count;
	}
}
