/*
 * Every five seconds, takes fuel from the Player-tagged object's ParametrosEspecialesCoche in
 * proportion to this object's rigidbody speed at that moment.
 */
using UnityEngine;

public class GestionGasolinaPlayer : MonoBehaviour
{
	ParametrosEspecialesCoche script_parametros_especiales_coche;
	float velocidad_rigidbody;
	float gasto;
	float tiempo;
	float retardo_gasto_gasolina;
	
	public GestionGasolinaPlayer ()
	{
		retardo_gasto_gasolina = 5;
	}

	void Start ()
	{
		script_parametros_especiales_coche = (ParametrosEspecialesCoche) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(ParametrosEspecialesCoche));
	}
	
	void FixedUpdate ()
	{
		velocidad_rigidbody = rigidbody.velocity.magnitude;
	}

	void Update ()
	{
		tiempo = tiempo + Time.deltaTime;
		if(tiempo > retardo_gasto_gasolina)
		{
			// At 30 m/s each five-second tick removes 0.6 fuel. Any time beyond five seconds is
			// dropped when tiempo resets to 0.
			gasto = velocidad_rigidbody * 0.02f;
			script_parametros_especiales_coche.SetGasolina(script_parametros_especiales_coche.GetGasolina() - gasto);
			tiempo = 0;	
		}
	}
}
