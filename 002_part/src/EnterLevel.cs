using UnityEngine;

public class EnterLevel : MonoBehaviour
{
	public string level_name;

	/// <summary>
	/// Return loads the level only while something stays inside this trigger.
	/// </summary>
	void OnTriggerStay2D()
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
			Application.LoadLevel(level_name);
		}
	}
}
