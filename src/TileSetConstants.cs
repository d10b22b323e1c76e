/*
 * Builds a string-keyed lookup of twelve sprites, variants 1 to 3 of grass, desert, forest and
 * mountain, so callers can fetch a sprite by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileSetConstants : MonoBehaviour {
	public Sprite grass1, grass2, grass3;
	public Sprite desert1, desert2, desert3;
	public Sprite forest1, forest2, forest3;
	public Sprite mountain1, mountain2, mountain3;

	public Dictionary<string, Sprite> tile_sprites;

	public void TestFunction() {
		Debug.Log("TSC here. Does grass3 exist? " + tile_sprites.ContainsKey("grass3"));
	}

	/// <summary>
	/// Filling the dictionary in Awake makes it ready before any Start method runs; an unassigned
	/// sprite field is still added, as null.
	/// </summary>
	void Awake () {
		tile_sprites = new Dictionary<string, Sprite>();
		tile_sprites.Add("grass1", grass1);
		tile_sprites.Add("grass2", grass2);
		tile_sprites.Add("grass3", grass3);
		tile_sprites.Add("desert1", desert1);
		tile_sprites.Add("desert2", desert2);
		tile_sprites.Add("desert3", desert3);
		tile_sprites.Add("forest1", forest1);
		tile_sprites.Add("forest2", forest2);
		tile_sprites.Add("forest3", forest3);
		tile_sprites.Add("mountain1", mountain1);
		tile_sprites.Add("mountain2", mountain2);
		tile_sprites.Add("mountain3", mountain3);
	}

	/// <summary>
	/// An unknown name throws KeyNotFoundException rather than returning null.
	/// </summary>
	public Sprite GetSprite(string name) {
		return tile_sprites[name];
	}
}
