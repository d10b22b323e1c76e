/*
 * Maps terrain and structure names to sprites assigned in the Inspector, so other code can fetch a
 * sprite by name. Start fills two tables, one for terrain and one for structures, and GetTile and
 * GetStructure read from them. Those lookups therefore work only after Start has run.
 */
using UnityEngine;
using System.Collections;

public class TilesetConstants : MonoBehaviour {
	
	public Sprite grass;
	public Sprite grass1;
	public Sprite grass2;
	public Sprite forest;
	public Sprite forest1;
	public Sprite forest2;
	public Sprite dirt;
	public Sprite dirt1;
	public Sprite dirt2;
	public Sprite mountain;
	public Sprite mountain1;
	public Sprite mountain2;
	public Sprite desert;
	public Sprite desert1;
	public Sprite desert2;
	public Sprite water;
	public Sprite water1;
	public Sprite water2;
	public Sprite gate;
	public Sprite town;
	public GUISkin skin;
	
	/// <summary>
	/// Keys are the lowercase names added in Start. Only the base sprites are registered, not the
	/// numbered variants.
	/// </summary>
	protected Hashtable terrain_sprites;
	protected Hashtable structure_sprites;
	
	// Use this for initialization
	void Start () {
		terrain_sprites = new Hashtable ();
		terrain_sprites.Add("grass",grass);
		terrain_sprites.Add("forest",forest);
		terrain_sprites.Add("dirt",dirt);
		terrain_sprites.Add("mountain", mountain);
		terrain_sprites.Add("desert",desert);
		terrain_sprites.Add("water",water);
		
		structure_sprites = new Hashtable ();
		structure_sprites.Add("gate",gate);
		structure_sprites.Add("town",town);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// An unknown name returns null, because the Hashtable indexer yields null for a missing key.
	/// Calling this before Start throws, since the table is still null.
	/// </summary>
	public Sprite GetTile(string name) {
		return terrain_sprites[name] as Sprite;
	}
	
	/// <summary>
	/// Works like GetTile but reads the structure table, which holds only "gate" and "town".
	/// </summary>
	public Sprite GetStructure(string name) {
		return structure_sprites[name] as Sprite;
	}
}
