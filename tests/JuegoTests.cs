/*
 * Checks the game's behaviour end to end: every test gets a freshly built scene and sets wheels,
 * velocities, damage or globals directly. It then advances time with Esperar and asserts on the
 * components' visible state. Because Construir clears and rebuilds shared scene state and
 * VariablesGlobales is static, the tests must run one at a time, which the assembly attribute
 * ensures. The helper properties look components up on every access, so they always see the
 * current scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's features, through the example's scene and the stand-in's frames.</summary>
public class JuegoTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this initializer rebuilds the scene before
	/// every test.
	/// </summary>
	readonly GameObject coche = Escena.Construir();
	ParametrosCoche Parametros => coche.GetComponent<ParametrosCoche>();
	WheelCollider[] Ruedas => Escena.Ruedas(coche);
	EfectosCoche Efectos => coche.GetComponent<EfectosCoche>();
	GameObject[] Explosiones => GameObject.Find("PoolManager").GetComponent<PoolManager>().explosiones;
	AudioSource SonidoDerrape => coche.GetComponents<AudioSource>().Single(a => a.clip == Efectos.clip_derrape_asfalto);

	void Derrape (float slip)
	{
		// Only the rear wheels slip, as in the example's "derrape" command.
		Ruedas[2].sidewaysSlip = Ruedas[3].sidewaysSlip = slip;
	}

	[Fact]
	public void UnGolpeMortalHaceExplotarElCocheMedioSegundoDespuesYSoloUnaVez ()
	{
		Escena.Esperar(0.1f);
		coche.transform.position = new Vector3(5, 0, 7);
		// Health starts at 100, so the first 60-point hit leaves 40 and the second one is lethal.
		coche.SendMessage("ApplyDamage", 60f);
		Assert.Equal(40, coche.GetComponent<ParametrosEspecialesCoche>().GetSalud());
		coche.SendMessage("ApplyDamage", 60f);
		// The explosion must come half a second after the lethal hit: none after 0.4 s, one by 0.6
		// s.
		Escena.Esperar(0.4f);
		Assert.DoesNotContain(Explosiones, e => e.activeSelf);
		Escena.Esperar(0.2f);
		// The explosion is placed at the car, whose z was set to 7.
		Assert.Equal(7, Assert.Single(Explosiones, e => e.activeSelf).transform.position.z);
		Assert.True(coche.GetComponent<DamageManagerPlayer>().humo_reventado.activeSelf);
		Assert.Null(GameObject.Find("CamaraExterior").GetComponent<CarSmoothFollow>().target);
		Assert.False(coche.GetComponent<ControlCochePlayer>().enabled);
		Assert.Equal(5, coche.rigidbody.drag);
		Assert.True(VariablesGlobales.destruido);

		// A further hit on the destroyed car must not trigger a second explosion even a second
		// later.
		coche.SendMessage("ApplyDamage", 60f);
		Escena.Esperar(1f);
		Assert.Single(Explosiones, e => e.activeSelf);
	}

	[Fact]
	public void EnElAireSeCallaElMotorSeOcultaLaSombraYSeEmpujaElCocheAbajo ()
	{
		Escena.Esperar(0.1f);
		// Lifting a single rear wheel is enough to count as airborne.
		Ruedas[3].groundCollider = null;
		Escena.Esperar(0.1f);
		Assert.True(GameObject.Find("Sonido_Motor").GetComponent<AudioSource>().mute);
		Assert.False(Efectos.shadow.activeSelf);
		// After 0.1 s in the air the car is expected to be moving down at 0.5, to three decimals.
		Assert.Equal(-0.5f, coche.rigidbody.velocity.y, 3);

		Escena.Pisar(coche, "Asfalto");
		Escena.Esperar(0.1f);
		Assert.False(GameObject.Find("Sonido_Motor").GetComponent<AudioSource>().mute);
		Assert.True(Efectos.shadow.activeSelf);
	}

	[Fact]
	public void EnTierraElDerrapeSuenaYLevantaParticulasYLaEstelaSigueLaVelocidad ()
	{
		Escena.Pisar(coche, "Tierra");
		coche.rigidbody.velocity = new Vector3(0, 0, 25);
		// A negative slip whose size equals the 0.3 threshold still counts as a drift.
		Derrape(-0.3f);
		Escena.Esperar(0.1f);
		Assert.False(SonidoDerrape.mute);
		Assert.True(Efectos.objeto_particulas_derrape_asfalto.activeSelf);
		Assert.True(Efectos.objeto_estela_general_arena.activeSelf);
		// On dirt the trail's startSpeed follows the car's speed, here 25.
		Assert.Equal(25, Efectos.objeto_estela_general_arena.GetComponent<ParticleSystem>().startSpeed);
		Assert.All(Ruedas, r => Assert.Equal(Parametros.curvas_tierra[0].sideways_friction_stiffness_factor, r.sidewaysFriction.stiffness));

		// Slip 0.29 falls below the threshold, and at 10 the trail switches off as well.
		Derrape(0.29f);
		coche.rigidbody.velocity = new Vector3(0, 0, 10);
		Escena.Esperar(0.1f);
		Assert.True(SonidoDerrape.mute);
		Assert.False(Efectos.objeto_particulas_derrape_asfalto.activeSelf);
		Assert.False(Efectos.objeto_estela_general_arena.activeSelf);
	}

	[Fact]
	public void EnAsfaltoNoHayDerrapeAunqueLasRuedasDeslicen ()
	{
		// Slip of 5 is far above the threshold, yet asphalt never starts the drift effects.
		Derrape(5);
		Escena.Esperar(0.1f);
		Assert.True(SonidoDerrape.mute);
		Assert.False(Efectos.objeto_particulas_derrape_asfalto.activeSelf);
		Assert.All(Ruedas, r => Assert.Equal(Parametros.curvas_asfalto[0].sideways_friction_stiffness_factor, r.sidewaysFriction.stiffness));
	}

	[Fact]
	public void LaCurvaDeLaSuperficieLlegaALasCuatroRuedas ()
	{
		foreach ((string superficie, CurvaDeFriccion curva) in new[] { ("Tierra", Parametros.curvas_tierra[0]), ("Asfalto", Parametros.curvas_asfalto[0]) })
		{
			// Applying each surface directly must copy all ten curve values onto every wheel.
			Parametros.EstablecerParametrosWheelColliders(superficie, 0);
			Assert.All(Ruedas, r => Assert.Equal(
				(curva.forward_friction_extremum_slip, curva.forward_friction_extremum_value, curva.forward_friction_asymptote_slip, curva.forward_friction_asymptote_value, curva.forward_friction_stiffness_factor,
				curva.sideways_friction_extremum_slip, curva.sideways_friction_extremum_value, curva.sideways_friction_asymptote_slip, curva.sideways_friction_asymptote_value, curva.sideways_friction_stiffness_factor),
				(r.forwardFriction.extremumSlip, r.forwardFriction.extremumValue, r.forwardFriction.asymptoteSlip, r.forwardFriction.asymptoteValue, r.forwardFriction.stiffness,
				r.sidewaysFriction.extremumSlip, r.sidewaysFriction.extremumValue, r.sidewaysFriction.asymptoteSlip, r.sidewaysFriction.asymptoteValue, r.sidewaysFriction.stiffness)));
		}
	}

	[Fact]
	public void LaEstelaDeLaIAEmiteSoloDeprisaYCercaDelJugador ()
	{
		GameObject ia = GameObject.Find("MonoplazaIA");
		ParticleSystem estela = ia.GetComponent<EfectosMonoplazaIA>().objeto_estela_tierra.GetComponent<ParticleSystem>();
		ia.rigidbody.velocity = new Vector3(0, 0, 20);
		// 99 units away the AI trail still emits and 100 units away it stops, so the distance
		// cut-off lies between them.
		ia.transform.position = new Vector3(99, 0, 0);
		Escena.Esperar(0.1f);
		Assert.True(estela.enableEmission);
		Assert.Equal(20, estela.startSpeed);

		ia.transform.position = new Vector3(100, 0, 0);
		Escena.Esperar(0.1f);
		Assert.False(estela.enableEmission);
	}

	[Fact]
	public void LaEstelaDeLaIADesactivadaNoVuelve ()
	{
		GameObject ia = GameObject.Find("MonoplazaIA");
		// Once this flag is set the script hides the trail and disables itself, so the trail
		// cannot come back.
		ia.GetComponent<EfectosMonoplazaIA>().desactivar_estela_humo = true;
		ia.rigidbody.velocity = new Vector3(0, 0, 20);
		Escena.Esperar(0.1f);
		Assert.False(ia.GetComponent<EfectosMonoplazaIA>().objeto_estela_tierra.activeSelf);
		Assert.False(ia.GetComponent<EfectosMonoplazaIA>().enabled);
	}

	[Fact]
	public void CadaCincoSegundosSeGastaLaGasolinaSegunLaVelocidad ()
	{
		coche.rigidbody.velocity = new Vector3(0, 0, 30);
		// No fuel is spent before the five-second mark; just after it, 30 m/s costs 0.6.
		Escena.Esperar(4.9f);
		Assert.Equal(100, coche.GetComponent<ParametrosEspecialesCoche>().GetGasolina());
		Escena.Esperar(0.2f);
		Assert.Equal(99.4f, coche.GetComponent<ParametrosEspecialesCoche>().GetGasolina(), 3);
	}

	[Fact]
	public void ElCocheSeleccionadoPintaCarroceriaYAlerones ()
	{
		VariablesGlobales.coche_seleccionado = 2;
		Escena.Esperar(0.02f);
		MaterialesCoche materiales = coche.GetComponent<MaterialesCoche>();
		Assert.All(new[] { materiales.carroceria, materiales.aleron_delantero, materiales.aleron_trasero }, pieza => Assert.Same(materiales.array_materiales[2], pieza.renderer.material));
		// Resetting the static global keeps this test from leaking its car choice into later
		// tests.
		VariablesGlobales.coche_seleccionado = 0;
	}

	[Fact]
	public void LaSalidaSePermiteCuandoAcabaLaCuentaAtras ()
	{
		GestionarSalida salida = GameObject.Find("GameLogic").GetComponent<GestionarSalida>();
		Escena.Esperar(2.9f);
		Assert.False(salida.GetSalidaPermitida());
		Escena.Esperar(0.2f);
		Assert.True(salida.GetSalidaPermitida());
	}
}
