// Stand-in for the Unity engine (values, time, screen, settings, prefs, resources): a plain replacement, not Unity itself.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity's order: z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z) {
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}
		static Quaternion Axis(float ax, float ay, float az, float degrees) {
			double h = degrees * Math.PI / 360, s = Math.Sin(h);
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(h));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return "[" + x + " " + y + " " + width + " " + height + "]"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static bool Approximately(float a, float b) { return Math.Abs(a - b) < 1e-6f * Math.Max(1, Math.Max(Math.Abs(a), Math.Abs(b))); }

		public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime, float maxSpeed) {
			float dt = Time.deltaTime;
			if(dt <= 0) return current;
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime, x = omega * dt;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float maxChange = maxSpeed * smoothTime;
			float change = Math.Clamp(current - target, -maxChange, maxChange);
			float temp = (velocity + omega * change) * dt;
			velocity = (velocity - omega * temp) * exp;
			float result = current - change + (change + temp) * exp;
			if(target - current > 0 == result > target) { result = target; velocity = 0; }
			return result;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with a fixed 7, so each run draws the same sequence, whereas Unity seeds its
		/// generator differently on each start.
		/// </summary>
		static System.Random generator = new System.Random(7);
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		internal static float frameTime = 1f / 30;
		static Stopwatch clock = Stopwatch.StartNew();
		/// <summary>
		/// A fixed frame length scaled by timeScale, not the measured frame time Unity gives; time
		/// is also a writable field here, where Unity keeps it read-only.
		/// </summary>
		public static float deltaTime { get { return frameTime * timeScale; } }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
		/// <summary>
		/// The fullscreen argument is ignored; Unity also switches the window mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Application
	{
		/// <summary>
		/// Only logs and raises Player.quit, where Unity closes the application; OpenURL likewise
		/// only logs instead of opening the address.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); Player.quit = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
	}

	// Kept in one file, "key=value" a line: BOWLING_PREFS names it, else ~/.bowling/PlayerPrefs.txt.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		public static string path = Environment.GetEnvironmentVariable("BOWLING_PREFS") ??
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bowling", "PlayerPrefs.txt");

		static Dictionary<string, int> Values {
			get {
				if(values == null) {
					values = new Dictionary<string, int>();
					if(File.Exists(path))
						foreach(string line in File.ReadAllLines(path)) {
							int i = line.LastIndexOf('=');
							if(i > 0) values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
						}
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
		/// <summary>
		/// Each SetInt rewrites the whole file at once, where Unity writes to disk on
		/// PlayerPrefs.Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			var lines = new List<string>();
			foreach(var pair in values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public enum KeyCode { Escape, Menu }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextureFormat { ARGB32 }
}
