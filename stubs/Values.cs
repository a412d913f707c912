// Stand-in for the Unity engine (UnityEngine): the value types the scripts use.
// Written for Montezuma Puzzle from the calls its scripts make; no rotation or scale maths.
namespace UnityEngine
{
	/// <summary>
	/// Vector2 - a point on the plane.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float vx, float vy )
		{
			x = vx;
			y = vy;
		}
	}

	/// <summary>
	/// Vector3 - a point in space.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float vx, float vy, float vz = 0.0f )
		{
			x = vx;
			y = vy;
			z = vz;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}

		public static Vector3 operator -( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		}
	}

	/// <summary>
	/// Quaternion - a rotation, kept as its euler angles.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
	}

	/// <summary>
	/// Color - red, green, blue and alpha.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color( float cr, float cg, float cb, float ca )
		{
			r = cr;
			g = cg;
			b = cb;
			a = ca;
		}
	}

	/// <summary>
	/// Bounds - a box; only its size is used.
	/// </summary>
	public struct Bounds
	{
		public Vector3 size;
	}

	public enum KeyCode { Escape }

	public enum RuntimePlatform { Android }
}
