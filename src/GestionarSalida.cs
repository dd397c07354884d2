using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the race start until the countdown, in seconds set by the scene, has run.
/// </summary>
public class GestionarSalida : MonoBehaviour
{
	public float cuenta_atras;
	bool salida_permitida;

	public bool GetSalidaPermitida (){return salida_permitida;}

	void Start ()
	{
		StartCoroutine(CuentaAtras());
	}

	IEnumerator CuentaAtras ()
	{
		yield return new WaitForSeconds (cuenta_atras);
		salida_permitida = true;
	}
}
