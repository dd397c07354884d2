/*
 * Drives the car's surface effects on each physics step. It checks which wheels touch the ground,
 * pushes the car downward while any wheel is airborne, passes the front wheels' surface tag to
 * ParametrosCoche, and switches the skid sound and particles on rear-wheel sideways slip. Awake
 * creates a looping, muted skid AudioSource and looks up sibling and scene objects. Start takes
 * the four WheelColliders from ParametrosCoche, which must already hold them by then. FixedUpdate
 * stores the speed that Update uses for the sand trail, and sets driftando and sobre_suelo, which
 * other components read through the getters.
 */
using UnityEngine;

public class EfectosCoche : MonoBehaviour {

	WheelCollider rueda_delantera_izquierda;
	WheelCollider rueda_delantera_derecha;
	WheelCollider rueda_trasera_izquierda;
	WheelCollider rueda_trasera_derecha;

	//Efectos de las ruedas y suelos. 
	WheelHit ground_hit_rueda_delantera_izquierda;
	WheelHit ground_hit_rueda_delantera_derecha;
	WheelHit ground_hit_rueda_trasera_izquierda;
	WheelHit ground_hit_rueda_trasera_derecha;

	AudioSource sound_derrape;
	public AudioClip clip_derrape_asfalto;
	AudioSource sonido_motor;

	ParticleSystem estela_general_arena;
	public GameObject objeto_estela_general_arena;
	public GameObject objeto_particulas_derrape_asfalto;
	string superficie;

	float stiffness_friccion_lateral_drifting;

	bool derrapando;
	bool driftando;
	bool intentar_drifting;
	bool sobre_suelo;

	public GameObject shadow;

	float velocidad_rigidbody;
	bool aplicamos_fuerza_auxiliar;
	ParametrosCoche script_parametros_coche;
	ControlCochePlayer script_control_coche_player;
	GestionarSalida script_gestionar_salida;

	bool centro_masa_definido;

	public bool GetDriftando (){return driftando;}
	public bool GetSobreSuelo (){return sobre_suelo;}

	void Awake ()
	{		
		// The skid source plays from the start and is only muted or unmuted later, so the loop
		// never has to be restarted.
		sound_derrape = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		sound_derrape.mute = true;
		sound_derrape.rolloffMode =	AudioRolloffMode.Custom;
		sound_derrape.volume = 0.6f;
		sound_derrape.clip = clip_derrape_asfalto;	
		sound_derrape.loop = true;
		sound_derrape.Play();

		script_parametros_coche = (ParametrosCoche) GetComponent(typeof(ParametrosCoche));
		script_control_coche_player = (ControlCochePlayer) GetComponent(typeof(ControlCochePlayer));
		script_gestionar_salida = (GestionarSalida) GameObject.Find("GameLogic").GetComponent(typeof(GestionarSalida));

		estela_general_arena = (ParticleSystem) objeto_estela_general_arena.GetComponent(typeof(ParticleSystem));
		
		sonido_motor = (AudioSource) GameObject.Find("Sonido_Motor").GetComponent(typeof(AudioSource));
	}
	
	void Start ()
	{
		rueda_delantera_derecha = script_parametros_coche.GetWheelColliderDelanteroDerecho(); //Posición rueda delantera derecha
		rueda_delantera_izquierda = script_parametros_coche.GetWheelColliderDelanteroIzquierdo(); //Posicion rueda delantera izquierda
		rueda_trasera_derecha = script_parametros_coche.GetWheelColliderTraseroDerecho(); //Posición rueda trasera derecha
		rueda_trasera_izquierda = script_parametros_coche.GetWheelColliderTraseroIzquierdo(); //Posicion rueda trasera izquierda
		// Computed once from the rear-left wheel's sideways stiffness times the drifting factor.
		stiffness_friccion_lateral_drifting = rueda_trasera_izquierda.sidewaysFriction.stiffness * script_parametros_coche.GetFactorDrifting();
	}
	
	void FixedUpdate ()
	{
		// Cached here because Update, which reads it, runs at a different rate from FixedUpdate.
		velocidad_rigidbody = rigidbody.velocity.magnitude;

		ComprobarContactoSuperficie();
		// VelocityChange ignores mass: each physics step with a wheel airborne adds 0.1 m/s of
		// downward speed.
		if(aplicamos_fuerza_auxiliar){rigidbody.AddForce(-Vector3.up * 0.1f, ForceMode.VelocityChange);}
		EfectosSuperficies();
		EfectosParticulasDerrape();
	}

	void Update ()
	{
		// Above 10 m/s (36 km/h) the sand trail shows and its particle start speed equals the car
		// speed; 25 m/s gives startSpeed 25.
		if(velocidad_rigidbody > 10)
		{
			objeto_estela_general_arena.SetActive(true);
			estela_general_arena.startSpeed = velocidad_rigidbody;
		}
		else
		{
			objeto_estela_general_arena.SetActive(false);
		}
	}
	
	void ComprobarContactoSuperficie ()
	{
		// All four wheels airborne. With &&, evaluation stops at the first wheel that reports a
		// hit, so some WheelHits are not refreshed in this test.
		if(!rueda_delantera_derecha.GetGroundHit(out ground_hit_rueda_delantera_derecha)&&
		   !rueda_delantera_izquierda.GetGroundHit(out ground_hit_rueda_delantera_izquierda)&&
		   !rueda_trasera_derecha.GetGroundHit(out ground_hit_rueda_trasera_derecha)&&
		   !rueda_trasera_izquierda.GetGroundHit(out ground_hit_rueda_trasera_izquierda))
		              {
						  sonido_motor.mute = true;
						  aplicamos_fuerza_auxiliar = true;
						  shadow.SetActive(false);
						  sobre_suelo = false;
					  }
		else if(!rueda_delantera_derecha.GetGroundHit(out ground_hit_rueda_delantera_derecha)||
		   !rueda_delantera_izquierda.GetGroundHit(out ground_hit_rueda_delantera_izquierda)||
		   !rueda_trasera_derecha.GetGroundHit(out ground_hit_rueda_trasera_derecha)||
		   !rueda_trasera_izquierda.GetGroundHit(out ground_hit_rueda_trasera_izquierda))
		              {
						  sonido_motor.mute = true;
						  aplicamos_fuerza_auxiliar = true;
						  shadow.SetActive(false);
						  sobre_suelo = false;
					  }
		    else
					{
						sonido_motor.mute = false;
						aplicamos_fuerza_auxiliar = false;
						shadow.SetActive(true);

						// Only the front-right wheel's tag decides sobre_suelo: front-right on
						// "Tierra" gives true whatever the other three touch.
						if(ground_hit_rueda_delantera_derecha.collider.tag == "Tierra"){sobre_suelo = true;}
						else{sobre_suelo = false;}
					}
	}

	void EfectosSuperficies ()
	{
		// superficie is only ever set to "Tierra". On any other surface it keeps its previous
		// value, which is still passed to EstablecerParametrosWheelColliders.
		if(rueda_delantera_derecha.GetGroundHit(out ground_hit_rueda_delantera_derecha)&&
			rueda_delantera_izquierda.GetGroundHit(out ground_hit_rueda_delantera_izquierda))
		{
			if(ground_hit_rueda_delantera_derecha.collider.tag == "Tierra" && ground_hit_rueda_delantera_izquierda.collider.tag == "Tierra"){superficie = "Tierra";}
			
			script_parametros_coche.EstablecerParametrosWheelColliders(superficie, 0);
		}
	}

	void EfectosParticulasDerrape ()
	{
		if(sobre_suelo)
		{
			// sobre_suelo is true only when all four hits were refreshed this step. Either rear
			// wheel reaching the threshold starts the drift: with threshold 0.3, slips of -0.35
			// and 0.1 count as drifting. The else-if is the exact complement, so one branch always
			// runs.
			if(Mathf.Abs(ground_hit_rueda_trasera_derecha.sidewaysSlip) >= script_parametros_coche.GetSidewaysSlipMinimoDerrape() ||
				Mathf.Abs(ground_hit_rueda_trasera_izquierda.sidewaysSlip) >= script_parametros_coche.GetSidewaysSlipMinimoDerrape())
			{
				sound_derrape.mute = false;
				driftando = true;
				// Replaces the 0.6 volume set in Awake.
				sound_derrape.volume = 0.4f;
				objeto_particulas_derrape_asfalto.SetActive(true);
			}
			else if (Mathf.Abs(ground_hit_rueda_trasera_derecha.sidewaysSlip) < script_parametros_coche.GetSidewaysSlipMinimoDerrape() &&
				Mathf.Abs(ground_hit_rueda_trasera_izquierda.sidewaysSlip) < script_parametros_coche.GetSidewaysSlipMinimoDerrape())
			{
				sound_derrape.mute = true;
				driftando = false;
				objeto_particulas_derrape_asfalto.SetActive(false);
			}
		}
		else
		{
			sound_derrape.mute = true;
			driftando = false;
			objeto_particulas_derrape_asfalto.SetActive(false);
		}
	}
}
