using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the Kitsune's life and dreams every frame until the game is won or lost.
/// </summary>
public class UI_Kitsune : MonoBehaviour {

	Kitsune owner;
	public Text life_meter;
	public Text dreams_meter;

	// Use this for initialization
	void Start () {
		owner = GetComponent<Kitsune>();
	}
	
	// Update is called once per frame
	void Update () {
		life_meter.text = "Life: " + owner.health + "/" + owner.health_max;
		dreams_meter.text = "Dreams: " + owner.dreams;
	}

	public void YouWin() {
		Debug.Log("UIK here.");
		life_meter.text = "This world's people are safe!";
		dreams_meter.text = "You win!";
		// Turning the component off stops Update from overwriting the win message.
		this.enabled = false;
	}

	public void GameOver() {
		life_meter.text = "This world's fate is sealed...";
		dreams_meter.text = "~ Game Over. ~";
		// As on a win, Update must not overwrite the message with the meters again.
		this.enabled = false;
	}
}
