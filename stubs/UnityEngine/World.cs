// Stand-in for the Unity engine (input, camera, physics, sound, WWW): a plain replacement, not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// One pointer: the mouse, and also the one touch. The console player sets it for each frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool held, down, up, touching;
		internal static KeyCode? key;
		internal static TouchPhase phase;

		internal static Vector2 guiPointer { get { return new Vector2(mousePosition.x, Screen.height - mousePosition.y); } }
		/// <summary>
		/// The button number is ignored, so every button reports the one pointer's state, unlike
		/// Unity, which tracks each button apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetKeyDown(KeyCode code) { return key == code; }
		public static int touchCount { get { return touching ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and never checked, whereas Unity throws for an index beyond
		/// touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { phase = phase, position = mousePosition }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;

		public static Camera main {
			get {
				foreach(GameObject go in GameObject.scene)
					if(go.active && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		float HalfHeight { get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		public Ray ScreenPointToRay(Vector3 p) {
			float x = (p.x / Screen.width * 2 - 1) * HalfHeight * Aspect, y = (p.y / Screen.height * 2 - 1) * HalfHeight;
			Quaternion q = transform.rotation;
			if(orthographic) return new Ray(transform.position + q * new Vector3(x, y, 0), q * new Vector3(0, 0, 1));
			return new Ray(transform.position, q * new Vector3(x, y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float depth = orthographic ? 1 : c.z;
			return new Vector3((c.x / (depth * HalfHeight * Aspect) + 1) / 2 * Screen.width,
				(c.y / (depth * HalfHeight) + 1) / 2 * Screen.height, c.z);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

		static List<T> All<T>() where T : Component {
			var found = new List<T>();
			foreach(GameObject go in GameObject.scene)
				if(go.active) foreach(Component c in go.components) if(c is T t) found.Add(t);
			return found;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit { distance = distance };
			bool found = false;
			foreach(Collider c in All<Collider>()) {
				if((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d = c is SphereCollider s ? HitSphere(ray, s) : HitBox(ray, (BoxCollider)c);
				// A ray that starts inside a sphere or box hits it at distance 0 here, while
				// Unity's Raycast skips colliders that contain the ray's origin.
				if(d >= 0 && d <= hit.distance) {
					hit = new RaycastHit { transform = c.transform, collider = c, distance = d, point = ray.origin + ray.direction * d };
					found = true;
				}
			}
			return found;
		}

		static float HitSphere(Ray ray, SphereCollider s) {
			Vector3 m = ray.origin - s.transform.position;
			float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - s.radius * s.radius, disc = b * b - c;
			if(disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : (c <= 0 ? 0 : -1);
		}

		static float HitBox(Ray ray, BoxCollider box) {
			Vector3 lo = box.transform.position - box.size / 2, hi = box.transform.position + box.size / 2;
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
			for(int i = 0; i < 3; i++) {
				if(Math.Abs(d[i]) < 1e-7f) { if(o[i] < l[i] || o[i] > h[i]) return -1; continue; }
				float t1 = (l[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}

		static bool Overlap(Collider a, Collider b) {
			if(a is BoxCollider) { (a, b) = (b, a); if(a is BoxCollider) return false; }
			SphereCollider s = (SphereCollider)a;
			Vector3 p = s.transform.position;
			if(b is SphereCollider t) return (t.transform.position - p).magnitude < s.radius + t.radius;
			BoxCollider bx = (BoxCollider)b;
			Vector3 c = bx.transform.position, half = bx.size / 2;
			var nearest = new Vector3(Math.Clamp(p.x, c.x - half.x, c.x + half.x), Math.Clamp(p.y, c.y - half.y, c.y + half.y), Math.Clamp(p.z, c.z - half.z, c.z + half.z));
			return (nearest - p).magnitude < s.radius;
		}

		// One fixed step, in a few parts so that fast spheres meet: rigidbodies move by their velocity,
		// spheres bounce apart, then triggers report entries.
		internal static void Step(float dt) {
			List<Collider> colliders = All<Collider>();
			for(int part = 0; part < 4; part++) {
				// No gravity is applied, unlike Unity, where a Rigidbody falls by default.
				foreach(Rigidbody rb in All<Rigidbody>()) {
					rb.transform.position += rb.velocity * (dt / 4);
					rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt / 4);
				}
				for(int i = 0; i < colliders.Count; i++)
					for(int j = i + 1; j < colliders.Count; j++)
						if(!colliders[i].isTrigger && !colliders[j].isTrigger && colliders[i] is SphereCollider a && colliders[j] is SphereCollider b) Bounce(a, b);
			}
			// Triggers fire without any Rigidbody and only on entry: leaving just clears the pair,
			// whereas Unity needs a Rigidbody on one side and also sends OnTriggerExit.
			for(int i = 0; i < colliders.Count; i++)
				for(int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if(a.isTrigger == b.isTrigger) continue;
					bool now = Overlap(a, b);
					if(now && inside.Add((a, b))) {
						Player.Send(a.gameObject, "OnTriggerEnter", b, true);
						Player.Send(b.gameObject, "OnTriggerEnter", a, true);
					} else if(!now) inside.Remove((a, b));
				}
		}

		static void Bounce(SphereCollider a, SphereCollider b) {
			Rigidbody ra = a.rigidbody, rb = b.rigidbody;
			if(!ra || !rb) return;
			Vector3 delta = b.transform.position - a.transform.position;
			float dist = delta.magnitude, overlap = a.radius + b.radius - dist;
			if(overlap <= 0 || dist < 1e-6f) return;
			Vector3 n = delta / dist;
			float total = ra.mass + rb.mass;
			a.transform.position -= n * (overlap * rb.mass / total);
			b.transform.position += n * (overlap * ra.mass / total);
			float closing = Vector3.Dot(ra.velocity - rb.velocity, n);
			if(closing <= 0) return;
			ra.velocity -= n * (2 * rb.mass / total * closing);
			rb.velocity += n * (2 * ra.mass / total * closing);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float endTime = -1;
		public bool isPlaying { get { return Time.time < endTime; } }
		/// <summary>
		/// Only logs and marks the source as playing for the clip's length; no sound is made,
		/// unlike Unity.
		/// </summary>
		public void Play() {
			Debug.Log("sound: " + (clip ? clip.name : name) + " plays");
			endTime = Time.time + (clip ? clip.length : 0);
		}
		public void Stop() { endTime = -1; }
	}

	// Reads a file:// path or an http address on this machine at once; a coroutine that yields it goes on next frame.
	public class WWW
	{
		public string url, error;
		public byte[] bytes = new byte[0];

		public WWW(string url) {
			this.url = url;
			try {
				var uri = new Uri(url);
				if(uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
				else if(uri.IsLoopback) bytes = new HttpClient().GetByteArrayAsync(uri).Result;
				else error = "not on this machine: " + url;
			} catch(Exception e) {
				error = e.Message;
			}
		}

		// Sized from the PNG header; anything else gives Unity's 8x8 placeholder.
		public Texture2D texture {
			get {
				bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				return new Texture2D(png ? BigEndian(16) : 8, png ? BigEndian(20) : 8) { name = Path.GetFileNameWithoutExtension(url) };
			}
		}
		int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
	}
}
