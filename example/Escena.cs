/*
 * Builds the race scene in code and drives it frame by frame for the example program and the
 * tests. Construir clears the shared Host state and creates the two grounds. It then creates the
 * player car, with its scripts wired to wheels, gear tables, friction curves and effect objects,
 * followed by the AI car and the scene-wide objects, and returns the player car. Ruedas and Pisar
 * then reach that car's wheels, and Esperar advances time in fixed steps of Paso, so every timed
 * check is a whole number of frames.
 */
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the race scene as Unity would load it, with each script's public fields
/// set as in the Inspector, and runs its frames. Art and sound are blank placeholders.
/// </summary>
public static class Escena
{
	/// <summary>
	/// Length of one frame in seconds; one second of Esperar is 50 frames, and a 0.36 s wait is 18.
	/// </summary>
	public const float Paso = 0.02f;

	public static GameObject Construir ()
	{
		// Clearing first makes every call start from an empty scene, so each test instance that
		// calls Construir gets its own fresh car instead of piling objects onto the previous
		// scene.
		Host.Clear();
		// Each ground is tagged with its own name, and Pisar later finds it by that name; the
		// wheels start on asphalt.
		Suelo("Tierra");
		Collider asfalto = Suelo("Asfalto").GetComponent<Collider>();

		GameObject coche = new GameObject("Monoplaza") { tag = "Player" };
		coche.AddComponent<Rigidbody>();
		ParametrosCoche parametros = coche.AddComponent<ParametrosCoche>();
		parametros.wheel_collider_delantero_izquierdo = Rueda("RuedaDelanteraIzquierda", asfalto);
		parametros.wheel_collider_delantero_derecho = Rueda("RuedaDelanteraDerecha", asfalto);
		parametros.wheel_collider_trasero_izquierdo = Rueda("RuedaTraseraIzquierda", asfalto);
		parametros.wheel_collider_trasero_derecho = Rueda("RuedaTraseraDerecha", asfalto);
		// Seven ratios against six speed limits: each limit ends one gear, so gears run 0 to 6 and
		// the gear number indexes this array, e.g. gear 2 uses 2.5.
		parametros.relaciones_marchas = new float[] { 3.5f, 3f, 2.5f, 2f, 1.7f, 1.5f, 1.3f };
		parametros.velocidades_maximas_marchas = new float[] { 50, 100, 150, 200, 250, 300 };
		parametros.factor_drifting = 0.5f;
		// Sideways slip threshold for a drift; the tests probe it with 0.29, which stays below it,
		// and -0.3, whose size reaches it.
		parametros.sideways_slip_minimo_derrape = 0.3f;
		// One curve per surface that differs only in stiffness, 1 on asphalt and 0.6 on dirt,
		// which is what the tests read back from the wheels.
		parametros.curvas_asfalto = new[] { Curva(1f) };
		parametros.curvas_tierra = new[] { Curva(0.6f) };
		ParametrosEspecialesCoche especiales = coche.AddComponent<ParametrosEspecialesCoche>();
		especiales.salud = 100;
		especiales.gasolina = 100;
		coche.AddComponent<ControlCochePlayer>();
		Motor motor = coche.AddComponent<Motor>();
		motor.rpm_modo_0 = true;
		motor.clip_escape = new AudioClip { name = "escape" };
		// Starts inactive; the tests expect it to light only briefly after a single gear change.
		motor.fuego_escape = Objeto("FuegoEscape", false);
		coche.AddComponent<RPM>().rpm_modo_0 = true;
		EfectosCoche efectos = coche.AddComponent<EfectosCoche>();
		efectos.clip_derrape_asfalto = new AudioClip { name = "derrape_asfalto" };
		efectos.shadow = Objeto("Sombra", true);
		efectos.objeto_estela_general_arena = Objeto("EstelaArena", false);
		// The trail gets a particle system so its startSpeed and emission can be read back.
		efectos.objeto_estela_general_arena.AddComponent<ParticleSystem>();
		efectos.objeto_particulas_derrape_asfalto = Objeto("ParticulasDerrape", false);
		coche.AddComponent<GestionGasolinaPlayer>();
		coche.AddComponent<DamageManagerPlayer>().humo_reventado = Objeto("HumoReventado", false);
		MaterialesCoche materiales = coche.AddComponent<MaterialesCoche>();
		materiales.carroceria = Objeto("Carroceria", true);
		materiales.aleron_delantero = Objeto("AleronDelantero", true);
		materiales.aleron_trasero = Objeto("AleronTrasero", true);
		// Each painted piece needs a Renderer so a material can be assigned to it.
		foreach (GameObject pieza in new[] { materiales.carroceria, materiales.aleron_delantero, materiales.aleron_trasero })
			pieza.AddComponent<Renderer>();
		// Indexed by VariablesGlobales.coche_seleccionado, so index 2 paints the pieces with
		// "Verde".
		materiales.array_materiales = new[] { new Material { name = "Rojo" }, new Material { name = "Azul" }, new Material { name = "Verde" } };
		coche.AddComponent<Reset>();

		GameObject ia = new GameObject("MonoplazaIA");
		ia.AddComponent<Rigidbody>();
		ia.AddComponent<EfectosMonoplazaIA>().objeto_estela_tierra = Objeto("EstelaTierraIA", true);
		ia.GetComponent<EfectosMonoplazaIA>().objeto_estela_tierra.AddComponent<ParticleSystem>();

		// A three-second countdown before the start is allowed, which the tests check on both
		// sides at 2.9 s and 3.1 s.
		new GameObject("GameLogic").AddComponent<GestionarSalida>().cuenta_atras = 3;
		PoolManager pool = new GameObject("PoolManager").AddComponent<PoolManager>();
		// Two pooled explosions; the tests expect exactly one of them to become active when the
		// car is destroyed.
		pool.explosiones = new[] { Objeto("Explosion1", false), Objeto("Explosion2", false) };
		new GameObject("CamaraExterior").AddComponent<CarSmoothFollow>().target = coche.transform;
		new GameObject("Sonido_Motor").AddComponent<AudioSource>().clip = new AudioClip { name = "motor" };
		return coche;
	}

	/// <summary>The car's wheels: front left, front right, rear left, rear right.</summary>
	public static WheelCollider[] Ruedas (GameObject coche)
	{
		ParametrosCoche parametros = coche.GetComponent<ParametrosCoche>();
		// The order is fixed, so indices 2 and 3 are always the rear wheels that the drift
		// commands set.
		return new[] { parametros.GetWheelColliderDelanteroIzquierdo(), parametros.GetWheelColliderDelanteroDerecho(), parametros.GetWheelColliderTraseroIzquierdo(), parametros.GetWheelColliderTraseroDerecho() };
	}

	/// <summary>Puts all four wheels on the ground named suelo, or in the air for "aire".</summary>
	public static void Pisar (GameObject coche, string suelo)
	{
		// A null ground collider leaves the wheels touching nothing; any other name must belong to
		// an existing object.
		Collider collider = suelo == "aire" ? null : GameObject.Find(suelo).GetComponent<Collider>();
		foreach (WheelCollider rueda in Ruedas(coche)) {rueda.groundCollider = collider;}
	}

	/// <summary>Runs t seconds of frames.</summary>
	public static void Esperar (float t)
	{
		// The step count is t / Paso rounded, e.g. 0.1 s gives 5 frames and 4.9 s gives 245, while
		// anything under 0.01 s runs none.
		for (int i = 0; i < System.Math.Round(t / Paso); i++) {Host.Step(Paso);}
	}

	static GameObject Objeto (string nombre, bool activo)
	{
		GameObject objeto = new GameObject(nombre);
		objeto.SetActive(activo);
		return objeto;
	}

	static GameObject Suelo (string etiqueta)
	{
		GameObject suelo = new GameObject(etiqueta) { tag = etiqueta };
		suelo.AddComponent<Collider>();
		return suelo;
	}

	static WheelCollider Rueda (string nombre, Collider suelo)
	{
		WheelCollider rueda = new GameObject(nombre).AddComponent<WheelCollider>();
		rueda.groundCollider = suelo;
		return rueda;
	}

	static CurvaDeFriccion Curva (float rigidez)
	{
		// Only the stiffness factor varies; every other curve point is the same for both surfaces.
		return new CurvaDeFriccion {
			forward_friction_extremum_slip = 0.4f, forward_friction_extremum_value = 1, forward_friction_asymptote_slip = 0.8f,
			forward_friction_asymptote_value = 0.5f, forward_friction_stiffness_factor = rigidez,
			sideways_friction_extremum_slip = 0.2f, sideways_friction_extremum_value = 1, sideways_friction_asymptote_slip = 0.5f,
			sideways_friction_asymptote_value = 0.75f, sideways_friction_stiffness_factor = rigidez };
	}
}
