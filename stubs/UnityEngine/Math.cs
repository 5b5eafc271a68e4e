// Stand-in for the Unity engine (UnityEngine.Vector2, Vector3, Rect, Color, Mathf, Random): the value
// types and math helpers that the game uses.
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

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		public static Vector2 one
		{
			get { return new Vector2(1f, 1f); }
		}

		public static Vector2 Scale(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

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
			return ToString("F1");
		}

		public string ToString(string format)
		{
			return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ")";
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

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ", " + z.ToString("F1", CultureInfo.InvariantCulture) + ")";
		}
	}

	public struct Rect
	{
		float xMinValue;
		float yMinValue;
		float widthValue;
		float heightValue;

		public Rect(float x, float y, float width, float height)
		{
			xMinValue = x;
			yMinValue = y;
			widthValue = width;
			heightValue = height;
		}

		public float width
		{
			get { return widthValue; }
		}

		public float height
		{
			get { return heightValue; }
		}

		/// <summary>Setting xMin keeps xMax (the width changes), as the engine does; likewise for the others.</summary>
		public float xMin
		{
			get { return xMinValue; }
			set
			{
				float oldMax = xMax;
				xMinValue = value;
				widthValue = oldMax - value;
			}
		}

		public float yMin
		{
			get { return yMinValue; }
			set
			{
				float oldMax = yMax;
				yMinValue = value;
				heightValue = oldMax - value;
			}
		}

		public float xMax
		{
			get { return xMinValue + widthValue; }
			set { widthValue = value - xMinValue; }
		}

		public float yMax
		{
			get { return yMinValue + heightValue; }
			set { heightValue = value - yMinValue; }
		}

		/// <summary>True when the point lies inside (min edges included, max edges excluded).</summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public static bool operator ==(Rect a, Rect b)
		{
			return a.xMinValue == b.xMinValue && a.yMinValue == b.yMinValue && a.widthValue == b.widthValue && a.heightValue == b.heightValue;
		}

		public static bool operator !=(Rect a, Rect b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Rect && this == (Rect)other;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(xMinValue, yMinValue, widthValue, heightValue);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", xMinValue, yMinValue, widthValue, heightValue);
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

		public static Color black
		{
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		public static Color gray
		{
			get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
		}

		public static Color red
		{
			get { return new Color(1f, 0f, 0f, 1f); }
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		public static Color yellow
		{
			get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); }
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			if (value < 0f)
			{
				return 0f;
			}
			return value > 1f ? 1f : value;
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}
	}

	/// <summary>
	/// The engine's random numbers. Seeded from the env var UNITY_RANDOM_SEED when set (tests: set it and
	/// call Engine.Reset for a repeatable sequence), otherwise from the clock.
	/// </summary>
	public static class Random
	{
		static System.Random generator;

		/// <summary>
		/// Unity picks its own seed at start-up and reads no such variable, and it sets a seed
		/// through Random.InitState. Here the sequence restarts only when this method runs: it
		/// rereads the variable each time and otherwise falls back to a System.Random with no seed.
		/// </summary>
		internal static void Reseed()
		{
			string seed = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
			int value;
			if (!string.IsNullOrEmpty(seed) && int.TryParse(seed, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				generator = new System.Random(value);
			}
			else
			{
				generator = new System.Random();
			}
		}

		static System.Random Generator
		{
			get
			{
				if (generator == null)
				{
					Reseed();
				}
				return generator;
			}
		}

		/// <summary>An int in [min, max); min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return Generator.Next(min, max);
		}

		/// <summary>A float in [0, 1] (both ends included).</summary>
		public static float value
		{
			get { return (float)(Generator.Next(0, 16777217) / 16777216.0); }
		}
	}
}
