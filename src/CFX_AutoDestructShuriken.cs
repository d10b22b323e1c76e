/*
 * After enabling, checks the particle system every half second and, once it and its children have
 * finished, deactivates or destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
	
	public bool OnlyDeactivate;

	void OnEnable() {
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive() {
		ParticleSystem ps = GetComponent<ParticleSystem>();
		while (ps != null) {
			yield return new WaitForSeconds(0.5f);				
			if(!ps.IsAlive(true)) {
				if(OnlyDeactivate) {
					this.gameObject.SetActive(false);
				} else {
					GameObject.Destroy(this.gameObject);
				}	
				break;
			}
		}
	}	
}
