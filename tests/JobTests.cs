using System.IO;
using Xunit;

/// <summary>
/// JobTests - one test a job of the game, driven by input from the start.
/// </summary>
public class JobTests : Game
{
	[Fact]
	public void StartShowsMainMenuAfterSplash()
	{
		Program.Wait( 1.0f );
		Assert.Contains( "Splash splash", Program.Show() );
		Assert.DoesNotContain( "MainMenu", Program.Show() );
		Program.Wait( 2.0f );
		string screen = Program.Show();
		Assert.DoesNotContain( "Splash", screen );
		Assert.Contains( "GameSystem/MainMenu/play play", screen );
		Assert.Contains( "GameSystem/MainMenu/music music_on", screen );
		Assert.True( File.Exists( Path.Combine( pData, "fstmsts.dat" ) ) );
		Assert.True( File.Exists( Path.Combine( pData, "fstmstl.dat" ) ) );
		string printed = pOut.ToString();
		Assert.Contains( "audio: play music", printed );
		Assert.Contains( "ad: banner", printed );
		Assert.Contains( "ad: chartboost interstitial", printed );
	}
}
