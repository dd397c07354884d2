/*
 * Simulates the engine's rpm and automatic gear, and plays exhaust pops and flame on upshifts.
 * Each Update first picks a gear by comparing the speed in km/h with ParametrosCoche's per-gear
 * maximum speeds. It then sets rpm in one of two modes chosen by inspector flags. Mode 0 eases
 * toward targets that depend on whether the start is allowed and on EfectosCoche's drifting flag.
 * Mode 1 copies wheel rpm times the gear ratio. Speed comes from FixedUpdate and the wheel
 * colliders from ParametrosCoche in Start; other components read rpm and gear through the getters.
 */
using UnityEngine;
using System.Collections;

public class Motor : MonoBehaviour
{
	WheelCollider rueda_delantera_izquierda;
	WheelCollider rueda_delantera_derecha;
	WheelCollider rueda_trasera_izquierda;
	WheelCollider rueda_trasera_derecha;
	
	float velocidad_oscilacion_revoluciones;
	float rango_oscilacion_revoluciones;
	
	float tiempo_rango_oscilacion_revoluciones;
	float retardo_rango_oscilacion_revoluciones;

	float revoluciones_iniciales_punto_muerto;
	float revoluciones_iniciales_drifting;

	float velocidad_rigidbody_km_h;
	float velocidad_rigidbody;
	int marcha_actual;
	float rpm;

	public bool rpm_modo_0;
	public bool rpm_modo_1;
	
	float aceleracion;
	
	AudioSource sound_escape;
	public AudioClip clip_escape;
	
	float tiempo_soltando_gas;
	float tiempo_driftando;
	
	public GameObject fuego_escape;

	ParametrosCoche script_parametros_coche;
	ControlCochePlayer script_control_coche_player;
	GestionarSalida script_gestionar_salida;
	EfectosCoche script_efectos_coche;

	public float GetRpm (){return rpm;}
	public int GetMarchaActual (){return marcha_actual;}

	public Motor ()
	{
		// The sine wobble starts at 5 rad/s with ±100 rpm swing, centred on 8000 while revving
		// before the start and on 7000 while drifting; the frequency is redrawn every 0.5 s of
		// drifting.
		velocidad_oscilacion_revoluciones = 5;
		rango_oscilacion_revoluciones = 100;
		retardo_rango_oscilacion_revoluciones = 0.5f;
		
		revoluciones_iniciales_punto_muerto = 8000;
		revoluciones_iniciales_drifting = 7000;
		
		aceleracion = 1;
	}
	
	void Awake ()
	{
		script_parametros_coche = (ParametrosCoche) GetComponent(typeof(ParametrosCoche));
		script_control_coche_player = (ControlCochePlayer) GetComponent(typeof(ControlCochePlayer));
		script_gestionar_salida = (GestionarSalida) GameObject.Find("GameLogic").GetComponent(typeof(GestionarSalida));
		script_efectos_coche = (EfectosCoche) GetComponent(typeof(EfectosCoche));

		sound_escape = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		sound_escape.rolloffMode = AudioRolloffMode.Custom;
		sound_escape.volume = 0.3f;
		sound_escape.clip = clip_escape;
		sound_escape.pitch = 1.5f;
	}

	void Start ()
	{
		rueda_delantera_derecha = script_parametros_coche.GetWheelColliderDelanteroDerecho(); //Posición rueda delantera derecha
		rueda_delantera_izquierda = script_parametros_coche.GetWheelColliderDelanteroIzquierdo(); //Posicion rueda delantera izquierda
		rueda_trasera_derecha = script_parametros_coche.GetWheelColliderTraseroDerecho(); //Posición rueda trasera derecha
		rueda_trasera_izquierda = script_parametros_coche.GetWheelColliderTraseroIzquierdo(); //Posicion rueda trasera izquierda
	}
	
	void Update ()
	{
		CambioDeMarchas();

		if(rpm_modo_0)
		{
			if(!script_gestionar_salida.GetSalidaPermitida())
			{
				// Before the start, throttle climbs 15000 rpm per second up to 7000, then eases
				// toward 8000 ± 100. Releasing it closes 30% of the gap to 1000 each frame.
				if(script_control_coche_player.GetInputMotor() > 0)
				{
					if(rpm <= 7000)
					{
						rpm += 15000 * Time.deltaTime;
					}
					else
					{
						// Each frame closes 10% of the gap to the wobbling target, so the approach
						// speed follows the frame rate.
						rpm = Mathf.Lerp(rpm, Mathf.Sin(Time.time * velocidad_oscilacion_revoluciones) * rango_oscilacion_revoluciones + revoluciones_iniciales_punto_muerto, 0.1f);
					}
				}
				else
				{
					rpm = Mathf.Lerp(rpm, 1000, 0.3f);
				}
				
			}
			else
			{
				if(script_efectos_coche.GetDriftando() == true)
				{
					
					// The drift timer keeps its partial count when drifting stops and resumes from
					// it the next time.
					tiempo_rango_oscilacion_revoluciones = tiempo_rango_oscilacion_revoluciones + Time.deltaTime;
					if(tiempo_rango_oscilacion_revoluciones >= retardo_rango_oscilacion_revoluciones)
					{
						tiempo_rango_oscilacion_revoluciones = 0;
						ModificarParametrosRPMDrifting();
					}
					rpm = Mathf.Lerp(rpm, Mathf.Sin(Time.time * velocidad_oscilacion_revoluciones)*rango_oscilacion_revoluciones + revoluciones_iniciales_drifting, 0.1f);
				}
				else
				{
					// Normal driving targets three times the front-right wheel's absolute rpm
					// times the gear ratio: 200 wheel rpm with ratio 2 gives 1200.
					rpm = Mathf.Lerp(rpm, 3 * Mathf.Abs(rueda_delantera_derecha.rpm) * script_parametros_coche.GetGearRatio(marcha_actual), 0.1f);
				}
			}

			// Mode 0 keeps rpm within 1000–10000, so a 12000 target shows 10000.
			rpm = Mathf.Clamp(rpm, 1000, 10000);
		}
		else if(rpm_modo_1)
		{		
			// Mode 1 is unclamped and keeps the wheel's sign, so a wheel spinning backwards gives
			// negative rpm.
			rpm = rueda_delantera_derecha.rpm * script_parametros_coche.GetGearRatio(marcha_actual);
		}
	}
	
	void FixedUpdate ()
	{
		velocidad_rigidbody = rigidbody.velocity.magnitude;
	}
	
	void ModificarParametrosRPMDrifting ()
	{
		// The int overload excludes the maximum, giving 10 to 19.
		velocidad_oscilacion_revoluciones = Random.Range(10, 20);
	}
	
	void CambioDeMarchas ()
	{
		// 20 m/s is 72 km/h. The gear equals the number of limits reached, 0 to 6: with limits 30,
		// 60, 90, 70 km/h gives gear 2. The limits must rise with the index, or a speed may match
		// no branch and the gear stays as it was.
		velocidad_rigidbody_km_h = velocidad_rigidbody * 3.6f;

		if(velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(0))
		{
			marcha_actual = 0;
		}
		else if(velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(0) &&
			velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(1))
		{
			// The exhaust effect plays only when moving up exactly one gear since the previous
			// frame; skipping a gear or shifting down plays nothing.
			if(marcha_actual == 0)
			{
				EfectosCambioSubirMarchas();
			}
			marcha_actual = 1;
		}
		else if(velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(1) &&
			velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(2))
		{
			if(marcha_actual == 1)
			{
				EfectosCambioSubirMarchas();
			}
			marcha_actual = 2;
		}
		else if(velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(2) &&
			velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(3))
		{
			if(marcha_actual == 2)
			{
				EfectosCambioSubirMarchas();
			}
			marcha_actual = 3;
		}
		else if(velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(3) &&
			velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(4))
		{
			if(marcha_actual == 3)
			{
				EfectosCambioSubirMarchas();
			}
			marcha_actual = 4;
		}
		else if(velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(4)&&
			velocidad_rigidbody_km_h < script_parametros_coche.GetVelocidadMaximaMarcha(5))
		{
			if(marcha_actual == 4)
			{
				EfectosCambioSubirMarchas();
			}
			marcha_actual = 5;
		}
		else if(velocidad_rigidbody_km_h >= script_parametros_coche.GetVelocidadMaximaMarcha(5))
		{
			if(marcha_actual == 5)
			{
				EfectosCambioSubirMarchas();
			}
			marcha_actual = 6;
		}
	}
	
	void EfectosCambioSubirMarchas ()
	{
		StartCoroutine(FuegoEscape(1));
	}
	
	/// <summary>
	/// Above 10 m/s with no throttle, it adds frame time and plays one pop once that total passes a
	/// threshold drawn anew on every call, between 0.3 and 0.8 s.
	/// </summary>
	void EfectosCambioBajarMarchas ()
	{
		float aux_volumen = Random.Range(0.2f, 0.3f);

		if(velocidad_rigidbody > 10 && script_control_coche_player.GetInputMotor() == 0)
		{
			tiempo_soltando_gas = tiempo_soltando_gas + Time.deltaTime;
			if(tiempo_soltando_gas > Random.Range(0.3f, 0.8f))
			{
				sound_escape.PlayOneShot(sound_escape.clip, aux_volumen);
				tiempo_soltando_gas = 0;
			}
		}
	}
	
	/// <summary>
	/// n 0 gives one pop and n 1 gives two pops 0.1 s apart at the same volume. In both cases a
	/// second coroutine hides the flame 0.2 s after the last pop.
	/// </summary>
	IEnumerator FuegoEscape (int n)
	{
		float aux_volumen = Random.Range(0.2f, 0.3f);
		if(n == 0)
		{
			fuego_escape.SetActive(true);
			sound_escape.PlayOneShot(sound_escape.clip, aux_volumen);
		}
		if(n == 1)
		{
			fuego_escape.SetActive(true);
			sound_escape.PlayOneShot(sound_escape.clip, aux_volumen);
			yield return new WaitForSeconds (0.1f);
			sound_escape.PlayOneShot(sound_escape.clip, aux_volumen);
		}
		
		StartCoroutine(DesactivarFuegoEscape(0.2f));
	}
	
	IEnumerator DesactivarFuegoEscape (float t)
	{
		yield return new WaitForSeconds (t);
		fuego_escape.SetActive(false);
	}
}
