/*
 * Tests the engine rpm, the gear changes and the speedometer rpm. Each test builds a fresh scene,
 * fixes wheel rpm and car speed, lets the start countdown pass when needed, and samples the values
 * frame by frame.
 */
using UnityEngine;
using Xunit;

/// <summary>The engine, gearbox and speedometer rpm, before and after the start.</summary>
public class MotorTests
{
	readonly GameObject coche = Escena.Construir();
	Motor Motor => coche.GetComponent<Motor>();
	RPM Velocimetro => coche.GetComponent<RPM>();
	WheelCollider[] Ruedas => Escena.Ruedas(coche);

	void Velocidad (float km_h)
	{
		// Converts km/h to the m/s the rigidbody uses, e.g. 120 km/h is about 33.3 m/s.
		coche.rigidbody.velocity = new Vector3(0, 0, km_h / 3.6f);
	}

	void DespuesDeLaSalida (float rpm_rueda)
	{
		foreach (WheelCollider rueda in Ruedas) {rueda.rpm = rpm_rueda;}
		// Waits past the three-second countdown and checks that the start is allowed.
		Escena.Esperar(3.1f);
		Assert.True(GameObject.Find("GameLogic").GetComponent<GestionarSalida>().GetSalidaPermitida());
	}

	[Fact]
	public void AntesDeLaSalidaElAceleradorSubeLasVueltasYSinElCaen ()
	{
		Input.SetAxis("Vertical", 1);
		Escena.Esperar(1f);
		Assert.InRange(Motor.GetRpm(), 7000, 8100);
		Assert.Equal(8000, Velocimetro.GetRpm());

		Input.SetAxis("Vertical", 0);
		Escena.Esperar(2f);
		Assert.Equal(1000, Motor.GetRpm(), 0);
		Assert.Equal(3000, Velocimetro.GetRpm(), 0);
	}

	[Fact]
	public void CadaLimiteSubeUnaMarchaConFuegoEnElEscapeYLasVueltasSiguenALaRueda ()
	{
		DespuesDeLaSalida(400);
		int marcha = 0;
		// Each value crosses one more limit (49 stays in gear 0, 51 reaches gear 1, up to 301 for
		// gear 6), and every single change must light the exhaust fire for less than 0.38 s.
		foreach (float km_h in new float[] { 49, 51, 101, 151, 201, 251, 301 })
		{
			Velocidad(km_h);
			Escena.Esperar(0.02f);
			Assert.Equal(marcha, Motor.GetMarchaActual());
			Assert.Equal(marcha > 0, Motor.fuego_escape.activeSelf);
			Escena.Esperar(0.36f);
			Assert.False(Motor.fuego_escape.activeSelf);
			marcha++;
		}

		Velocidad(120);
		Escena.Esperar(2f);
		Assert.Equal(2, Motor.GetMarchaActual());
		// In gear 2 the rpm is three times wheel rpm times the ratio: 3 × 400 × 2.5 = 3000.
		Assert.Equal(3 * 400 * 2.5f, Motor.GetRpm(), 0);
		Assert.Equal(3 * 400 * 2.5f, Velocimetro.GetRpm(), 0);
	}

	[Fact]
	public void SaltarVariasMarchasNoDaFuegoYLasVueltasSeLimitan ()
	{
		// With a high wheel rpm, jumping from gear 0 to gear 2 gives no fire, and the engine rpm
		// settles at 10000 while the speedometer shows 8000.
		DespuesDeLaSalida(5000);
		Velocidad(120);
		Escena.Esperar(0.02f);
		Assert.Equal(2, Motor.GetMarchaActual());
		Assert.False(Motor.fuego_escape.activeSelf);
		Escena.Esperar(1f);
		Assert.Equal(10000, Motor.GetRpm());
		Assert.Equal(8000, Velocimetro.GetRpm());
	}

	[Fact]
	public void DerrapandoEnTierraLasVueltasOscilanAlrededorDe7000 ()
	{
		DespuesDeLaSalida(400);
		Escena.Pisar(coche, "Tierra");
		Ruedas[3].sidewaysSlip = 0.5f;
		Escena.Esperar(2f);
		for (int i = 0; i < 50; i++)
		{
			Escena.Esperar(0.02f);
			Assert.InRange(Motor.GetRpm(), 6900, 7100);
		}

		Ruedas[3].sidewaysSlip = 0.1f;
		Escena.Esperar(2f);
		// Once the slip drops to 0.1 the rpm falls back to the gear 0 value: 3 × 400 × 3.5 = 4200.
		Assert.Equal(3 * 400 * 3.5f, Motor.GetRpm(), 0);
	}
}
