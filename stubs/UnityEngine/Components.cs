// Plain stand-in for the Unity engine, not the engine: the components, input, time, log and GUI the
// scripts call. Sprites, clips and skins are blank named placeholders; sound and text go to
// standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class GUISkin : Object
	{
		public GUISkin(string name) { this.name = name; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("play " + (clip == null ? name : clip.name));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("play " + clip.name);
		}
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, int> parameters;

		public void SetInteger(string parameter, int value)
		{
			if (parameters == null) parameters = new Dictionary<string, int>();
			parameters[parameter] = value;
		}

		public void SetTrigger(string parameter)
		{
			SetInteger(parameter, 1);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce(Vector2 force)
		{
			velocity = velocity + force * (Time.deltaTime / mass);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>Plays on awake and is alive for its duration; nothing is drawn.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool enableEmission = true;
		float played_at;

		void Awake()
		{
			played_at = Time.time;
		}

		public void Play(bool with_children)
		{
			foreach (ParticleSystem ps in with_children ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				ps.played_at = Time.time;
			}
		}

		public bool IsAlive(bool with_children)
		{
			foreach (ParticleSystem ps in with_children ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				if (Time.time - ps.played_at < ps.duration) return true;
			}
			return false;
		}
	}

	public class GUIText : UI.Text
	{
		public Color color;
	}

	public static class GUI
	{
		public static GUISkin skin;

		/// <summary>Pressed in the frame whose click names its label.</summary>
		public static bool Button(Rect position, string text)
		{
			return text == Engine.click;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Return, K, L, Minus, Equals }

	/// <summary>The keys held in this frame and the one before, by the engine's key names.</summary>
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> previous = new HashSet<string>();

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(string name) { return held.Contains(name) && !previous.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool anyKeyDown { get { return !previous.IsSupersetOf(held); } }

		public static float GetAxisRaw(string axis)
		{
			bool h = axis == "Horizontal";
			return (GetKey(h ? "d" : "w") || GetKey(h ? "right" : "up") ? 1 : 0)
				- (GetKey(h ? "a" : "s") || GetKey(h ? "left" : "down") ? 1 : 0);
		}

		static string Name(KeyCode key)
		{
			return key == KeyCode.Minus ? "-" : key == KeyCode.Equals ? "=" : key.ToString().ToLowerInvariant();
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * deltaTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.level_to_load = name; }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class ContextMenu : Attribute
	{
		public ContextMenu(string item) { }
	}
}
