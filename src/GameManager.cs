/*
 * Plays music_normal at start, and on NotifyGameOver switches to the win or game-over clip, pauses
 * the spawner and shows the reset button; Reset loads the title screen, and the music flag gates
 * both Play calls.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public AudioClip music_normal;
	public AudioClip music_gameover;
	public AudioClip music_win;
	public bool music = true;

	public GameObject kitsune;

	public GameObject b_reset;

	void Start() {
		audio.clip = music_normal;
		if (music) {
			audio.Play();
		}
	}

	void Update()
	{	
	}


	public void Reset()
	{
		Application.LoadLevel("TitleScreen");
	}

	public void NotifyGameOver(bool win)
	{
		// A win pauses the hero and turns off the gate's dream and heal components, while a loss
		// stops camera tracking and hides the gate.
		if (win) 
		{
			audio.clip = music_win;
			kitsune.GetComponent<Kitsune>().SetPaused(true);
			GameObject teleporter = GameObject.FindGameObjectWithTag("Gate");
			teleporter.GetComponent<GrantDreams>().enabled = false;
			teleporter.GetComponent<Heal>().enabled = false;
		}
		else 
		{
			audio.clip = music_gameover;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraTrackHero>().enabled = false;
			GameObject.FindGameObjectWithTag("Gate").SetActive(false);
		}
		GameObject.Find ("DemonSpawner").GetComponent<SpawnDemons> ().SetPaused (true);
		b_reset.SetActive(true);
		if (music) {
			audio.Play();
		}
	}
}
