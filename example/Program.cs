// The start: `dotnet run --project example -- N` races car N, reading one command a line
// (see README.md) and printing the state after each `esperar`.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The car number comes from the first argument, defaulting to 0; it is parsed outside the try, so
// a non-number stops the program.
VariablesGlobales.coche_seleccionado = args.Length > 0 ? int.Parse(args[0]) : 0;
GameObject coche = Escena.Construir();
WheelCollider[] ruedas = Escena.Ruedas(coche);
GameObject ia = GameObject.Find("MonoplazaIA");

string linea;
// Reads until end of input, so a piped script of commands runs to completion.
while ((linea = Console.ReadLine()) != null)
{
	// Splitting with RemoveEmptyEntries tolerates repeated spaces, and a blank line is skipped.
	string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (p.Length == 0) continue;
	try
	{
		// Numbers are parsed with the invariant culture, so "0.5" reads the same on every machine.
		float Numero(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
		switch (p[0])
		{
			case "acelerador": Input.SetAxis("Vertical", Numero(1)); break;
			case "velocidad": coche.rigidbody.velocity = new Vector3(0, 0, Numero(1)); break;
			// Sets the same rpm on all four wheels.
			case "rueda": foreach (WheelCollider r in ruedas) r.rpm = Numero(1); break;
			// Sets only the rear wheels' slip, indices 2 and 3.
			case "derrape": ruedas[2].sidewaysSlip = ruedas[3].sidewaysSlip = Numero(1); break;
			case "dano": coche.SendMessage("ApplyDamage", Numero(1)); break;
			case "ia":
				ia.rigidbody.velocity = new Vector3(0, 0, Numero(1));
				// Places the AI car beside the player, offset along x by the second number.
				ia.transform.position = coche.transform.position + new Vector3(Numero(2), 0, 0);
				break;
			case "suelo": Escena.Pisar(coche, p[1]); break;
			// State is printed only after time has passed, never after the other commands.
			case "esperar": Escena.Esperar(Numero(1)); Console.WriteLine(Estado()); break;
			default: Console.WriteLine($"no entiendo: {linea}"); break;
		}
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
	{
		// A missing argument or an unreadable number gets the same reply as an unknown command.
		Console.WriteLine($"no entiendo: {linea}");
	}
}

string Estado()
{
	Motor motor = coche.GetComponent<Motor>();
	EfectosCoche efectos = coche.GetComponent<EfectosCoche>();
	// The drift sound is picked out by its clip among the car's audio sources.
	AudioSource derrape = coche.GetComponents<AudioSource>().First(a => a.clip == efectos.clip_derrape_asfalto);
	ParticleSystem estela = efectos.objeto_estela_general_arena.GetComponent<ParticleSystem>();
	ParametrosEspecialesCoche especiales = coche.GetComponent<ParametrosEspecialesCoche>();
	// Prints one line of key=value pairs; "camara" shows whether the camera still has a target.
	return string.Join(" ", new object[] {
		$"t={Time.time:0.00}", $"salida={GameObject.Find("GameLogic").GetComponent<GestionarSalida>().GetSalidaPermitida()}",
		$"marcha={motor.GetMarchaActual()}", $"rpm_motor={motor.GetRpm():0}", $"rpm_velocimetro={coche.GetComponent<RPM>().GetRpm():0}",
		$"gasolina={especiales.GetGasolina():0.00}", $"salud={especiales.GetSalud():0}",
		$"motor_mudo={GameObject.Find("Sonido_Motor").GetComponent<AudioSource>().mute}", $"sombra={efectos.shadow.activeSelf}",
		$"derrape_mudo={derrape.mute}", $"particulas_derrape={efectos.objeto_particulas_derrape_asfalto.activeSelf}",
		$"estela={efectos.objeto_estela_general_arena.activeSelf}/{estela.startSpeed:0.0}",
		$"estela_ia={ia.GetComponent<EfectosMonoplazaIA>().objeto_estela_tierra.GetComponent<ParticleSystem>().enableEmission}",
		$"fuego={motor.fuego_escape.activeSelf}", $"explosion={GameObject.Find("PoolManager").GetComponent<PoolManager>().explosiones.Any(e => e.activeSelf)}",
		$"humo={coche.GetComponent<DamageManagerPlayer>().humo_reventado.activeSelf}", $"control={coche.GetComponent<ControlCochePlayer>().enabled}",
		$"camara={(bool)GameObject.Find("CamaraExterior").GetComponent<CarSmoothFollow>().target}", $"destruido={VariablesGlobales.destruido}",
		$"material={coche.GetComponent<MaterialesCoche>().carroceria.renderer.material.name}",
		$"rigidez_lateral={ruedas[0].sidewaysFriction.stiffness:0.00}" });
}
