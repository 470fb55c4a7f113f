// Stand-in for the Unity engine's value types and static services (vectors, colours, layers, maths,
// random numbers, log, time, saved preferences, input): only the members the game's scripts, the
// example and the tests call. A plain replacement, not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 right => new Vector2(1f, 0f);
		public static Vector2 left => new Vector2(-1f, 0f);
		public static Vector2 up => new Vector2(0f, 1f);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator *(float d, Vector2 a) => a * d;
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
		public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right => new Vector3(1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		/// <summary>
		/// Math.Clamp throws when min exceeds max, unlike Unity's Mathf.Clamp, which does not
		/// throw.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed 1, restored by Engine.Reset, repeats the same draws every run, unlike
		/// Unity, whose seed varies between runs.
		/// </summary>
		internal static System.Random source = new System.Random(1);

		/// <summary>The max is excluded.</summary>
		public static int Range(int min, int max) => source.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
	}

	/// <summary>Kept in memory; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory and are lost when the program ends, unlike Unity, which stores
		/// them on disk.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	/// <summary>
	/// Only eight keys exist here, unlike Unity's full list, so hold rejects any other letter.
	/// </summary>
	public enum KeyCode { A, D, I, J, K, L, S, W }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>The host sets the keys held down, the mouse position and the touches.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}
}
