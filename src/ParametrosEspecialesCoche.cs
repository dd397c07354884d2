using UnityEngine;

/// <summary>
/// Health and fuel of the car; the starting values come from the scene.
/// </summary>
public class ParametrosEspecialesCoche : MonoBehaviour
{
	public float salud;
	public float gasolina;

	public float GetSalud (){return salud;}
	public void SetSalud (float s){salud = s;}
	public float GetGasolina (){return gasolina;}
	public void SetGasolina (float g){gasolina = g;}
}
