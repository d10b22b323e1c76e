/*
 * Exercises each game job end to end: every test first loads its own level through Play.Begin,
 * which seeds the random generator with 1 and captures what is printed, then feeds input lines to
 * Program.Run and checks positions, health, dreams, texts, the loaded level and the live objects
 * in Engine.objects. Engine state is shared between tests, which is why each one begins a level
 * afresh and why Play turns off parallel runs for the assembly. Demons come from Play.SpawnDemon,
 * which forces one spawn and then stops spawning, so counts and positions rest only on the fixed
 * seed and the scripted lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One short test for each job, from the level the start builds.</summary>
public class JobTests
{
	[Fact]
	public void TitleScreen_pops_quotes_and_its_buttons_load_the_levels()
	{
		Begin("TitleScreen");
		GameObject popup = null;
		// The popup appears after an uncertain number of runs, so empty runs repeat until it is
		// found, capped at 500 so the loop always ends.
		for (int i = 0; i < 500 && popup == null; i++)
		{
			Run("");
			popup = GameObject.Find("popup(Clone)");
		}
		Assert.NotEmpty(popup.GetComponent<GUIText>().text);
		Run("150");
		Assert.DoesNotContain(popup, Engine.objects);
		// A button is pressed by a click line that names its object, here a name containing
		// spaces.
		Run("click Latest Prototype");
		Assert.Equal("Overworld", Engine.loaded_level);
		// The click has left the title screen, so it is loaded again before the second button.
		Begin("TitleScreen");
		Run("click Game Mechanics Testbed");
		Assert.Equal("Testbed", Engine.loaded_level);
	}

	[Fact]
	public void Walking_moves_whole_units_and_turns_the_fox()
	{
		Begin("Testbed");
		Run("4 d");
		// The second run carries no key, so the position read afterwards is where the step ended,
		// at (1,0) and facing right.
		Run("10");
		Assert.Equal(new Vector2(1, 0), (Vector2)Fox.transform.position);
		Assert.Equal(new Vector2(1, 0), Fox.facing);
		// Turning down from (1,0) changes facing to (0,-1) while x stays, giving (1,-1).
		Run("7 s");
		Run("10");
		Assert.Equal(new Vector2(1, -1), (Vector2)Fox.transform.position);
		Assert.Equal(new Vector2(0, -1), Fox.facing);
		// The output of the l line is expected to contain the facing (0,-1), not the position.
		Assert.Contains("(0.0, -1.0)", Run("l"));
	}

	[Fact]
	public void Melee_hurts_the_demon_ahead_and_the_demon_hurts_the_fox()
	{
		Begin("Overworld");
		Foe demon = SpawnDemon();
		// The fox is set 0.9 to the right of the demon and turned left, so the demon is just ahead
		// for the melee.
		Fox.transform.position = demon.transform.position + new Vector3(0.9f, 0, 0);
		Fox.facing = new Vector2(-1, 0);
		Run("k");
		Run("");
		Assert.Equal(5, demon.health);
		Assert.True(Fox.movement_delay > 0);
		// Left beside the demon for 100 more runs, the fox drops from its maximum 12 to 8.
		Run("100");
		Assert.Equal(8, Fox.health);
	}

	[Fact]
	public void Maho_flung_at_the_gate_heals_the_land()
	{
		Begin("Overworld");
		TileMap map = Find<TileMap>("TileMap");
		// Harmony sums every tile, so a higher total after the throw shows the orb reached the
		// gate and healed the land.
		int before = TileWorldTests.Harmony(map);
		string printed = Run("25 space w");
		Assert.Contains("hit!", printed);
		Run("300");
		Assert.True(TileWorldTests.Harmony(map) > before);
	}

	[Fact]
	public void Maho_lasts_two_seconds_unless_renewed_and_ends_on_touching_other_things()
	{
		Begin("Testbed");
		Run("14 s");
		Run("10");
		Run("space");
		GameObject orb = GameObject.Find("maho(Clone)");
		// With its velocity zeroed the orb stays put, so only time and touches decide how long it
		// lasts.
		orb.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		Run("80 space");
		Assert.Contains(orb, Engine.objects);
		// Placed on MahoRegen, the orb outlives the 80 runs it survived untouched and is still
		// present 140 runs after the throw; the next 45 runs end it.
		orb.transform.position = GameObject.Find("MahoRegen").transform.position;
		Run("60 space");
		Assert.Contains(orb, Engine.objects);
		Run("45 space");
		Assert.DoesNotContain(orb, Engine.objects);
		GameObject next = GameObject.Find("maho(Clone)");
		// A fresh orb set on the sign is removed on the very next run.
		next.transform.position = GameObject.Find("sign_maho").transform.position;
		Run("space");
		Assert.DoesNotContain(next, Engine.objects);
	}

	[Fact]
	public void The_gate_grants_dreams_and_heals_the_fox_standing_in_it()
	{
		Begin("Overworld");
		// Walking north 20 runs and waiting 150 inside the gate brings health to 12 and grants one
		// dream, and both show in the UI texts.
		Run("20 w");
		Run("150");
		Assert.Equal(12, Fox.health);
		Assert.Equal(1, Fox.dreams);
		Assert.Equal("Life: 12/12", Find<Text>("life").text);
		Assert.Equal("Dreams: 1", Find<Text>("dreams").text);
	}

	[Fact]
	public void Fireball_costs_two_dreams_and_flies_along_facing()
	{
		Begin("Overworld");
		// Three dreams less the cost of two leaves one.
		Fox.dreams = 3;
		// Facing right first makes the fireball fly along +x, ahead of the fox.
		Run("7 d");
		Run("click bFireball");
		Assert.Equal(1, Fox.dreams);
		AttackHit fireball = Find<AttackHit>("fireball(Clone)");
		Assert.Equal(10, fireball.attack_power);
		Assert.Equal("fire", fireball.damage_type);
		Run("20");
		Assert.True(fireball.transform.position.x > Fox.transform.position.x + 1);
		Assert.Null(GameObject.Find("bFireball"));
		Run("150");
		// After 150 more runs the fireball has removed itself.
		Assert.Null(GameObject.Find("fireball(Clone)"));
	}

	[Fact]
	public void Iron_walls_at_the_corners_around_the_gate_win()
	{
		Begin("Overworld");
		// The spawner is paused so no demons join the walk, and 25 dreams pay for the casts.
		Find<SpawnDemons>("DemonSpawner").SetPaused(true);
		Fox.dreams = 25;
		string printed = "";
		// The route walks round the corners about the gate, casting with each "1"; an empty run
		// follows every line and its output is kept too.
		foreach (string line in new[] { "7 w", "13 a", "1", "27 d", "1", "27 w", "1", "27 a", "1", "13 d", "13 s", "1" })
		{
			printed += Run(line) + Run("");
		}
		Assert.Contains("Win!", printed);
		Assert.Contains("play music_win", printed);
		Assert.Contains("Score: 54", printed);
		Assert.Equal("You win!", Find<Text>("dreams").text);
		Assert.Equal(0, Find<TileMap>("TileMap").GetTileHarmony(new Vector2(0, 0)));
		Assert.NotNull(GameObject.Find("b_reset"));
		Assert.False(Find<Spells>("StoryManager").enabled);
		// Ten more runs leave the score text at 54, so it holds after the win.
		Run("10");
		Assert.Equal("Score: 54", Find<Text>("score").text);
	}

	[Fact]
	public void Demons_spawn_on_void_desecrate_and_leave_the_spawner_when_killed()
	{
		Begin("Overworld");
		TileMap map = Find<TileMap>("TileMap");
		Foe demon = SpawnDemon();
		Assert.Equal(0, map.GetTileHarmony(demon.GetTileCoords()));
		int before = TileWorldTests.Harmony(map);
		// Left standing for 500 runs, the demon lowers the total harmony.
		Run("500");
		Assert.True(TileWorldTests.Harmony(map) < before);
		// A second demon is spawned before the first dies, so the spawner keeps exactly one child
		// afterwards.
		SpawnDemon();
		// Capture keeps the death sound that TakeDamage prints itself, outside any Run.
		string printed = Capture(() => demon.TakeDamage(10));
		Run("");
		Assert.Contains("play demon_death", printed);
		Assert.NotNull(GameObject.Find("fx_death(Clone)"));
		Transform spawner = GameObject.Find("DemonSpawner").transform;
		Assert.Equal(1, spawner.childCount);
		// The 152 runs of this spawn are long enough for the death effect to remove itself.
		SpawnDemon();
		Assert.Equal(2, spawner.childCount);
		Assert.Null(GameObject.Find("fx_death(Clone)"));
	}

	[Fact]
	public void Game_over_when_the_fox_falls_and_reset_returns_to_the_title()
	{
		Begin("Overworld");
		Foe demon = SpawnDemon();
		// With 2 health and the fox 0.5 from the demon, 120 runs are enough for the demon to
		// finish it.
		Fox.health = 2;
		Fox.transform.position = demon.transform.position + new Vector3(0.5f, 0, 0);
		string printed = Run("120");
		Assert.Contains("play music_gameover", printed);
		Assert.Equal("~ Game Over. ~", Find<Text>("dreams").text);
		Assert.Null(GameObject.Find("Kitsune"));
		Assert.Null(GameObject.Find("Gate"));
		Assert.False(Find<CameraTrackHero>("Main Camera").enabled);
		Run("click b_reset");
		Assert.Equal("TitleScreen", Engine.loaded_level);
	}

	[Fact]
	public void The_camera_follows_and_zooms()
	{
		Begin("Testbed");
		Run("14 d");
		// After 14 runs right and 20 to settle, the camera sits at (2,0), following the fox.
		Run("20");
		Camera cam = Find<Camera>("Main Camera");
		Assert.Equal(new Vector2(2, 0), (Vector2)cam.transform.position);
		// Holding - for 60 runs zooms out to size 16, and = for 60 runs zooms in to size 4.
		Run("60 -");
		Assert.Equal(16, cam.orthographicSize);
		Run("60 =");
		Assert.Equal(4, cam.orthographicSize);
	}

	[Fact]
	public void A_signpost_talks_line_by_line_and_holds_the_fox_until_the_end()
	{
		Begin("Testbed");
		// Return beside the sign opens the dialogue at its first line; d then advances the text
		// instead of moving the fox, which stays at (0,0).
		Run("return");
		Text text = Find<Text>("DialogueText");
		Assert.Equal("Where am I? This place is cold and dark.", text.text);
		Run("d");
		Assert.StartsWith("There's some kind of portal", text.text);
		Assert.Equal(new Vector2(0, 0), (Vector2)Fox.transform.position);
		// Alternating empty and return runs step through the rest until the panel closes, after
		// which walking right works again.
		Run("");
		Run("return");
		Run("");
		Run("return");
		Assert.Null(GameObject.Find("DialoguePanel"));
		Run("7 d");
		Assert.True(Fox.transform.position.x > 0.5f);
	}

	[Fact]
	public void Return_in_the_testbed_gate_enters_the_world()
	{
		Begin("Testbed");
		// Walking south 27 runs puts the fox inside the testbed's gate, where return loads the
		// Overworld.
		Run("27 s");
		Run("10");
		Run("return");
		Assert.Equal("Overworld", Engine.loaded_level);
	}

	[Fact]
	public void Testbed_fields_draw_pull_and_the_cube_drifts_until_touched()
	{
		Begin("Testbed");
		Transform cube = GameObject.Find("EvilCube").transform;
		// After 34 runs left and 40 to settle, the fox ends at x = -6 to two decimals.
		Run("34 a");
		Run("40");
		Assert.Equal(-6, Fox.transform.position.x, 2);
		// At (-5,-6) the fox picks up negative x velocity without any input.
		Fox.transform.position = new Vector3(-5, -6, 0);
		Run("10");
		Assert.True(Fox.rigidbody2D.velocity.x < 0);
		// Walking right leaves the velocity at zero; by then the cube has drifted from (-6,6) and
		// turned.
		Run("30 d");
		Assert.Equal(new Vector2(0, 0), Fox.rigidbody2D.velocity);
		Assert.NotEqual(new Vector2(-6, 6), (Vector2)cube.position);
		Assert.NotEqual(Quaternion.identity, cube.rotation);
		// Putting the fox on the cube removes the cube within ten runs.
		Fox.transform.position = cube.position;
		Run("10");
		Assert.Null(GameObject.Find("EvilCube"));
	}

	[Fact]
	public void Effects_move_what_they_sit_on_and_remove_themselves()
	{
		// On the title screen, ten runs move both the backdrop and the camera.
		Begin("TitleScreen");
		Vector3 backdrop = GameObject.Find("Backdrop").transform.position;
		Vector3 cam = GameObject.Find("Main Camera").transform.position;
		Run("10");
		Assert.NotEqual(backdrop, GameObject.Find("Backdrop").transform.position);
		Assert.NotEqual(cam, GameObject.Find("Main Camera").transform.position);
		Begin("Overworld");
		// Standing in the gate shows a heal effect and a melee shows a hit effect; 100 runs later
		// both have removed themselves.
		Run("20 w");
		Run("15");
		Assert.NotNull(GameObject.Find("fx_heal(Clone)"));
		Run("k");
		Run("");
		Assert.NotNull(GameObject.Find("melee_hit(Clone)"));
		Run("100");
		Assert.Null(GameObject.Find("melee_hit(Clone)"));
		Assert.Null(GameObject.Find("fx_heal(Clone)"));
	}

	[Fact]
	public void Music_plays_when_the_world_starts()
	{
		// Begin returns everything printed while loading, so the music line shows up there.
		Assert.Contains("play music_normal", Begin("Overworld"));
	}
}
