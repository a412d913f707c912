// Stand-in for the Unity engine (UnityEngine): camera, sprites, audio and 2D colliders.
// Written for Montezuma Puzzle from the calls its scripts make; nothing is drawn and no sound is made.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Camera - orthographic: orthographicSize is half the screen's height in world units.
	/// </summary>
	public class Camera : Component
	{
		public bool orthographic = true;
		public float orthographicSize = 5.0f;

		/// <summary>
		/// The camera of the object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag( "MainCamera" ).GetComponent<Camera>(); }
		}

		private float Unit()
		{
			return 2.0f * orthographicSize / Screen.height;
		}

		public Vector3 ScreenToWorldPoint( Vector3 p )
		{
			Vector3 c = transform.position;
			return new Vector3( c.x + ( p.x - Screen.width * 0.5f ) * Unit(), c.y + ( p.y - Screen.height * 0.5f ) * Unit(), c.z + p.z );
		}

		public Vector3 WorldToScreenPoint( Vector3 p )
		{
			Vector3 c = transform.position;
			return new Vector3( ( p.x - c.x ) / Unit() + Screen.width * 0.5f, ( p.y - c.y ) / Unit() + Screen.height * 0.5f, p.z - c.z );
		}
	}

	/// <summary>
	/// Sprite - a blank placeholder image with a name and a size in world units.
	/// </summary>
	public class Sprite : Object
	{
		public Bounds bounds;

		public Sprite( string spriteName, float width, float height )
		{
			name = spriteName;
			bounds.size = new Vector3( width, height );
		}
	}

	/// <summary>
	/// SpriteRenderer - the sprite an object shows, and its tint.
	/// </summary>
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	}

	/// <summary>
	/// AudioClip - a named sound of some seconds.
	/// </summary>
	public class AudioClip : Object
	{
		public float length;

		public AudioClip( string clipName, float seconds )
		{
			name = clipName;
			length = seconds;
		}
	}

	/// <summary>
	/// AudioSource - prints what it plays; it is playing until its clip's length has passed.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		private AudioClip pPlaying;
		private float fStart;

		public bool isPlaying
		{
			get { return pPlaying != null && Engine.fTime - fStart < pPlaying.length; }
		}

		public void Play()
		{
			pPlaying = clip;
			fStart = Engine.fTime;
			Console.WriteLine( "audio: play " + clip.name );
		}

		public void Pause()
		{
			pPlaying = null;
			Console.WriteLine( "audio: pause " + clip.name );
		}
	}

	/// <summary>
	/// Collider2D - a shape that Physics2D finds under a point.
	/// </summary>
	public abstract class Collider2D : Component
	{
		internal abstract bool Contains( Vector2 point );
	}

	/// <summary>
	/// BoxCollider2D - a box of size, centred on its object's world position.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;

		internal override bool Contains( Vector2 point )
		{
			Vector3 c = transform.position;
			return Math.Abs( point.x - c.x ) <= size.x * 0.5f && Math.Abs( point.y - c.y ) <= size.y * 0.5f;
		}
	}

	/// <summary>
	/// Physics2D - finds the active collider under a world point.
	/// </summary>
	public static class Physics2D
	{
		public static Collider2D OverlapPoint( Vector2 point )
		{
			foreach( GameObject g in Engine.Active() )
			{
				Collider2D c = g.GetComponent<Collider2D>();
				if( c != null && c.Contains( point ) ) return c;
			}
			return null;
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// Text - a line of text on screen.
	/// </summary>
	public class Text : Component
	{
		public string text = "";
	}
}
