using UnityEngine;

/// <summary>
/// Marks a car that can be reset; DamageManagerPlayer only looks it up.
/// </summary>
public class Reset : MonoBehaviour
{
}
