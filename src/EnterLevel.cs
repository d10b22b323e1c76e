using UnityEngine;

public class EnterLevel : MonoBehaviour
{
	public string level_name;
	bool inside;

	/// <summary>
	/// Return loads the level only while something stays inside this trigger.
	/// </summary>
	void OnTriggerStay2D()
	{
		inside = true;
	}

	void OnTriggerExit2D()
	{
		inside = false;
	}

	// The key is read once a frame here, as physics steps may miss or repeat a press.
	void Update()
	{
		if (inside && Input.GetKeyDown(KeyCode.Return))
		{
			Application.LoadLevel(level_name);
		}
	}
}
