// Stand-in for the Unity engine's math and physics types: vectors, quaternions, colours, Mathf,
// Random, and the raycast against the scene's colliders.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		/** Interpolates with t clamped to 0..1 */
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Max(0f, Mathf.Min(1f, t));
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/** Rotates about z, then x, then y, by the given degrees */
		public static Quaternion Euler(Vector3 euler)
		{
			return Axis(0f, 1f, 0f, euler.y) * Axis(1f, 0f, 0f, euler.x) * Axis(0f, 0f, 1f, euler.z);
		}

		private static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }

		public static float Max(float a, float b) { return Math.Max(a, b); }

		public static float Min(float a, float b) { return Math.Min(a, b); }

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

		public static float Floor(float f) { return (float)Math.Floor(f); }

		public static float Round(float f) { return (float)Math.Round(f); }

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }

		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/** A uniform number in [0, 1] */
		public static float value { get { return (float)generator.NextDouble(); } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/** The nearest collider in front of the ray, on an active object, whose box holds the ray's x and y */
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject gameObject in Engine.objects)
			{
				Collider collider = gameObject.GetComponent<Collider>();
				if (collider == null || !gameObject.activeInHierarchy)
				{
					continue;
				}
				Vector3 position = gameObject.transform.position;
				Vector3 scale = gameObject.transform.localScale;
				// Unity's Physics.Raycast follows the ray's direction and tests each collider's
				// real shape. This stub ignores the direction and the shape. A hit is the nearest
				// active object with a Collider that lies ahead of the origin in z and within five
				// times its x scale in x and five times its z scale in y.
				float distance = position.z - ray.origin.z;
				if (distance > 0f && distance < nearest &&
					Math.Abs(ray.origin.x - position.x) <= scale.x * 5f && Math.Abs(ray.origin.y - position.y) <= scale.z * 5f)
				{
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
