/// <summary>
/// Values shared across scenes: the car picked on the selection screen and whether the player's car
/// has been destroyed.
/// </summary>
public static class VariablesGlobales
{
	public static int coche_seleccionado;
	public static bool destruido;
}
