using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program - the start: builds the scene, runs its frames and feeds it the commands read from standard input.
/// </summary>
public static class Program
{
	/// <summary>
	/// Kept between calls, so Back and Wait send the point where the last tap or drag ended.
	/// </summary>
	private static Vector3 pMouse = new Vector3( 0.0f, 0.0f );

	/// <summary>
	/// Pointer down at screen pixel x, y for one frame, up the next.
	/// </summary>
	public static void Tap( float x, float y )
	{
		pMouse = new Vector3( x, y );
		// Down and up go on separate frames, so the scene sees a press and then a release.
		Frame( true, false, false );
		Frame( false, true, false );
	}

	/// <summary>
	/// Pointer down at the first point, moved to the second at most 10 pixels a frame, up there.
	/// </summary>
	public static void Drag( float x1, float y1, float x2, float y2 )
	{
		pMouse = new Vector3( x1, y1 );
		Frame( true, false, false );
		// Each frame moves at most 10 pixels along the longer axis. For example, (0, 0) to (25, 5)
		// gives ceil(2.5) = 3 steps of about 8.3 pixels. Equal points give 0 steps: down and up at
		// the same spot.
		int steps = (int)Math.Ceiling( Math.Max( Math.Abs( x2 - x1 ), Math.Abs( y2 - y1 ) ) / 10.0f );
		for( int i = 1; i <= steps; i++ )
		{
			// The last step, i == steps, lands exactly on the end point.
			pMouse = new Vector3( x1 + ( x2 - x1 ) * i / steps, y1 + ( y2 - y1 ) * i / steps );
			Frame( false, false, false );
		}
		Frame( false, true, false );
	}

	/// <summary>
	/// The back key held for one frame.
	/// </summary>
	public static void Back()
	{
		Frame( false, false, true );
	}

	/// <summary>
	/// Seconds of frames at 1/60 s.
	/// </summary>
	public static void Wait( float seconds )
	{
		// 0.5 s gives 30 frames. Zero or negative seconds give none.
		for( int i = 0; i < (int)Math.Round( seconds * 60.0f ); i++ ) Frame( false, false, false );
	}

	private static void Frame( bool down, bool up, bool back )
	{
		// After the engine quits, further frames are dropped.
		if( !Engine.isQuit ) Engine.Frame( pMouse, down, up, back );
	}

	/// <summary>
	/// Where an object stands on screen, in pixels.
	/// </summary>
	public static Vector3 Pixel( GameObject g )
	{
		return Camera.main.WorldToScreenPoint( g.transform.position );
	}

	/// <summary>
	/// What is on screen: a line per active object with a sprite or a text, its path, what it shows and where.
	/// </summary>
	public static string Show()
	{
		StringBuilder lines = new StringBuilder();
		foreach( GameObject g in Engine.Active() )
		{
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			Text t = g.GetComponent<Text>();
			// A sprite wins over a text. Texts are quoted so callers can match them exactly.
			string shown = r != null && r.sprite != null ? r.sprite.name : ( t != null ? "\"" + t.text + "\"" : null );
			Vector3 p = Pixel( g );
			// Objects showing nothing, or outside the screen, are left out.
			if( shown == null || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height ) continue;
			string path = g.name;
			for( Transform up = g.transform.parent; up != null; up = up.parent ) path = up.gameObject.name + "/" + path;
			// Invariant culture and whole pixels give lines such as "A/B play (320, 480)".
			lines.AppendLine( string.Format( CultureInfo.InvariantCulture, "{0} {1} ({2:0}, {3:0})", path, shown, p.x, p.y ) );
		}
		return lines.ToString();
	}

	public static int Main( string[] args )
	{
		string data = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "MontezumaPuzzle" );
		// Only exactly "--data PATH" overrides the folder.
		if( args.Length == 2 && args[ 0 ] == "--data" ) data = args[ 1 ];
		Directory.CreateDirectory( data );
		Scene.Build( data );

		string line;
		// Stops at end of input or once the engine quits.
		while( !Engine.isQuit && ( line = Console.ReadLine() ) != null )
		{
			string[] w = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			float[] n = new float[ w.Length ];
			bool isNumbers = true;
			// Word 0 is the command, so n[0] stays unused. Any non-number argument marks the line
			// bad, even for commands that take none.
			for( int i = 1; i < w.Length; i++ ) isNumbers &= float.TryParse( w[ i ], CultureInfo.InvariantCulture, out n[ i ] );
			string command = w.Length > 0 ? w[ 0 ] : "";
			// Minimum word counts are drag 5, tap 3 and wait 2. Extra numbers are ignored. A short
			// or non-numeric line becomes "?" and prints the help.
			if( !isNumbers || w.Length < ( command == "drag" ? 5 : command == "tap" ? 3 : command == "wait" ? 2 : 0 ) ) command = "?";
			switch( command )
			{
				case "tap": Tap( n[ 1 ], n[ 2 ] ); break;
				case "drag": Drag( n[ 1 ], n[ 2 ], n[ 3 ], n[ 4 ] ); break;
				case "back": Back(); break;
				case "wait": Wait( n[ 1 ] ); break;
				case "show": Console.Write( Show() ); break;
				case "": break;
				default: Console.WriteLine( "commands: tap X Y, drag X1 Y1 X2 Y2, back, wait S, show" ); break;
			}
		}
		return 0;
	}
}
