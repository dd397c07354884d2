using UnityEngine;

/// <summary>
/// Set-up of the car: its four wheels, gearbox, drift and skid thresholds and the friction curves of
/// each surface.
/// </summary>
public class ParametrosCoche : MonoBehaviour
{
	public WheelCollider wheel_collider_delantero_izquierdo;
	public WheelCollider wheel_collider_delantero_derecho;
	public WheelCollider wheel_collider_trasero_izquierdo;
	public WheelCollider wheel_collider_trasero_derecho;

	// One ratio for each gear from 0 to 6, and the top speed in km/h of gears 0 to 5.
	public float[] relaciones_marchas;
	public float[] velocidades_maximas_marchas;

	public float factor_drifting;
	public float sideways_slip_minimo_derrape;

	public CurvaDeFriccion[] curvas_asfalto;
	public CurvaDeFriccion[] curvas_tierra;

	public WheelCollider GetWheelColliderDelanteroIzquierdo (){return wheel_collider_delantero_izquierdo;}
	public WheelCollider GetWheelColliderDelanteroDerecho (){return wheel_collider_delantero_derecho;}
	public WheelCollider GetWheelColliderTraseroIzquierdo (){return wheel_collider_trasero_izquierdo;}
	public WheelCollider GetWheelColliderTraseroDerecho (){return wheel_collider_trasero_derecho;}
	public float GetGearRatio (int marcha){return relaciones_marchas[marcha];}
	public float GetVelocidadMaximaMarcha (int marcha){return velocidades_maximas_marchas[marcha];}
	public float GetFactorDrifting (){return factor_drifting;}
	public float GetSidewaysSlipMinimoDerrape (){return sideways_slip_minimo_derrape;}

	/// <summary>
	/// Copies curve n of the surface onto the four wheels: "Tierra" has its own curves, any other
	/// surface (null too) takes the asphalt ones.
	/// </summary>
	public void EstablecerParametrosWheelColliders (string superficie, int n)
	{
		CurvaDeFriccion curva = superficie == "Tierra" ? curvas_tierra[n] : curvas_asfalto[n];
		foreach (WheelCollider rueda in new WheelCollider[] {wheel_collider_delantero_izquierdo, wheel_collider_delantero_derecho, wheel_collider_trasero_izquierdo, wheel_collider_trasero_derecho})
		{
			rueda.forwardFriction = new WheelFrictionCurve {
				extremumSlip = curva.forward_friction_extremum_slip,
				extremumValue = curva.forward_friction_extremum_value,
				asymptoteSlip = curva.forward_friction_asymptote_slip,
				asymptoteValue = curva.forward_friction_asymptote_value,
				stiffness = curva.forward_friction_stiffness_factor};
			rueda.sidewaysFriction = new WheelFrictionCurve {
				extremumSlip = curva.sideways_friction_extremum_slip,
				extremumValue = curva.sideways_friction_extremum_value,
				asymptoteSlip = curva.sideways_friction_asymptote_slip,
				asymptoteValue = curva.sideways_friction_asymptote_value,
				stiffness = curva.sideways_friction_stiffness_factor};
		}
	}
}
