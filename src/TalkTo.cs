/*
 * Lets the player start a conversation by pressing Return inside this object's trigger. During the
 * conversation the player is paused and each key press advances a line. After the last line the
 * panel hides and the player is unpaused. StartConversation fills the line list from a fixed
 * script chosen by conversation name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TalkTo : MonoBehaviour {

	public GameObject text_panel;
	public Text text_area;
	public Image portrait;
	public Text speaker_name;

	public string conversation_name;

	/// <summary>
	/// Found by the Player tag in Start, so a tagged player must exist when this object starts.
	/// </summary>
	GameObject kitsune;
	Kitsune kitsune_script;

	/// <summary>
	/// Set and cleared by the trigger callbacks; while it is false, Update does nothing, including
	/// advancing a conversation already under way.
	/// </summary>
	bool player_near;
	/// <summary>
	/// Chooses whether Update waits for Return or advances lines.
	/// </summary>
	bool in_conversation;

	int current_line;
	/// <summary>
	/// Rebuilt by each StartConversation call, which clears it and resets current_line to 0.
	/// </summary>
	List<DialogLine> lines;

	void Start()
	{
		kitsune = GameObject.FindGameObjectWithTag("Player");
		kitsune_script = kitsune.GetComponent<Kitsune>();

		lines = new List<DialogLine>();
	}

	/// <summary>
	/// The parameter hides the conversation_name field; Update passes the field's value in.
	/// </summary>
	public void StartConversation(string conversation_name)
	{
		Debug.Log("Setting up.");

		enabled = true;

		lines.Clear();
		current_line = 0;

		// Each case lists lines in display order; index 0 is shown right away and later ones
		// follow key presses.
		switch(conversation_name)
		{
			case "start":
				lines.Add(new DialogLine(string.Empty, "???", "Where am I? This place is cold and dark."));
				lines.Add(new DialogLine(string.Empty, "???", "There's some kind of portal in the distance. I should investigate."));
				lines.Add(new DialogLine(string.Empty, "Tutorial", "WASD or arrow keys to move."));
			break;

			case "attack":
				lines.Add(new DialogLine(string.Empty, "???", "I feel energy in my hands. I could release it in some kind of blast."));
				lines.Add(new DialogLine(string.Empty, "Tutorial", "K to attack."));
			break;

			case "maho":
				lines.Add(new DialogLine(string.Empty, "???", "I can summon a magic orb called the Maho. I get the sense that I shouldn't have this power yet, but I'd better learn it for the challenge ahead."));
				lines.Add(new DialogLine(string.Empty, "Tutorial", "Hold Space to summon the Maho, then steer it with WASD or arrow keys. This orb will heal and expand the land you're standing on, if you fling it at a gate elsewhere that's similar to the one in this void. It won't harm your enemies, though. It'll vanish if it hits almost anything, including these informative lights. So, stand back before trying it."));
				lines.Add(new DialogLine(string.Empty, "???", "Expand and heal the land by flinging this orb at a gate? That sounds important. I don't see any land around here to heal, though."));
			break;

			case "maho_point":
				lines.Add(new DialogLine(string.Empty, "???", "I notice that the Maho vanishes after a few seconds. I wonder what will happen if I hit this swirl of energy with it?"));
			break;

			case "camera":
				lines.Add(new DialogLine(string.Empty, "???", "I remember a technique called the Outward and Inward Eye."));
				lines.Add(new DialogLine(string.Empty, "Tutorial", "Hold - or + to zoom in and out."));
			break;

			case "story":
				// The \n pairs split the story text into paragraphs inside the text area.
				lines.Add(new DialogLine(string.Empty, "Tutorial", "It's said that a village in a dying land was transported to another world, in which they could live peacefully.\n\nOne day, demons assailed the people, and they prayed for aid. A magical fox spirit called a kitsune appeared, with no memory of its origin.\n\nIt not only drove the monsters away, but healed the land that the demons had torn and blighted."));
				lines.Add(new DialogLine(string.Empty, "???", "I suppose I'll hear much more about this later. If I were in that situation, I would try to find out what I was, where the demons came from, and whether I was the people's protector, their god, or something else entirely."));
			break;

			case "gate":
				lines.Add(new DialogLine(string.Empty, "???", "It looks like I can [Enter] this gate."));
				lines.Add(new DialogLine(string.Empty, "Tutorial", "The small world beyond this gate is under attack by demons. To protect it, wait until your 'Dreams' meter increases, then cast the spell 'Iron-Walled World' by pressing 1 or clicking the matching button. This spell needs to be cast four times to form a rectangle around the Gate, then once more at the Gate. If you're hurt by demons, stand at the Gate to heal. Good luck!"));
				lines.Add(new DialogLine(string.Empty, "???", "Cast some kind of spell at four points around a Gate, then again at the Gate, which also can heal me?\n\nI get the sense that I'm missing out on the story so far. Ah, well; this experience should help me prepare for something better."));
			break;

			default:
			break;
		}

		text_panel.SetActive(true);
		SetLine();
	}

	void SetLine()
	{
		Debug.Log("SetLine " + current_line);

		// current_line indexes lines directly, so it must be within range when this runs.
		DialogLine dl = lines[current_line];

		text_area.text = dl.text;
		if (dl.speaker != string.Empty)
		{
			speaker_name.text = dl.speaker;
			speaker_name.gameObject.SetActive(true);
		}
		else
		{
			speaker_name.gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Only the Player tag changes the flag; other colliders entering or leaving are ignored.
		if(other.tag == "Player")
		{
			player_near = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			player_near = false;
		}
	}

	void Update()
	{
		if (player_near == false) return;

		if (in_conversation)
		{
			// The Return press that opened the conversation is handled in the other branch, so
			// this only sees later key presses.
			if (Input.anyKeyDown)
			{
				current_line++;
				Debug.Log("Next line is " + current_line);

				// E.g. with three lines, the third press after the opening moves current_line to 3
				// and ends the conversation.
				if (current_line >= lines.Count)
				{
					Debug.Log("End of conversation.");
					in_conversation = false;
					text_panel.SetActive(false);
					speaker_name.gameObject.SetActive(false);

					// Unpausing here matches the pause made when the conversation started.
					kitsune_script.SetPaused(false);
				}
				else
				{
					SetLine();
				}
			}
		}
		else
		{
			// Return starts a conversation only while the player is inside the trigger and no
			// conversation is running.
			if (Input.GetKeyDown(KeyCode.Return))
			{
				in_conversation = true;

				// The player stays paused for the whole conversation and is unpaused only when the
				// last line has been passed.
				kitsune_script.SetPaused(true);

				StartConversation(conversation_name);
			}
		}
	}
}
