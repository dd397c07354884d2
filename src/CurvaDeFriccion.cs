/*
 * Serializable set of forward and sideways friction-curve values (extremum and asymptote
 * slip/value pairs plus a stiffness factor), editable in the Unity inspector, with both stiffness
 * factors limited there to 0–1.
 */
using UnityEngine;

[System.Serializable]
public class CurvaDeFriccion {
	
	public float forward_friction_extremum_slip;
	
	public float forward_friction_extremum_value;
	
	public float forward_friction_asymptote_slip;
	
	public float forward_friction_asymptote_value;
	
	[Range(0.0f, 1.0f)]
	public float forward_friction_stiffness_factor;
	
	public float sideways_friction_extremum_slip;
	
	public float sideways_friction_extremum_value;
	
	public float sideways_friction_asymptote_slip;
	
	public float sideways_friction_asymptote_value;
	
	[Range(0.0f, 1.0f)]
	public float sideways_friction_stiffness_factor;
}
