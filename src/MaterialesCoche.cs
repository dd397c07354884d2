/*
 * Paints the body and both spoilers with one material from array_materiales, chosen in Awake by
 * VariablesGlobales.coche_seleccionado, so that index must lie within the array.
 */
using UnityEngine;

public class MaterialesCoche : MonoBehaviour {
	
	public GameObject carroceria;
	public GameObject aleron_delantero;
	public GameObject aleron_trasero;
	
	public Material[] array_materiales;

	void Awake ()
	{
		EstablecerMateriales(VariablesGlobales.coche_seleccionado);
	}

	public void EstablecerMateriales(int m)
	{
		carroceria.renderer.material = array_materiales[m];
		aleron_delantero.renderer.material = array_materiales[m];
		aleron_trasero.renderer.material = array_materiales[m];
	}
}
