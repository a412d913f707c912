/*
 * Xunit tests that drive the running game through helpers inherited from Game: each test reaches a
 * level through PlayLevel or menu taps, drags tiles by pixel offsets and checks the results. The
 * checks cover screen positions, HUD digits, saved best moves, the popup listing and one byte of a
 * save file. Waits between taps let screen transitions finish before the next tap or lookup.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// RuleTests - the rules that play rests on: slides, drops, moves, pages, the rate prompt and the maps.
/// </summary>
public class RuleTests : Game
{
	[Fact]
	public void SlidesStopAtBlocksHolesAndTheBoardsEdge()
	{
		PlayLevel( 1 );
		GameObject small = Tiles()[ 2 ];
		// Judging by the asserts, one cell spans 80 pixels, so these offsets are counted in cells.
		Vector3 p = Program.Pixel( small );
		Drag( small, -160.0f, 0.0f );
		// A 160-pixel drag to the left leaves x unchanged, because the block cannot move that way.
		Assert.Equal( p.x, Program.Pixel( small ).x, 1 );
		Drag( small, 0.0f, -240.0f );
		// A 240-pixel drag downward yields only 160, so the slide stops after two cells.
		Assert.Equal( p.y - 160.0f, Program.Pixel( small ).y, 1 );
		Assert.Equal( "002", Number( HUD + "Moves" ) );

		Tap( HUD + "menu" );
		Program.Wait( 2.0f );
		OpenIcon( 5 );
		GameObject tall = Tiles()[ 2 ];
		p = Program.Pixel( tall );
		Drag( tall, 160.0f, 0.0f );
		// The tall block is dragged two cells but moves only one.
		Assert.Equal( p.x + 80.0f, Program.Pixel( tall ).x, 1 );
	}

	[Fact]
	public void DropSnapsBackShortOfHalfACellAndMovesOnePastIt()
	{
		PlayLevel( 1 );
		GameObject ice = Tiles()[ 1 ];
		GameObject small = Tiles()[ 2 ];
		Vector3 p = Program.Pixel( ice );
		Vector3 s = Program.Pixel( small );
		Drag( ice, 30.0f, 0.0f );
		Drag( small, 0.0f, 30.0f );
		// 30 pixels is less than half of 80, so both tiles snap back to where they started.
		Assert.Equal( p.x, Program.Pixel( ice ).x, 1 );
		Assert.Equal( s.y, Program.Pixel( small ).y, 1 );
		Drag( ice, 50.0f, 0.0f );
		Drag( small, 0.0f, -50.0f );
		// 50 pixels is more than half a cell, so each tile moves exactly one cell, 80 pixels.
		Assert.Equal( p.x + 80.0f, Program.Pixel( ice ).x, 1 );
		Assert.Equal( s.y - 80.0f, Program.Pixel( small ).y, 1 );
		Assert.Equal( "002", Number( HUD + "Moves" ) );
	}

	[Fact]
	public void ShapedBlockPassesWhereItsEmptyCellsAllow()
	{
		Program.Wait( 3.0f );
		Tap( "GameSystem/MainMenu/play" );
		Program.Wait( 2.0f );
		for( int i = 0; i < 4; i++ ) Tap( ICONS + "arrow_right" );
		OpenIcon( 10 );
		Assert.Equal( "058", Number( HUD + "Level" ) );
		GameObject shaped = Tiles()[ 1 ];
		Vector3 p = Program.Pixel( shaped );
		Drag( shaped, 80.0f, 0.0f );
		Assert.Equal( p.x + 80.0f, Program.Pixel( shaped ).x, 1 );
	}

	/// <summary>
	/// Level 1 with a detour of two cells, or the shortest way.
	/// </summary>
	private static void WinLevel1( bool isDetour )
	{
		if( isDetour )
		{
			// Down and back up adds two moves to the solution.
			Drag( Tiles()[ 2 ], 0.0f, 80.0f );
			Drag( Tiles()[ 2 ], 0.0f, -80.0f );
		}
		SolveLevel1();
		Program.Wait( 2.5f );
		Tap( HUD + "menu" );
		Program.Wait( 2.0f );
	}

	[Fact]
	public void BestMovesAreOnlyReplacedByFewer()
	{
		PlayLevel( 1 );
		WinLevel1( true );
		// The detour run scores 9, which is the shortest run's 7 plus the two detour moves.
		Assert.Equal( 9, GameScript().GetMoves( 1 ) );
		OpenIcon( 1 );
		WinLevel1( false );
		Assert.Equal( 7, GameScript().GetMoves( 1 ) );
		OpenIcon( 1 );
		WinLevel1( true );
		// A worse result of 9 does not overwrite the stored 7.
		Assert.Equal( 7, GameScript().GetMoves( 1 ) );
	}

	[Fact]
	public void LevelMenuPagesWrapBothWays()
	{
		Program.Wait( 3.0f );
		Tap( "GameSystem/MainMenu/play" );
		Program.Wait( 2.0f );
		Tap( ICONS + "arrow_left" );
		// Paging left from the first page wraps to the last page, which holds only levels 97 to
		// 100.
		Assert.Equal( "097", Number( ICONS + "Icon1/Digit", "210" ) );
		Assert.Equal( "100", Number( ICONS + "Icon4/Digit", "210" ) );
		Assert.Null( Find( ICONS + "Icon5" ) );
		Tap( ICONS + "arrow_right" );
		Assert.Equal( "001", Number( ICONS + "Icon1/Digit", "210" ) );
	}

	[Fact]
	public void RateLaterPutsThePopupOffForThirtyLevelStarts()
	{
		PlayLevel( 1 );
		Replay( 1 );
		Replay( 1 );
		Tap( "Rate/Later" );
		Assert.DoesNotContain( "rate_popup", Program.Show() );
		// After Later, 29 more starts leave the popup hidden, and the 30th shows it again.
		for( int i = 0; i < 29; i++ ) Replay( 1 );
		Assert.DoesNotContain( "rate_popup", Program.Show() );
		Replay( 1 );
		Assert.Contains( "Rate/Popup rate_popup", Program.Show() );
		Assert.Equal( 0, File.ReadAllBytes( Path.Combine( pData, "fstmsts.dat" ) )[ 2 ] );
	}

	[Fact]
	public void EveryLevelLoadsWithOneIceCubeAndAnExitOnThePattern()
	{
		PlayLevel( 1 );
		CBoard board = Find( "GameSystem/InGame/Board" ).GetComponent<CBoard>();
		float[] exitX = { 1.6f, -1.6f, 0.0f, 0.0f };
		float[] exitY = { 0.0f, 0.0f, 1.6f, -1.6f };
		for( int level = 1; level <= 100; level++ )
		{
			board.LoadLevel( level );
			Assert.Single( Engine.Active().FindAll( g => g.name == "IceCube" ) );
			GameObject ring = Find( "GameSystem/InGame/Board/Tiles/Ring" );
			// The digit at index 5 of the ring sprite's name gives the side, 0 to 3, used to index
			// exitX and exitY; for example, side 2 expects the Pattern 1.6 units above the ring.
			int side = ring.GetComponent<SpriteRenderer>().sprite.name[ 5 ] - '0';
			Vector3 exit = ring.transform.position + new Vector3( exitX[ side ], exitY[ side ] );
			Assert.Contains( Engine.Active(), g => g.name == "Pattern" && Math.Abs( g.transform.position.x - exit.x ) < 0.1f && Math.Abs( g.transform.position.y - exit.y ) < 0.1f );
		}
	}
}
