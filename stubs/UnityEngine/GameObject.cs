// Stand-in for the Unity engine (the host), which can't be had here: scene objects, components,
// SendMessage and the player loop's steps. No physics, audio or rendering is simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		internal static readonly List<GameObject> todos = new List<GameObject>();
		internal readonly List<Component> componentes = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			todos.Add(this);
			transform = AddComponent<Transform>();
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public void SetActive(bool value) { activeSelf = value; }

		public static GameObject Find(string name) => todos.FirstOrDefault(g => g.activeSelf && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => todos.FirstOrDefault(g => g.activeSelf && g.tag == tag);

		public Component GetComponent(Type type) => componentes.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponents<T>() where T : Component => componentes.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			componentes.Add(c);
			return c;
		}

		/// <summary>Calls the named method, private too, on each script of this object, as Unity does.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				script.Llamar(methodName, value);
		}
	}

	/// <summary>The host's part: Unity's player loop, stepped by the program that plays Unity.</summary>
	public static class Host
	{
		static readonly List<(IEnumerator rutina, float hasta)> rutinas = new List<(IEnumerator, float)>();

		/// <summary>Empties the scene and resets time, input and coroutines, as a new scene load.</summary>
		public static void Clear()
		{
			GameObject.todos.Clear();
			rutinas.Clear();
			Input.ejes.Clear();
			Time.time = 0;
		}

		/// <summary>One frame of dt seconds: Awake (all first), Start, FixedUpdate, Update, due coroutines, LateUpdate.</summary>
		public static void Step(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			MonoBehaviour[] activos() => GameObject.todos.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour s in activos().Where(s => !s.despierto))
			{
				s.despierto = true;
				s.Llamar("Awake");
			}
			foreach (MonoBehaviour s in activos().Where(s => s.enabled && !s.iniciado))
			{
				s.iniciado = true;
				s.Llamar("Start");
			}
			void llamar(string paso)
			{
				foreach (MonoBehaviour s in activos().Where(s => s.enabled && s.iniciado)) s.Llamar(paso);
			}
			llamar("FixedUpdate");
			llamar("Update");
			var debidas = rutinas.Where(r => r.hasta <= Time.time).ToList();
			rutinas.RemoveAll(debidas.Contains);
			debidas.ForEach(r => Avanzar(r.rutina));
			llamar("LateUpdate");
		}

		internal static void Avanzar(IEnumerator rutina)
		{
			if (rutina.MoveNext())
				rutinas.Add((rutina, Time.time + (rutina.Current is WaitForSeconds w ? w.seconds : 0)));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
