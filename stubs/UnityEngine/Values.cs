// Stand-in for the game engine's value types (UnityEngine): vectors, colour, maths, random, time,
// keys and rays, with only what the game's scripts use.
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}
		/// <summary>
		/// Any index other than 0 or 1 gives z here, while Unity throws for indices outside 0 to 2.
		/// </summary>
		internal float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
		}
		public float magnitude {
			get { return (float)System.Math.Sqrt(x * x + y * y + z * z); }
		}
		public Vector3 normalized {
			get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}
		internal static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}
		internal static Vector3 Unscale(Vector3 a, Vector3 b) {
			return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
		}
		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 operator -(Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color yellow {
			get { return new Color(1, 0.92f, 0.016f, 1); }
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return System.Math.Abs(f);
		}
		/// <summary>
		/// A negative t keeps C#'s negative remainder, so PingPong(−1, 2) gives −1 here, while
		/// Unity gives 1.
		/// </summary>
		public static float PingPong(float t, float length) {
			float r = t % (2 * length);
			return r <= length ? r : 2 * length - r;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time {
		public static float deltaTime {
			// Fixed at 1/30 however much time passes, unlike Unity's measured frame time.
			get { return 1 / 30f; }
		}
	}

	public enum KeyCode { A, Escape }

	public struct Ray {
		public Vector3 origin;
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			dir = direction.normalized;
		}
		public Vector3 direction {
			get { return dir; }
			set { dir = value.normalized; }
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}
}
