// Plain stand-in for the Unity engine's UI, not the engine: a text prints itself when it changes,
// and a button runs its action when the start's `click` names its object.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string shown;

		public string text
		{
			get { return shown; }
			set
			{
				if (value == shown) return;
				shown = value;
				Console.WriteLine(name + ": " + value);
			}
		}
	}

	public class Image : Behaviour
	{
	}

	public class Button : Behaviour
	{
		public Action onClick;
	}
}
