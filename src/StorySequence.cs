/*
 * Shows a fixed conversation in the text panel, chosen by conversation_name: "start" gives one set
 * of lines and any other name gives the second set. SetUp fills the lines and shows the first one.
 * Each key press then advances a line, and past the last line the panel and speaker name hide and
 * the component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StorySequence : MonoBehaviour {

	public GameObject text_panel;
	public Text text_area;
	public Image portrait;
	public Text speaker_name;

	public bool called_by_talkto;

	List<DialogLine> lines;
	public int current_line;

	public string conversation_name;

	void Awake () 
	{
		lines = new List<DialogLine>();
	}
		
	public void SetUp()
	{
		Debug.Log("Setting up.");

		// Re-enabling lets Update advance lines again after a previous conversation turned the
		// component off.
		enabled = true;

		lines.Clear();
		current_line = 0;

		if (conversation_name == "start")
		{
			lines.Add(new DialogLine(string.Empty, "???", "Where am I? This place is cold and dark."));
			lines.Add(new DialogLine(string.Empty, "???", "There's some kind of portal here. I should investigate."));
			lines.Add(new DialogLine(string.Empty, "Tutorial", "WASD or arrow keys to move."));
		}
		else
		{
			lines.Add(new DialogLine(string.Empty, "???", "I feel energy in my hands. I could release it in some kind of blast."));
			lines.Add(new DialogLine(string.Empty, "Tutorial", string.Empty));
			lines.Add(new DialogLine(string.Empty, string.Empty, string.Empty));
		}

		text_panel.SetActive(true);
		SetLine();

		// With called_by_talkto, current_line becomes -1 after the first line is shown, so the
		// next key press lands on index 0 and shows it again.
		if (called_by_talkto)
		{
			current_line = -1;
		}
	}

	void SetLine()
	{
		Debug.Log("SetLine " + current_line);

		DialogLine dl = lines[current_line];
		
		text_area.text = dl.text;
		// An empty speaker hides the name label instead of showing a blank one.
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

	void Update () 
	{
		if (Input.anyKeyDown)
		{
			current_line++;
			Debug.Log("Next line is " + current_line);
			
			// E.g. with three lines, the press that reaches index 3 closes the panel.
			if (current_line >= lines.Count)
			{
				Debug.Log("End of conversation.");

				text_panel.SetActive(false);
				speaker_name.gameObject.SetActive(false);
				
				enabled = false;
			}
			else
			{
				SetLine();
			}
		}
	}
}
/// <summary>
/// Has the same three fields and constructor as DialogLine.
/// </summary>
public struct DialogLineOLD
{
	//  dialogue sequence: [label], [speaker], [text].
	public string label;
	public string speaker;
	public string text;

	public DialogLineOLD(string label, string speaker, string text)
	{
		this.label = label;
		this.speaker = speaker;
		this.text = text;
	}
}
