// The start's levels: the three scenes that the scripts name, built in code with just the objects,
// names, tags, prefabs and fields that the scripts look up, set before Awake as a scene file would.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
	static readonly string[] CONVERSATIONS = { "start", "attack", "maho", "maho_point", "camera", "story", "gate" };

	public static void Build(string level)
	{
		if (level == "TitleScreen") TitleScreenLevel();
		else if (level == "Testbed") Testbed();
		else if (level == "Overworld") Overworld();
	}

	static void TitleScreenLevel()
	{
		GameObject backdrop = Make("Backdrop", 0, 0, "Untagged");
		backdrop.AddComponent<CFX_Demo_RandomDir>();
		backdrop.AddComponent<CFX_Demo_Translate>();
		backdrop.AddComponent<CFX2_AutoRotate>();
		backdrop.AddComponent<CFX_InspectorHelp>();
		GameObject cam = Make("Main Camera", 0, 0, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = backdrop.transform;
		GameObject popup = Prefab("popup");
		popup.AddComponent<GUIText>();
		popup.AddComponent<Die>();
		TitleScreen title = Make("TitleScreen", 0, 0, "Untagged").AddComponent<TitleScreen>();
		title.gui_skin = new GUISkin("gui_skin");
		title.popup = popup.transform;
	}

	static void Testbed()
	{
		Fox(0, 0);
		GameObject panel = Make("DialoguePanel", 0, -2, "Untagged");
		Text text_area = Child<Text>(panel, "DialogueText");
		Text speaker = Child<Text>(panel, "Speaker");
		panel.SetActive(false);
		for (int i = 0; i < CONVERSATIONS.Length; i++)
		{
			GameObject sign = Make("sign_" + CONVERSATIONS[i], 3 * i, 1, "Untagged");
			Draw(sign, "signpost");
			Box(sign, 2, true);
			TalkTo talk = sign.AddComponent<TalkTo>();
			talk.text_panel = panel;
			talk.text_area = text_area;
			talk.speaker_name = speaker;
			talk.conversation_name = CONVERSATIONS[i];
		}
		GameObject swirl = Make("MahoRegen", 9, -3, "MahoRegen");
		Draw(swirl, "swirl");
		Box(swirl, 1, true);
		swirl.AddComponent<CFX2_AutoRotate>();
		GameObject gate = Make("Gate", 0, -4, "Untagged");
		Draw(gate, "gate");
		Box(gate, 2, true);
		gate.AddComponent<EnterLevel>().level_name = "Overworld";
		Box(Make("Magnet", -6, 0, "Untagged"), 3, true).gameObject.AddComponent<Magnet>();
		Box(Make("PullTarget", -6, -6, "Untagged"), 3, true).gameObject.AddComponent<PullTarget>();
		GameObject cube = Make("EvilCube", -6, 6, "Untagged");
		Draw(cube, "cube");
		cube.AddComponent<Rigidbody2D>();
		Box(cube, 1, true);
		cube.AddComponent<EvilCube>();
	}

	static void Overworld()
	{
		TileSetConstants tsc = Make("TileSetConstants", 0, 0, "Untagged").AddComponent<TileSetConstants>();
		foreach (FieldInfo field in typeof(TileSetConstants).GetFields())
		{
			if (field.FieldType == typeof(Sprite)) field.SetValue(tsc, new Sprite(field.Name));
		}
		GameObject tile = Prefab("Tile");
		tile.tag = "Tile";
		tile.transform.localScale = new Vector3(2, 2, 1);
		tile.AddComponent<TileData>();
		tile.AddComponent<SpriteRenderer>();
		Box(tile, 1, false).enabled = false;

		GameObject gate = Make("Gate", 10, 10, "Gate");
		Draw(gate, "gate");
		Box(gate, 2, true);
		gate.AddComponent<Heal>();
		Kitsune kitsune = Fox(10, 7);
		gate.AddComponent<GrantDreams>().kitsune = kitsune.gameObject;

		TileMap map = Make("TileMap", 0, 0, "Untagged").AddComponent<TileMap>();
		map.prefab_tile = tile;
		map.gate_sensor = gate;
		map.score_display = Make("score", 0, 0, "Untagged").AddComponent<Text>();
		map.fx_death = DeathEffect();
		map.sfx_heal_land = Sfx("sfx_heal_land");
		map.sfx_harm_land = Sfx("sfx_harm_land");

		GameObject story = Make("StoryManager", 0, 0, "Untagged");
		story.AddComponent<AudioSource>();
		GameManager manager = story.AddComponent<GameManager>();
		manager.music_normal = new AudioClip("music_normal");
		manager.music_gameover = new AudioClip("music_gameover");
		manager.music_win = new AudioClip("music_win");
		manager.kitsune = kitsune.gameObject;
		Spells spells = story.AddComponent<Spells>();
		spells.kitsune = kitsune.gameObject;
		spells.barrier_spell = Prefab("barrier");
		Draw(spells.barrier_spell, "barrier");
		manager.b_reset = Button("b_reset", manager.Reset);
		manager.b_reset.SetActive(false);
		spells.bFireball = Button("bFireball", spells.SpellFireball);
		spells.bIronWallWorld = Button("bIronWallWorld", spells.SpellIronWallWorld);

		GameObject demon = Prefab("demon");
		demon.tag = "Foe";
		Draw(demon, "demon");
		Foe foe = demon.AddComponent<Foe>();
		foe.melee_hit = MeleeHit();
		foe.fx_death = DeathEffect();
		demon.AddComponent<Animator>();
		demon.AddComponent<AudioSource>().clip = new AudioClip("demon_death");
		demon.AddComponent<Rigidbody2D>();
		Box(demon, 1, false);
		Make("DemonSpawner", 0, 0, "Untagged").AddComponent<SpawnDemons>().prefab_demon = demon;
	}

	/// <summary>The fox with its meters and prefabs, and the camera that follows it.</summary>
	static Kitsune Fox(float x, float y)
	{
		GameObject fox = Make("Kitsune", x, y, "Player");
		Draw(fox, "kitsune");
		Kitsune kitsune = fox.AddComponent<Kitsune>();
		kitsune.melee_hit = MeleeHit();
		kitsune.fx_heal = Effect("fx_heal", 1);
		kitsune.fx_death = DeathEffect();
		kitsune.spell_fireball = Prefab("fireball");
		Draw(kitsune.spell_fireball, "fireball");
		kitsune.spell_fireball.AddComponent<AttackHit>();
		kitsune.spell_fireball.AddComponent<Rigidbody2D>();
		Box(kitsune.spell_fireball, 1, true);
		kitsune.spell_fireball.AddComponent<DestroySFX>();
		kitsune.maho_prefab = Prefab("maho");
		Draw(kitsune.maho_prefab, "maho");
		kitsune.maho_prefab.AddComponent<Maho>().gate_hit_sfx = Sfx("gate_hit_sfx");
		kitsune.maho_prefab.AddComponent<Rigidbody2D>();
		Box(kitsune.maho_prefab, 0.5f, true);
		kitsune.maho_prefab.AddComponent<AudioSource>().clip = new AudioClip("maho_regen");
		UI_Kitsune ui = fox.AddComponent<UI_Kitsune>();
		ui.life_meter = Make("life", 0, 0, "Untagged").AddComponent<Text>();
		ui.dreams_meter = Make("dreams", 0, 0, "Untagged").AddComponent<Text>();
		fox.AddComponent<Animator>();
		fox.AddComponent<Rigidbody2D>();
		Box(fox, 1, false);

		GameObject cam = Make("Main Camera", x, y, "MainCamera");
		cam.transform.position = new Vector3(x, y, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraTrackHero>().target = fox;
		cam.AddComponent<CameraZoom>();
		return kitsune;
	}

	static GameObject MeleeHit()
	{
		GameObject hit = Effect("melee_hit", 0.3f);
		hit.AddComponent<AttackHit>();
		Box(hit, 1, true);
		return hit;
	}

	/// <summary>Particles that remove themselves when they end.</summary>
	static GameObject Effect(string name, float duration)
	{
		GameObject fx = Prefab(name);
		fx.AddComponent<ParticleSystem>().duration = duration;
		fx.AddComponent<CFX_AutoDestructShuriken>();
		return fx;
	}

	/// <summary>A parent that goes when its burst of particles has gone.</summary>
	static GameObject DeathEffect()
	{
		GameObject fx = Prefab("fx_death");
		fx.AddComponent<CFX_AutodestructWhenNoChildren>();
		fx.AddComponent<CFX_ShurikenThreadFix>();
		Child<ParticleSystem>(fx, "burst").gameObject.AddComponent<CFX_AutoDestructShuriken>();
		return fx;
	}

	static GameObject Sfx(string name)
	{
		GameObject sfx = Prefab(name);
		sfx.AddComponent<DestroySFX>();
		return sfx;
	}

	static GameObject Button(string name, System.Action action)
	{
		GameObject button = Make(name, 0, 0, "Untagged");
		button.AddComponent<UnityEngine.UI.Button>().onClick = action;
		return button;
	}

	static GameObject Make(string name, float x, float y, string tag)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Prefab(string name)
	{
		return Engine.Prefab(new GameObject(name));
	}

	static T Child<T>(GameObject parent, string name) where T : Component, new()
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child.AddComponent<T>();
	}

	static BoxCollider2D Box(GameObject go, float size, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(size, size);
		box.isTrigger = trigger;
		return box;
	}

	static void Draw(GameObject go, string sprite)
	{
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
	}
}
