/*
 * Applies attack_power to a Character that enters this trigger, but only across sides:
 * Player-owned hits damage Foe-tagged targets, and Foe-owned hits damage Player-tagged ones.
 */
using UnityEngine;

public class AttackHit : MonoBehaviour
{
	public string owner_tag;
	public int    attack_power = 1;
	public string damage_type = string.Empty;

	void OnTriggerEnter2D(Collider2D other)
	{
		if ((other.tag == "Foe") && (owner_tag == "Player"))
		{
			Character character = other.GetComponent<Character>();
			character.TakeDamage(attack_power);
		}
		else if ((other.tag == "Player") && (owner_tag == "Foe"))
		{
			Character character = other.GetComponent<Character>();
			character.TakeDamage(attack_power);
		}
	}
}
