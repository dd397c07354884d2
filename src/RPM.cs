/*
 * Produces a displayed engine rpm for the car, read through GetRpm, from the front-right wheel's
 * rpm and the current gear ratio. Awake fetches sibling components and the exit manager on the
 * GameLogic object, and Start takes the wheel colliders from ParametrosCoche. Each frame Update
 * picks one of two modes by flag.
 */
using UnityEngine;

//Guarda el valor actual de las rpm del motor
//Este script sirve solo para pintar el velocímetro con unos rpms ficticios
public class RPM : MonoBehaviour {

	private WheelCollider rueda_delantera_izquierda;
	private WheelCollider rueda_delantera_derecha;
	private WheelCollider rueda_trasera_izquierda;
	private WheelCollider rueda_trasera_derecha;

	private float velocidad = 40, rango = 200, revoluciones_iniciales = 5000;

	private ParametrosCoche script_parametros_coche;
    private ControlCochePlayer script_control_coche_player;
	private GestionarSalida script_gestionar_salida;

	private float rpm;

	public bool rpm_modo_0;
	public bool rpm_modo_1;
	
	// Use this for initialization
	void Awake () {
		script_parametros_coche = this.GetComponent<ParametrosCoche>();
		script_control_coche_player = this.GetComponent<ControlCochePlayer>();
		script_gestionar_salida = GameObject.Find("GameLogic").GetComponent<GestionarSalida>();

	}

	void Start(){


		rueda_delantera_derecha = script_parametros_coche.GetWheelColliderDelanteroDerecho();
		rueda_delantera_izquierda = script_parametros_coche.GetWheelColliderDelanteroIzquierdo();

		rueda_trasera_derecha = script_parametros_coche.GetWheelColliderTraseroDerecho();
		rueda_trasera_izquierda = script_parametros_coche.GetWheelColliderTraseroIzquierdo();


	}
	
	// Update is called once per frame
	void Update () {
		// If both flags are set, mode 0 wins.
		if(rpm_modo_0)
		{
			if (script_gestionar_salida.GetSalidaPermitida () == false) {
				if (script_control_coche_player.GetInputMotor () > 0) {
					// Before the start is allowed, throttle revs freely: at 60 fps this adds about
					// 333 per frame.
					this.rpm += 20000 * Time.deltaTime;

				}
				else 
				{
					// Each frame closes a tenth of the gap to 3000, so 8000 drops to 7500.
					this.rpm = Mathf.Lerp(rpm,3000,0.1f);
				}
			}
			else 
			{
				// Abs keeps reversing wheels positive.
				this.rpm = Mathf.Lerp(rpm,3 * Mathf.Abs(rueda_delantera_derecha.rpm) * script_parametros_coche.GetGearRatio(script_control_coche_player.GetMarchaActual()), 0.1f);
			}

			// The clamp covers every branch of mode 0.
			this.rpm = Mathf.Clamp(rpm,1000,8000);
		}


		else if(rpm_modo_1)
        {
	  		// Unclamped here, so a wheel spinning backwards gives negative rpm.
	  		this.rpm = rueda_delantera_derecha.rpm * script_parametros_coche.GetGearRatio(script_control_coche_player.GetMarchaActual());
        }


	}

    public float GetRpm()
    {
		return this.rpm;
    }
}
