using UnityEngine;

/// <summary>
/// Reuses a pool of inactive explosions instead of creating new ones.
/// </summary>
public class PoolManager : MonoBehaviour
{
	public GameObject[] explosiones;

	public void ActivarExplosion (Vector3 posicion)
	{
		foreach (GameObject explosion in explosiones)
		{
			if (!explosion.activeSelf)
			{
				explosion.transform.position = posicion;
				explosion.SetActive(true);
				return;
			}
		}
	}
}
