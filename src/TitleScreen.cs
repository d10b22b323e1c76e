/*
 * Runs the title screen. Update now and then spawns a cyan popup showing a random quote, and OnGUI
 * draws two buttons that each load a scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleScreen : MonoBehaviour {
	
	public GUISkin gui_skin;
	public Transform popup;
	protected readonly List<string> QUOTES = new List<string> {
		"Brutus, you are asleep!",
		"You dare call us demons?",
		"Why do you value this 'existence'?",
		"I never asked for your help!",
		"Can there be peace with them?",
		"Keep pushing and you'll wreck everything!",
		"You're gambling with our souls.",
		"That feeling of carving worlds!",
		"The Nightmares grow impatient.",
		"All we ask is a token.",
		"Let me give you a mighty dream!",
		"I remember my homeland's end...",
		"You think you can shred this world?",
		"Forge that thought into a blade.",
		"The land itself listens to you.",
		"The Gateless Gate is our last hope.",
		"If it's just void, why does it hate us?",
		"I must stand there, at the world's edge...",
		"Was I ever human? I don't remember.",
		"Their footsteps turn sunshine into murk.",
		"No normal blade can touch me, and vice versa.",
		"Can we abide this void at our doorstep?",
	};
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The integer overload excludes the upper bound, so this yields 0 to 98. That gives about
		// a 1 in 99 chance per frame of spawning a popup.
		if (Random.Range(0,99) == 0) {
			var str = QUOTES[Random.Range(0,QUOTES.Count)];
			// These are viewport-normalized coordinates. x is capped at 0.7 to keep text on
			// screen, and y falls in the lower quarter.
			var pos = new Vector3(Mathf.Min(Random.value,0.7f),Random.value/4);
			var txt = (Transform)Instantiate(popup, pos, Quaternion.identity);
			txt.guiText.text = str;
			txt.guiText.color = Color.cyan;
		}
	}
	
	public void OnGUI() {
		GUI.skin = gui_skin;
		// The rects are fixed pixel positions, so they do not scale with screen size.
		if (GUI.Button(new Rect(300,400,200,50),"Latest Prototype")) {
			Application.LoadLevel("Overworld");
		}
		if (GUI.Button(new Rect(500,400,200,50),"Game Mechanics Testbed")) {
			Application.LoadLevel("Testbed");
		}
	}
}
