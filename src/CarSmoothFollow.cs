using UnityEngine;

/// <summary>
/// The exterior camera: eases each frame towards a point behind and above its target;
/// without a target it stays where it is.
/// </summary>
public class CarSmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distancia = 6;
	public float altura = 2;
	public float suavizado = 5;

	public void SetTarget (Transform t){target = t;}

	void LateUpdate ()
	{
		if (!target){return;}
		transform.position = Vector3.Lerp(transform.position, target.position + new Vector3(0, altura, -distancia), suavizado * Time.deltaTime);
	}
}
