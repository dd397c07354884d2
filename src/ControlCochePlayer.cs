using UnityEngine;

/// <summary>
/// The player's control: reads the throttle each frame. The gear belongs to Motor on the same car.
/// </summary>
public class ControlCochePlayer : MonoBehaviour
{
	float input_motor;
	Motor script_motor;

	public float GetInputMotor (){return input_motor;}
	public int GetMarchaActual (){return script_motor.GetMarchaActual();}

	void Awake ()
	{
		script_motor = (Motor) GetComponent(typeof(Motor));
	}

	void Update ()
	{
		input_motor = Input.GetAxis("Vertical");
	}
}
