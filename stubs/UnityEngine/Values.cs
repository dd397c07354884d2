// Stand-in for the Unity engine (the host): the value types and static helpers the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random azar = new System.Random();
		/// <summary>Integers: max exclusive.</summary>
		public static int Range(int min, int max) => azar.Next(min, max);
		public static float Range(float min, float max) => min + (float)azar.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> ejes = new Dictionary<string, float>();
		/// <summary>
		/// An axis that was never set gives 0 in this stub, unlike Unity, which throws for an axis
		/// not set up.
		/// </summary>
		public static float GetAxis(string axisName) => ejes.TryGetValue(axisName, out float v) ? v : 0;
		/// <summary>Host side: what the keyboard or pad would set.</summary>
		public static void SetAxis(string axisName, float value) { ejes[axisName] = value; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// This stub ignores both bounds, while Unity keeps them and shows the field as a slider.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
