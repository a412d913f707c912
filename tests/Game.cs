using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Game - a scene built by the example in a new data folder, and what it prints.
/// </summary>
public class Game : IDisposable
{
	protected string pData = Path.Combine( Path.GetTempPath(), "montezuma-" + Guid.NewGuid() );
	protected StringWriter pOut = new StringWriter();

	public Game()
	{
		Console.SetOut( pOut );
		Directory.CreateDirectory( pData );
		Scene.Build( pData );
	}

	public void Dispose()
	{
		Directory.Delete( pData, true );
	}

	/// <summary>
	/// Taps the centre of the active object at this path.
	/// </summary>
	protected void Tap( string path )
	{
		Vector3 p = Program.Pixel( Find( path ) );
		Program.Tap( p.x, p.y );
	}

	protected static GameObject Find( string path )
	{
		foreach( GameObject g in Engine.Active() )
		{
			string name = g.name;
			for( Transform up = g.transform.parent; up != null; up = up.parent ) name = up.gameObject.name + "/" + name;
			if( name == path ) return g;
		}
		return null;
	}
}
