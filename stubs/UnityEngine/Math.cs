// Stand-in for the Unity engine: vectors, transforms, time, input and saved settings.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a){ return a * d; }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b){ return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b){ return !(a == b); }
		public override bool Equals(object o){ return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString(){ return "(" + x + ", " + y + ", " + z + ")"; }
		public static float Dot(Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){ return a + (b - a) * Mathf.Clamp01(t); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
	}

	// Holds Euler angles in degrees.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)Math.PI / 180f, Rad2Deg = 180f / (float)Math.PI;
		public static float Min(float a, float b){ return Math.Min(a, b); }
		public static float Clamp01(float v){ return Math.Clamp(v, 0f, 1f); }
		public static int Clamp(int v, int min, int max){ return v < min ? min : v > max ? max : v; }
		public static float Lerp(float a, float b, float t){ return a + (b - a) * Clamp01(t); }
		// Lerp the short way round the circle.
		public static float LerpAngle(float a, float b, float t){ return a + (((b - a) % 360 + 540) % 360 - 180) * Clamp01(t); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float value { get { return (float)random.NextDouble(); } }
		public static float Range(float min, float max){ return min + (max - min) * value; }
		public static int Range(int min, int max){ return max > min ? random.Next(min, max) : min; }
	}

	public class Transform : Component, IEnumerable {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = Vector3.one, eulerAngles;
		/// <summary>
		/// Local and world angles are one field here, so a parent's rotation never adds in, unlike
		/// Unity, where eulerAngles is the world rotation.
		/// </summary>
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } set { eulerAngles = value.eulerAngles; } }
		/// <summary>
		/// World position is the sum of local positions up the parent chain, with parent rotation
		/// and scale ignored, unlike Unity, which applies both.
		/// </summary>
		public Vector3 position {
			get { return _parent ? _parent.position + localPosition : localPosition; }
			set { localPosition = _parent ? value - _parent.position : value; }
		}
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				if (_parent) _parent.children.Remove(this);
				_parent = value;
				if (value) value.children.Add(this);
				position = world;
			}
		}
		/// <summary>
		/// forward comes only from this transform's own x and y angles, so turning a parent does
		/// not change it, unlike Unity.
		/// </summary>
		public Vector3 forward {
			get {
				float x = eulerAngles.x * Mathf.Deg2Rad, y = eulerAngles.y * Mathf.Deg2Rad;
				return new Vector3((float)(Math.Cos(x) * Math.Sin(y)), (float)-Math.Sin(x), (float)(Math.Cos(x) * Math.Cos(y)));
			}
		}
		public IEnumerator GetEnumerator(){ return children.ToArray().GetEnumerator(); }
		// The old form: turns by an angle in radians about the axis.
		public void RotateAround(Vector3 axis, float angle){ eulerAngles = eulerAngles + axis * angle * Mathf.Rad2Deg; }
	}

	public class RectTransform : Transform {
		public Vector3 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { F }

	public static class Input {
		public static Vector3 mousePosition;
		static HashSet<string> down = new HashSet<string>();
		// Host side: a key or button is down for the next frame.
		public static void Press(string keyOrButton){ down.Add(keyOrButton); }
		internal static void EndFrame(){ down.Clear(); }
		public static bool GetKeyDown(KeyCode key){ return down.Contains(key.ToString()); }
		public static bool GetButtonDown(string buttonName){ return down.Contains(buttonName); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the life of the process, unlike Unity, which
		/// keeps PlayerPrefs on disk between runs.
		/// </summary>
		public static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key){ return values.ContainsKey(key); }
		public static string GetString(string key){ return values.TryGetValue(key, out object v) ? (string)v : ""; }
		public static int GetInt(string key){ return values.TryGetValue(key, out object v) ? (int)v : 0; }
		public static void SetString(string key, string value){ values[key] = value; }
		public static void SetInt(string key, int value){ values[key] = value; }
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}
}
