/*
 * Lowers the car's health whenever ApplyDamage runs and, the first time health reaches zero or
 * below, tears down the player's control after a short delay. Health itself lives in
 * ParametrosEspecialesCoche; this component only writes the reduced value and reads it back. The
 * muerto flag keeps the death sequence from starting more than once, however much damage keeps
 * arriving.
 */
using UnityEngine;
using System.Collections;

public class DamageManagerPlayer : MonoBehaviour
{
	float salud;
	public GameObject humo_reventado;
	bool muerto;
	float salud_original;
	Reset script_reset;
	PoolManager script_pool_manager;
	CarSmoothFollow script_camara_exterior;
	ControlCochePlayer script_control_coche_player;
	ParametrosEspecialesCoche script_parametros_especiales_coche;
	
	void Awake ()
	{
		script_pool_manager = (PoolManager) GameObject.Find("PoolManager").GetComponent(typeof(PoolManager));
	}

	void Start ()
	{
		if (gameObject.GetComponent(typeof(Reset))){script_reset = (Reset) gameObject.GetComponent(typeof(Reset));}
		script_parametros_especiales_coche = (ParametrosEspecialesCoche) GetComponent(typeof(ParametrosEspecialesCoche));
		script_control_coche_player = (ControlCochePlayer) GetComponent(typeof(ControlCochePlayer));
		script_camara_exterior = (CarSmoothFollow) GameObject.Find("CamaraExterior").GetComponent(typeof(CarSmoothFollow));
	}

	/// <summary>
	/// Subtracts from the stored health and reads it back, so negative damage raises health.
	/// Example: health 10 and damage 15 stores -5; only the local salud is clamped to 0.
	/// </summary>
	void ApplyDamage (float damage)
	{
		script_parametros_especiales_coche.SetSalud(script_parametros_especiales_coche.GetSalud() - damage);
		salud = script_parametros_especiales_coche.GetSalud();
		if (salud <= 0)
		{
			salud = 0;
			// Once Dead has set muerto, later hits still lower the stored health but start no
			// second coroutine.
			if (muerto != true)
			{
				Dead();
			}
		}
	}
	
	void Dead ()
	{
		muerto = true;
		StartCoroutine(DesacoplarControlVehiculo());
	}
	
	IEnumerator DesacoplarControlVehiculo ()
	{
		// The half-second wait runs before the explosion, the smoke, the camera release, the
		// disabling of player control and the raised drag, so the car keeps its controls for that
		// time.
		yield return new WaitForSeconds (0.5f);
			script_pool_manager.ActivarExplosion(this.gameObject.transform.position);			
			humo_reventado.SetActive(true);
			script_camara_exterior.SetTarget(null);
			script_control_coche_player.enabled = false;
			rigidbody.drag = 5;
			VariablesGlobales.destruido = true;
	}
}
