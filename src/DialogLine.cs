/*
 * Plain value holding one dialogue entry: a label, the speaker's name and the text to show.
 */
using UnityEngine;

public struct DialogLine
{
	public string label;
	public string speaker;
	public string text;

	public DialogLine(string label, string speaker, string text)
	{
		this.label = label;
		this.speaker = speaker;
		this.text = text;
	}
}
