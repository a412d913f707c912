// Stand-in for the Unity engine (UnityEngine): the player loop, input, time, screen, application and resources.
// Written for Montezuma Puzzle from the calls its scripts make; Engine is what the example drives it with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Engine - the scene's roots and the frames: Start once, then Update, for every active script.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> pRoots = new List<GameObject>();
		internal static float fTime = 0.0f;
		public static bool isQuit = false;

		/// <summary>
		/// Empties the scene for a new one.
		/// </summary>
		public static void Reset()
		{
			pRoots.Clear();
			fTime = 0.0f;
			isQuit = false;
			Input.Set( new Vector3( 0.0f, 0.0f ), false, false, false );
		}

		/// <summary>
		/// Takes an object out of the scene: a prefab, never updated or found, only copied.
		/// </summary>
		public static GameObject Prefab( GameObject go )
		{
			pRoots.Remove( go );
			return go;
		}

		/// <summary>
		/// Every active object of the scene, parents before children.
		/// </summary>
		public static List<GameObject> Active()
		{
			List<GameObject> list = new List<GameObject>();
			foreach( GameObject g in pRoots ) Walk( g, list );
			return list;
		}

		private static void Walk( GameObject g, List<GameObject> list )
		{
			if( !g.activeSelf ) return;
			list.Add( g );
			foreach( Transform t in g.transform.pChildren ) Walk( t.gameObject, list );
		}

		/// <summary>
		/// Runs one frame with this pointer position, button down or up, and back key.
		/// </summary>
		public static void Frame( Vector3 mouse, bool down, bool up, bool back )
		{
			Input.Set( mouse, down, up, back );
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach( GameObject g in Active() )
			{
				foreach( Component c in g.pComponents )
				{
					if( c is MonoBehaviour b ) scripts.Add( b );
				}
			}
			foreach( MonoBehaviour b in scripts )
			{
				if( !b.isStarted && b.gameObject.activeInHierarchy )
				{
					b.isStarted = true;
					Call( b, "Start" );
				}
			}
			foreach( MonoBehaviour b in scripts )
			{
				if( b.isStarted && b.gameObject.activeInHierarchy ) Call( b, "Update" );
			}
			fTime += Time.deltaTime;
		}

		private static void Call( MonoBehaviour b, string method )
		{
			MethodInfo m = b.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null );
			try
			{
				if( m != null ) m.Invoke( b, null );
			}
			catch( TargetInvocationException e )
			{
				ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
			}
		}

		/// <summary>
		/// Points a copy's references to objects of the original at their copies; arrays are copied.
		/// </summary>
		internal static void Remap( Component c, Dictionary<Object, Object> map )
		{
			for( Type t = c.GetType(); t != null; t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					object v = f.GetValue( c );
					if( v is Object o && map.TryGetValue( o, out Object copy ) ) f.SetValue( c, copy );
					if( v is Array a )
					{
						Array b = (Array)a.Clone();
						for( int i = 0; i < b.Length; i++ )
						{
							if( b.GetValue( i ) is Object e && map.TryGetValue( e, out Object k ) ) b.SetValue( k, i );
						}
						f.SetValue( c, b );
					}
				}
			}
		}
	}

	/// <summary>
	/// Time - a frame lasts 1/60 s.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get { return 1.0f / 60.0f; } }
	}

	/// <summary>
	/// Input - the pointer and the back key of the current frame.
	/// </summary>
	public static class Input
	{
		private static Vector3 pMouse;
		private static bool isDown;
		private static bool isUp;
		private static bool isBack;

		internal static void Set( Vector3 mouse, bool down, bool up, bool back )
		{
			pMouse = mouse;
			isDown = down;
			isUp = up;
			isBack = back;
		}

		public static Vector3 mousePosition { get { return pMouse; } }

		public static bool GetMouseButtonDown( int button )
		{
			return button == 0 && isDown;
		}

		public static bool GetMouseButtonUp( int button )
		{
			return button == 0 && isUp;
		}

		public static bool GetKey( KeyCode key )
		{
			return key == KeyCode.Escape && isBack;
		}
	}

	/// <summary>
	/// Screen - a phone screen of 640 x 960 pixels.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	/// <summary>
	/// Application - addresses and quitting are printed; the data folder is set by the example.
	/// </summary>
	public static class Application
	{
		public static string persistentDataPath { get; set; }
		public static int targetFrameRate { get; set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL( string url )
		{
			Console.WriteLine( "OpenURL " + url );
		}

		public static void Quit()
		{
			Console.WriteLine( "Application.Quit" );
			Engine.isQuit = true;
		}
	}

	/// <summary>
	/// Debug - the log is printed.
	/// </summary>
	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}

	/// <summary>
	/// TextAsset - the text of a resource file.
	/// </summary>
	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Resources - files under the program's Resources folder, found by path without extension.
	/// </summary>
	public static class Resources
	{
		public static Object Load( string path, Type type )
		{
			string dir = Path.Combine( AppContext.BaseDirectory, "Resources", Path.GetDirectoryName( path ) );
			if( Directory.Exists( dir ) )
			{
				foreach( string file in Directory.GetFiles( dir, Path.GetFileName( path ) + ".*" ) )
				{
					return new TextAsset { text = File.ReadAllText( file ) };
				}
			}
			return null;
		}
	}
}
