/*
 * Emits a car's ground trail only while it moves faster than 10 units per second within 100 units
 * of the Player-tagged object; speed is sampled in the physics step and read each frame.
 */
using UnityEngine;

[System.Serializable]
public class EfectosMonoplazaIA : MonoBehaviour {
	
	private ParticleSystem estela_tierra;
	public GameObject objeto_estela_tierra;
	private float velocidad_rigidbody;
	private GameObject player;
	public bool desactivar_estela_humo;
	
	public virtual void  Awake (){
		estela_tierra = (ParticleSystem)objeto_estela_tierra.GetComponent(typeof(ParticleSystem));
		player = GameObject.FindGameObjectWithTag ("Player");
		
		if (desactivar_estela_humo) {
			objeto_estela_tierra.SetActive (false);
			// With the component disabled, Update never runs, so the trail stays off.
			this.enabled = false;
		}
	}
	
	public virtual void FixedUpdate () {
		
		velocidad_rigidbody = rigidbody.velocity.magnitude;
	}
	
	public virtual void  Update (){
		
		if (objeto_estela_tierra.activeSelf) {
			if (velocidad_rigidbody >  10 && Vector3.Distance (transform.position, player.transform.position) < 100 ) {
				estela_tierra.enableEmission = true;
				// Particles start at the body's speed, e.g. 25 for 25 units per second.
				estela_tierra.startSpeed = velocidad_rigidbody;
			} else {
				estela_tierra.enableEmission = false;
			}
		}
	}	
		
}
