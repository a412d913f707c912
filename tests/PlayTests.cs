/*
 * Each test plays the game through Program's taps, drags, back presses and waits, as a player
 * would, and then checks three things: the screen listed by Program.Show, the lines captured from
 * the console, and the files written in the data folder. The Game base class builds a fresh scene
 * in a new temporary folder for every test. Engine's state is static, so the tests run one at a
 * time. Time only moves forward through Program.Wait or a gesture, at 1/60 s a frame.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// PlayTests - one test for each thing the game does, driven by input from the start.
/// </summary>
public class PlayTests : Game
{
	[Fact]
	public void StartShowsMainMenuAfterSplash()
	{
		// One second is 60 frames, which is still inside the splash. Show lists only objects on
		// screen, so the menu is either inactive or outside the 640 x 960 pixels.
		Program.Wait( 1.0f );
		Assert.Contains( "Splash splash", Program.Show() );
		Assert.DoesNotContain( "MainMenu", Program.Show() );
		Program.Wait( 2.0f );
		string screen = Program.Show();
		Assert.DoesNotContain( "Splash", screen );
		Assert.Contains( "GameSystem/MainMenu/play play", screen );
		// By the end of the splash both data files have been written.
		Assert.True( File.Exists( Path.Combine( pData, "fstmsts.dat" ) ) );
		Assert.True( File.Exists( Path.Combine( pData, "fstmstl.dat" ) ) );
		Assert.Equal( 1, Printed( "audio: play music" ) );
		Assert.Equal( 1, Printed( "ad: banner" ) );
		Assert.Equal( 1, Printed( "ad: chartboost interstitial" ) );
	}

	[Fact]
	public void MusicButtonSwitchesMusicAndIsKept()
	{
		Program.Wait( 3.0f );
		Tap( "GameSystem/MainMenu/music" );
		Assert.Contains( "music music_off", Program.Show() );
		Assert.Equal( 1, Printed( "audio: pause music" ) );

		// Building again with the same folder reads back the music setting saved by the tap above.
		// The music stays off, so the play count is unchanged until the next tap.
		Scene.Build( pData );
		Program.Wait( 3.0f );
		Assert.Contains( "music music_off", Program.Show() );
		Assert.Equal( 1, Printed( "audio: play music" ) );
		Tap( "GameSystem/MainMenu/music" );
		Assert.Contains( "music music_on", Program.Show() );
		Assert.Equal( 2, Printed( "audio: play music" ) );
	}

	[Fact]
	public void MainMenuLinksOpenTheirAddresses()
	{
		Program.Wait( 3.0f );
		foreach( string item in new[] { "more_games", "facebook", "promo_1", "promo_2", "promo_3" } ) Tap( "GameSystem/MainMenu/" + item );
		// The trailing newline stops this text from also matching the two longer addresses that
		// begin with it. Two of the five links lead to this same address.
		Assert.Equal( 2, Printed( "OpenURL https://play.google.com/store/apps/details?id=com.example.montezumapuzzle\n" ) );
		Assert.Equal( 1, Printed( "OpenURL https://www.facebook.com/pages/StudioPage/000000000000000?fref=ts" ) );
		Assert.Equal( 1, Printed( "OpenURL https://play.google.com/store/apps/details?id=com.example.montezumapuzzle2" ) );
		Assert.Equal( 1, Printed( "OpenURL https://play.google.com/store/apps/details?id=com.example.montezumapuzzle3" ) );
	}

	[Fact]
	public void LevelMenuShowsPagesOfTwelveAndSlidesBack()
	{
		Program.Wait( 3.0f );
		Tap( "GameSystem/MainMenu/play" );
		Program.Wait( 2.0f );
		string screen = Program.Show();
		Assert.DoesNotContain( "MainMenu", screen );
		Assert.Contains( "Icon1/Background level_unlocked", screen );
		Assert.Contains( "Icon2/Background level_locked", screen );
		// The order "210" reads Digit2 first, so the icon digits run the other way from the HUD's
		// "012". Number keeps each sprite name from its seventh character on.
		Assert.Equal( "001", Number( ICONS + "Icon1/Digit", "210" ) );
		Assert.Equal( "012", Number( ICONS + "Icon12/Digit", "210" ) );
		Tap( ICONS + "arrow_right" );
		// After one arrow tap, the first icon shows 13, which is 12 + 1.
		Assert.Equal( "013", Number( ICONS + "Icon1/Digit", "210" ) );
		Tap( ICONS + "menu" );
		Program.Wait( 2.0f );
		screen = Program.Show();
		Assert.Contains( "MainMenu/play play", screen );
		Assert.DoesNotContain( "Icon1", screen );
	}

	[Fact]
	public void TappingAnIconLoadsItsMap()
	{
		PlayLevel( 1 );
		string screen = Program.Show();
		// Splitting into 13 parts means the pattern appears 12 times.
		Assert.Equal( 13, screen.Split( "Patterns/Pattern pattern_0" ).Length );
		Assert.Contains( "Patterns/Frame frame_0", screen );
		Assert.Contains( "Tile/Block block_2", screen );
		Assert.Contains( "Tile/Block block_1", screen );
		Assert.Contains( "Tile/IceCube ice_cube", screen );
		Assert.Contains( "Tiles/Ring ring_1", screen );
		Assert.Equal( "001", Number( HUD + "Level" ) );
		Assert.Equal( "000", Number( HUD + "Moves" ) );
	}

	[Fact]
	public void DraggedBlocksSlideSnapAndCountCells()
	{
		PlayLevel( 1 );
		List<GameObject> t = Tiles();
		Vector3 block = Program.Pixel( t[ 0 ] );
		Vector3 ice = Program.Pixel( t[ 1 ] );
		// 160 pixels is two cells of 80 pixels, so the move counter goes from 0 to 2.
		Drag( t[ 1 ], 160.0f, 0.0f );
		Assert.Equal( "002", Number( HUD + "Moves" ) );
		// A drag of 90 pixels snaps to one cell, and the check below finds the block exactly 80
		// pixels lower.
		Drag( t[ 0 ], 0.0f, -90.0f );
		Assert.Equal( "003", Number( HUD + "Moves" ) );
		Assert.Equal( ice.x + 160.0f, Program.Pixel( t[ 1 ] ).x, 1 );
		Assert.Equal( block.y - 80.0f, Program.Pixel( t[ 0 ] ).y, 1 );
	}

	[Fact]
	public void IceOnTheExitWinsAndTheNextLevelSlidesIn()
	{
		PlayLevel( 1 );
		SolveLevel1();
		Assert.Equal( 1, Printed( "audio: play win" ) );
		Assert.Contains( "Board/AnimKey key", Program.Show() );
		Program.Wait( 2.5f );
		Assert.Equal( "002", Number( HUD + "Level" ) );
		Assert.Equal( "000", Number( HUD + "Moves" ) );
		byte[] levels = File.ReadAllBytes( Path.Combine( pData, "fstmstl.dat" ) );
		// The moves of the solution, 80 + 80 + 240 + 160 pixels, give 1 + 1 + 3 + 2 = 7 cells.
		// ProgressIsReadBackAtTheNextStart reads back the same 2 and 7 as the actual level and the
		// moves of level 1.
		Assert.Equal( 2, levels[ 0 ] );
		Assert.Equal( 7, levels[ 4 ] );
		Tap( HUD + "menu" );
		Program.Wait( 2.0f );
		OpenIcon( 4 );
		Drag( Tiles()[ 1 ], 80.0f, 0.0f );
		Drag( Tiles()[ 0 ], -80.0f, 0.0f );
		Drag( Tiles()[ 0 ], 0.0f, -160.0f );
		Program.Wait( 2.5f );
		Assert.Equal( 1, Printed( "hscore = 189" ) );
	}

	[Fact]
	public void HudRestartStartsTheLevelAgain()
	{
		PlayLevel( 1 );
		Vector3 ice = Program.Pixel( Tiles()[ 1 ] );
		Drag( Tiles()[ 1 ], 160.0f, 0.0f );
		Tap( HUD + "restart" );
		Assert.Equal( "000", Number( HUD + "Moves" ) );
		// The last argument asks for the values to agree to one decimal place.
		Assert.Equal( ice.x, Program.Pixel( Tiles()[ 1 ] ).x, 1 );
	}

	[Fact]
	public void HudMenuSlidesTheBoardAwayToTheLevelMenu()
	{
		PlayLevel( 1 );
		Tap( HUD + "menu" );
		Program.Wait( 2.0f );
		string screen = Program.Show();
		Assert.DoesNotContain( "Board/", screen );
		Assert.Contains( "Icon1/Background", screen );
	}

	[Fact]
	public void TutorialPointsAtTheBlockThenAtTheIce()
	{
		PlayLevel( 1 );
		List<GameObject> t = Tiles();
		const string ARROW = "GameSystem/InGame/Board/Tiles/Tutorial/Arrow";
		Assert.Contains( "Tutorial/Finger finger", Program.Show() );
		// Before any move, the arrow stands over the block, which is t[0].
		Assert.Equal( Program.Pixel( t[ 0 ] ).x, Pixel( ARROW ).x, 1 );
		Drag( t[ 0 ], 0.0f, -80.0f );
		Drag( t[ 0 ], 80.0f, 0.0f );
		Assert.Equal( Program.Pixel( t[ 1 ] ).x, Pixel( ARROW ).x, 1 );
		Drag( t[ 1 ], 0.0f, -240.0f );
		Drag( t[ 1 ], 160.0f, 0.0f );
		Assert.DoesNotContain( "Tutorial", Program.Show() );
	}

	[Fact]
	public void BackKeyLeavesLevelThenLevelMenuThenQuits()
	{
		PlayLevel( 1 );
		Program.Back();
		Program.Wait( 1.5f );
		Assert.Contains( "Icon1/Background", Program.Show() );
		Program.Back();
		Program.Wait( 2.5f );
		Assert.Contains( "MainMenu/play play", Program.Show() );
		Assert.False( Engine.isQuit );
		Program.Back();
		// Application.Quit sets isQuit during the back frame itself, so no wait is needed.
		Assert.True( Engine.isQuit );
	}

	[Fact]
	public void RatePopupFromTheThirdLevelStartUntilRated()
	{
		PlayLevel( 1 );
		Replay( 1 );
		Assert.DoesNotContain( "rate_popup", Program.Show() );
		Replay( 1 );
		// The popup appears at the third level start, counting PlayLevel and two replays.
		Assert.Contains( "Rate/Popup rate_popup", Program.Show() );
		Tap( "Rate/RateNow" );
		Assert.DoesNotContain( "rate_popup", Program.Show() );
		Assert.Equal( 1, Printed( "OpenURL https://play.google.com/store/apps/details?id=com.example.bbd" ) );
		// Tapping RateNow sets byte 2 of the settings file to 1, and the popup does not come back.
		Assert.Equal( 1, File.ReadAllBytes( Path.Combine( pData, "fstmsts.dat" ) )[ 2 ] );
		Replay( 1 );
		Assert.DoesNotContain( "rate_popup", Program.Show() );
	}

	[Fact]
	public void InterstitialEveryFifthLevelStartOrReturn()
	{
		PlayLevel( 1 );
		Program.Back();
		Program.Wait( 1.5f );
		OpenIcon( 1 );
		Program.Back();
		Program.Wait( 1.5f );
		Assert.Equal( 1, Printed( "ad: chartboost interstitial" ) );
		OpenIcon( 1 );
		// The events are counted as start 1, return 2, start 3, return 4, start 5. The print at
		// the fifth event is the second overall, since the splash already printed one.
		Assert.Equal( 2, Printed( "ad: chartboost interstitial" ) );
	}

	[Fact]
	public void ProgressIsReadBackAtTheNextStart()
	{
		PlayLevel( 1 );
		SolveLevel1();
		Program.Wait( 2.5f );
		Scene.Build( pData );
		Program.Wait( 3.0f );
		Assert.Equal( 2, GameScript().GetActualLevelID() );
		Assert.Equal( 7, GameScript().GetMoves( 1 ) );
		// A level that was never finished reports -1 moves.
		Assert.Equal( -1, GameScript().GetMoves( 2 ) );
	}

	[Fact]
	public void MoreGamesShowsScrollsOpensAndGoesBack()
	{
		Program.Wait( 3.0f );
		// The screen is opened by calling the menu script directly, not through a button.
		Find( "GameSystem/MainMenu" ).GetComponent<CMenu>().ShowMoreGames();
		Program.Wait( 0.1f );
		string screen = Program.Show();
		Assert.DoesNotContain( "MainMenu", screen );
		Assert.Contains( "Baner/Name \"Apocalypse Zombie Commando\"", screen );
		Assert.Contains( "Baner/Price \"0.99$\"", screen );
		// Engine.Active, unlike Show, also counts banners that are off screen.
		Assert.Equal( 8, Engine.Active().FindAll( g => g.GetComponent<CBaner>() != null ).Count );
		// Each drag moves 400 pixels up in 40 steps of 10 pixels.
		for( int i = 0; i < 3; i++ ) Program.Drag( 320.0f, 200.0f, 320.0f, 600.0f );
		Assert.Equal( 23.97f, Find( "GameSystem/MoreGames/Items" ).transform.position.y, 2 );
		Assert.Contains( "\"Swapper Time Attack\"", Program.Show() );
		GameObject last = Engine.Active().FindLast( g => g.GetComponent<CBaner>() != null );
		Vector3 p = Program.Pixel( last );
		// CBaner.check opens the link of the banner whose collider Physics2D.OverlapPoint finds
		// first under the touch.
		Program.Tap( p.x, p.y );
		Assert.Equal( 1, Printed( "OpenURL http://itunes.apple.com/us/app/swapper-time-attack/id362147606?mt=8" ) );
		Tap( "GameSystem/MoreGames/Back" );
		Assert.Contains( "MainMenu/play play", Program.Show() );
		Assert.DoesNotContain( "Baner", Program.Show() );
	}
}
