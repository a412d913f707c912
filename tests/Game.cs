using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Game - a scene built by the example in a new data folder, what it prints, and a player's moves.
/// </summary>
public class Game : IDisposable
{
	protected const string HUD = "GameSystem/InGame/Board/Hud/";
	protected const string ICONS = "GameSystem/LevelMenu/Icons/";

	/// <summary>
	/// A new folder per test instance, so saved progress never carries from one test to another.
	/// </summary>
	protected string pData = Path.Combine( Path.GetTempPath(), "montezuma-" + Guid.NewGuid() );
	protected StringWriter pOut = new StringWriter();

	public Game()
	{
		// The console and Engine are shared by the whole process, which is why tests run one at a
		// time.
		Console.SetOut( pOut );
		Directory.CreateDirectory( pData );
		Scene.Build( pData );
	}

	public void Dispose()
	{
		// Recursive, so the save files written by the scene go too.
		Directory.Delete( pData, true );
	}

	/// <summary>
	/// The active object at this path in the scene.
	/// </summary>
	protected static GameObject Find( string path )
	{
		foreach( GameObject g in Engine.Active() )
		{
			string name = g.name;
			// Built the same way as the paths in Program.Show, so its output can be passed here.
			// The first match wins. Null when nothing matches.
			for( Transform up = g.transform.parent; up != null; up = up.parent ) name = up.gameObject.name + "/" + name;
			if( name == path ) return g;
		}
		return null;
	}

	protected static Vector3 Pixel( string path )
	{
		return Program.Pixel( Find( path ) );
	}

	protected static void Tap( string path )
	{
		Vector3 p = Pixel( path );
		Program.Tap( p.x, p.y );
	}

	/// <summary>
	/// Drags an object by dx, dy pixels.
	/// </summary>
	protected static void Drag( GameObject g, float dx, float dy )
	{
		Vector3 p = Program.Pixel( g );
		Program.Drag( p.x, p.y, p.x + dx, p.y + dy );
	}

	/// <summary>
	/// The blocks and the ice cube on the board, in the map's order.
	/// </summary>
	protected static List<GameObject> Tiles()
	{
		List<GameObject> tiles = new List<GameObject>();
		foreach( GameObject g in Engine.Active() )
		{
			// The exit ring also has a CItem and is left out. The order follows Engine.Active.
			if( g.GetComponent<CItem>() != null && g.GetComponent<CRing>() == null ) tiles.Add( g );
		}
		return tiles;
	}

	/// <summary>
	/// The number shown by the digits prefix + each character of order.
	/// </summary>
	protected static string Number( string prefix, string order = "012" )
	{
		string number = "";
		// Drops the first six characters of the sprite name, leaving its digit. With order "210",
		// Digit2 is read first.
		foreach( char c in order ) number += Find( prefix + c ).GetComponent<SpriteRenderer>().sprite.name.Substring( 6 );
		return number;
	}

	protected static CGame GameScript()
	{
		return GameObject.FindGameObjectWithTag( "Game" ).GetComponent<CGame>();
	}

	protected int Printed( string text )
	{
		// Pieces minus one gives the number of occurrences.
		return pOut.ToString().Split( text ).Length - 1;
	}

	/// <summary>
	/// From the start to a level of the level menu's first page.
	/// </summary>
	protected static void PlayLevel( int icon )
	{
		// The splash is still up at 1 s and the main menu shows by 3 s.
		Program.Wait( 3.0f );
		Tap( "GameSystem/MainMenu/play" );
		Program.Wait( 2.0f );
		OpenIcon( icon );
	}

	protected static void OpenIcon( int icon )
	{
		Tap( ICONS + "Icon" + icon );
		Program.Wait( 2.0f );
	}

	/// <summary>
	/// Back from a level, and into the level of this icon again.
	/// </summary>
	protected static void Replay( int icon )
	{
		Program.Back();
		Program.Wait( 1.5f );
		OpenIcon( icon );
	}

	/// <summary>
	/// Level 1 the tutorial's way: block down, block right, ice down three, ice right two.
	/// </summary>
	protected static void SolveLevel1()
	{
		// 80 pixels is one cell, so this is 1 + 1 + 3 + 2 = 7 moves.
		List<GameObject> t = Tiles();
		Drag( t[ 0 ], 0.0f, -80.0f );
		Drag( t[ 0 ], 80.0f, 0.0f );
		Drag( t[ 1 ], 0.0f, -240.0f );
		Drag( t[ 1 ], 160.0f, 0.0f );
	}
}
