// Stand-in for the Unity engine (the host): the components the scripts use. Values that physics,
// audio or the keyboard would set are plain fields that the host side sets.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public string tag => gameObject.tag;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public static implicit operator bool(Component c) => c != null;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool despierto, iniciado;

		public void StartCoroutine(IEnumerator routine) { Host.Avanzar(routine); }

		internal void Llamar(string metodo, params object[] valores)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			GetType().GetMethod(metodo, flags, null, Array.ConvertAll(valores, v => v.GetType()), null)?.Invoke(this, valores);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public enum ForceMode { VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		/// <summary>Only VelocityChange is used: the force is added to the velocity at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}

	public class Collider : Component { }

	public struct WheelFrictionCurve
	{
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit
	{
		public Collider collider;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float rpm;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		/// <summary>Host side: what the wheel touches (null in the air) and its sideways slip.</summary>
		public Collider groundCollider;
		public float sidewaysSlip;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { collider = groundCollider, sidewaysSlip = sidewaysSlip };
			return groundCollider != null;
		}
	}

	public class AudioClip
	{
		public string name;
	}

	public enum AudioRolloffMode { Custom }

	public class AudioSource : Component
	{
		public bool mute, loop;
		public float volume = 1, pitch = 1;
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public void Play() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class ParticleSystem : Component
	{
		public float startSpeed;
		public bool enableEmission = true;
	}

	public class Material
	{
		public string name;
	}

	public class Renderer : Component
	{
		public Material material;
	}
}
