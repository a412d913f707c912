using UnityEngine;
using System.IO;


/// <summary>
/// CGame.  - Game Class
/// </summary>
public class CGame : MonoBehaviour 
{
	/// <summary>
	///  Game state enumerator
	/// </summary>	
	const int STATE_MAIN_MENU 		= 0;
	const int STATE_MENU_LEVEL		= 1;
	const int STATE_IN_GAME		= 2;


	public Camera cam;

	public GameObject pRate;
	public AudioClip mainClip;

	private int iState;
	bool isAdsFree 		= false;
	private static int SETTINGS_SOUND_SWITCH = 1;

	public bool setCam = false;
	/// <summary>
	/// All game objects
	/// </summary>
	public GameObject  pMainMenu;		//main menu
	public GameObject  pInGame;			//ingame;
	public GameObject  pGameSystem;		//game system (hud and gui)
	public GameObject  LevelMenu;		//menu with level
	public GameObject  pFader;			//fader

	private float fFaderTime 			= 0.0f;
	private bool isRating 				= false;

	private int iHScore = 0;
	/// <summary>
	/// Level save buffer: bytes 0-1 hold the current level ID (low byte first), bytes 2-3 are zero,
	/// and level N's best move count is at byte N+3. 0xff means no result yet.
	/// </summary>
	private byte[] pLevelData;
	private byte[] levelData;
	private byte[] settingsData;

	private string settingsName  		= "/fstmsts.dat";
	private string levelName 	 		= "/fstmstl.dat";
	int LEVEL_DATA_SIZE 				= 100;
	public int MAX_LEVELS 				= 100;
	int iAdsCount 						= 5;
	private static int SETTINGS_DATA_SIZE = 10;

	/// <summary>
	/// Splash Settings - enter and exit
	/// </summary>
	private float fSplashAlpha			= 1.0f;
	private bool isSplash				= true;
	public bool isAmazon 				= false;
	static int SETTINGS_RATE			= 2;

	private int iRateCount 				= 3;
	private int iActualLevelID  		= 1;
	private bool isSound = true;

	private bool isKey = false;
	/// <summary>
	/// Rate PopUp
	/// </summary>
	public string 	RateDiscription 	="If you enjoy playing Montezuma Puzzle, would you mind taking a moment to rate it? Thanks for your support!";
	public string 	RateTitle		="Rate Montezuma Puzzle";
	private int iSplashState			= 0;
	
	public string 	RateIOSUrl 		="https://itunes.apple.com/us/app/montezuma-puzzle-4/id<APP_STORE_ID>?l=pl&ls=1&mt=8";
	public string 	RateAndroidUrl 		="https://play.google.com/store/apps/details?id=com.example.bbd";
	public string 	RateAmazonUrl 		="http://www.amazon.com/gp/mas/dl/android?p=com.example.pipiepuzzle";

	public bool GetSoundActive()
	{
		return isSound;
	}

	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="state">State.</param>
	public void SetState( int state )
	{
		iState = state;
	}

	/// <summary>
	/// Gets the HS core.
	/// </summary>
	/// <returns>The HS core.</returns>
	public int GetHScore()
	{
		return iHScore;
	}

	/// <summary>
	/// Gets the ads free flag.
	/// </summary>
	/// <returns><c>true</c>, if ads free flag was gotten, <c>false</c> otherwise.</returns>
	public bool GetAdsFreeFlag()
	{
		return isAdsFree;
	}

	/// <summary>
	/// Sets the HS core.
	/// </summary>
	public void SetHScore()
	{

		// Each level solved in 1-99 moves scores 100 minus its moves, so a 30-move result adds 70.
		// Unplayed (0xff) and 0 add nothing.
		int score = 0;
		for( int i = 1; i <= MAX_LEVELS; i++ )
		{
			int points = 0;

			//if the level is not locked and there are results
			if( pLevelData[ i + 3 ] > 0 && pLevelData[ i + 3 ] < 100  )
			{
				points = 100 - pLevelData[ i + 3 ];
				if( points < 0 ) points = 0;
			}

			score += points;
		}

		iHScore = score;

		Debug.Log("hscore = " + iHScore );

		// SaveSettings writes settingsData, so LoadSettings must have run before this.
		SaveSettings();
	}

	/// <summary>
	/// Disassembles the ads.
	/// </summary>
	private void DisassembleAds()
	{
	}

	/// <summary>
	/// Inits the game system.
	/// </summary>
	private void InitGameSystem()
	{
		LevelMenu.SetActive( false );//hide in the begining
		pInGame.SetActive( true );
		pMainMenu.SetActive( true );

		// The menu's ads flag is always the inverse of isAdsFree.
		if( isAdsFree )
		{
			pMainMenu.GetComponent<CMenu>().SetAdsFlag( false );
		} else 	pMainMenu.GetComponent<CMenu>().SetAdsFlag( true );


		//set MSX button
		GameObject mainMenu = GameObject.FindGameObjectWithTag("MainMenu" );
		mainMenu.GetComponent<CMenu>().SetMsxButton(); 

		SetState( CGame.STATE_MAIN_MENU );
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		// Fix the frame rate, because Splash and the item moves advance by Time.deltaTime.
		Application.targetFrameRate = 60;
		
		SetCamera();

		//init size of level data
		LEVEL_DATA_SIZE = MAX_LEVELS + 4;
		pLevelData = new byte[ LEVEL_DATA_SIZE ];
		
		//initial values - reset all levels
		//first 4 bytes are values for internal use
		//levelID  (2 bytes), then 2 reserved bytes
		for (int i = 0; i < 4; i++) 
		{
			pLevelData[ i ] = 0;
		}
		// Every level starts as 0xff (no result) until the file overrides it.
		for( int i = 4; i < LEVEL_DATA_SIZE; i++ )
		{
			pLevelData[ i ] = 0xff;
		}

		
		//set actual level to start
		iActualLevelID = 1;

		// LoadLevelData may overwrite iActualLevelID from the file. It has to run while pLevelData
		// holds the defaults built above.
		LoadLevelData();
		// Must run before anything calls SaveSettings, because it allocates settingsData.
		LoadSettings();

		//play sound
		PlayMsx();
	}

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	void OnApplicationPause( bool pauseStatus )
	{
	}

	/// <summary>
	/// Sets the camera.
	/// </summary>
	private void SetCamera()
	{
		float dist = 9.6f;
		float height = Screen.height;
		float width = Screen.width;
		// Portrait aspect picks the zoom. 1080x1920 gives 0.5625, so size 11.36. 640x960 gives
		// about 0.667, so size 9.6 with y 1.77. Wider screens get 10.24 with y 1.1.
		float ratio = width / height;
		Vector3 p = cam.transform.localPosition;

		if(ratio < 0.58f) dist = 11.36f;
		else if( ratio < 0.68f ) 
		{
			dist = 9.6f;
			p.y = 1.77f;
		
		} 
		else 
		{
			dist = 10.24f;
			p.y = 1.1f;
		}

		cam.orthographic = true;
		cam.orthographicSize = dist;


		cam.transform.localPosition = p;
		p.x = 0;
		p.z = 0;
	}
	
	/// <summary>
	/// Plays the music.
	/// </summary>
	public void PlayMsx()
	{
		if( isSound )
		{
			GetComponent<AudioSource>().clip = mainClip;
			GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Stops the music.
	/// </summary>
	public void StopMsx()
	{
		// Toggles music on or off and keeps the choice in the settings file.
		if( isSound )
		{
			GetComponent<AudioSource>().clip = mainClip;
			GetComponent<AudioSource>().Pause();
			isSound = false;
		}
		else
		{
			isSound = true;
			PlayMsx();
		}

		SaveSettings();
	}


	/// <summary>
	/// Rates the current android version.
	/// </summary>
	/// <param name="state">State.</param>
	public void RateAndroid( int state )
	{
		switch( state )
		{
		// Declining postpones the prompt. Rate must be called 30 more times before it shows again.
		case 0: iRateCount = 30; break;
		// The rated flag is saved before the store opens, so Rate will not show the prompt again
		// even if the app is left.
		case 1: isRating = true;SaveSettings(); 

			if( isAmazon ) Application.OpenURL(RateAmazonUrl);
			else Application.OpenURL(RateAndroidUrl); 
			
			break;
		}
	}

	public void ResetRating()
	{
		// Once rated, the countdown is left alone.
		if( !isRating ) iRateCount = 3;
	}


	/// <summary>
	/// Shows the ads every 5 calls
	/// </summary>
	public void ShowAds()
	{
		// Shows an ad on every fifth call, then restarts the count at 5.
		iAdsCount--;

		if( iAdsCount <=0 )
		{
			iAdsCount = 5;
			pMainMenu.GetComponent<CMenu>().ShowAds();
		}
	}

	/// <summary>
	/// Rate this instance every 3 plays
	/// </summary>
	public void Rate()
	{
		if( !isRating )
		{
			Debug.Log("iRateCount = " + iRateCount );
			// After the count reaches zero it stays at or below zero, so the popup shows on every
			// later call until ResetRating or RateAndroid changes it.
			iRateCount--;
			if( iRateCount <= 0 )
			{
				pRate.SetActive( true );
				pRate.GetComponent<CRate>().Show();
			}
		}
	}

	/// <summary>
	/// Splash this instance.
	/// </summary>
	private void Splash()
	{
		Color fader = pFader.gameObject.GetComponent<SpriteRenderer>().color;
		// fFaderTime counts from the start of the splash, so the 2-second check in state 1
		// includes the fade time.
		fFaderTime += Time.deltaTime;

		switch( iSplashState )
		{
		case 0:
			// Alpha drops by 1 per second, so the fade from 1 to 0 takes about one second.
			fSplashAlpha -= Time.deltaTime ;
			if( fSplashAlpha <= 0.0f )
			{
				fSplashAlpha = 0.0f;
				iSplashState = 1;
			}
			fader.a = fSplashAlpha;
			pFader.gameObject.GetComponent<SpriteRenderer>().color = fader;
			break;
		case 1:
			if( fFaderTime >= 2.0f  )
			{
				//unnecessary operation - only used once!!! - but cost is small
				pGameSystem.SetActive( true );
				InitGameSystem();

				fFaderTime = 1.0f;
				fSplashAlpha = 1.0f;
				// State 4 has no case. Clearing isSplash also stops Update from calling Splash
				// again.
				iSplashState = 4;
				isSplash = false;
				pFader.SetActive( false );
			}
			break;
		}
	}

	/// <summary>
	/// Shows the main menu.
	/// </summary>
	public void ShowMainMenu()
	{
		pMainMenu.SetActive( true );
		pMainMenu.GetComponent<CMenu>().Show();
	}

	/// <summary>
	/// Update this instance
	/// Mainly for android back button
	/// </summary>
	void Update () 
	{
		// isKey stays true while Escape is held, so one press acts once and not on every frame.
		if( Input.GetKey( KeyCode.Escape) )
		{
			if( !isKey )
			{
				isKey = true;

				switch( iState )
				{
					// MAIN_MENU. Leave the game?
					case STATE_MAIN_MENU: Debug.Log("quit");Application.Quit(); break;

					// LEVEL_MENU, go back to main menu
					case STATE_MENU_LEVEL:
						Debug.Log("level in game");
						GameObject l = GameObject.FindGameObjectWithTag("LevelMenu");
						l.GetComponent<CLevelMenu>().BackToMain();
						SetState( CGame.STATE_MAIN_MENU );
						break;
					 
					// IN_GAME go back to level menu
					case STATE_IN_GAME: 
						SetState( STATE_MENU_LEVEL );
						Debug.Log("menu in game"); 
						pInGame.GetComponent<CInGame>().BackToMainAndroid(); break;
				}

			}
		}
		else isKey = false;

		// Runs every frame until the splash finishes.
		if( isSplash ) Splash();
	}

	/// <summary>
	/// Sets the ID level to actual state.
	/// </summary>
	/// <param name="levelID">Level I.</param>
	public void SetActualLevelID( int levelID )
	{
		iActualLevelID = levelID; 
		SaveLevelData();
	}
	
	/// <summary>
	/// Gets the ID level to actual state.
	/// </summary>
	/// <returns>The actual level I.</returns>
	public int GetActualLevelID()
	{
		return iActualLevelID;
	}

	/// <summary>
	/// Gets the max level.
	/// </summary>
	/// <returns>The max level.</returns>
	public int GetMaxLevel()
	{
		return MAX_LEVELS;
	}
	
	/// <summary>
	/// Gets the moves for specific level.
	/// </summary>
	/// <returns>The moves.</returns>
	/// <param name="levelID">Level I.</param>
	public int GetMoves( int levelID )
	{
		// Level IDs start at 1 and sit after the 4-byte header. A level with no result returns -1.
		int m = pLevelData[ levelID + 3 ];
		if( m == 0xff ) m = -1;
		
		return m; 
	}

	/// <summary>
	/// Sets the moves if in better state.
	/// </summary>
	/// <param name="levelID">Level I.</param>
	/// <param name="moves">Moves.</param>
	public void SetMoves( int levelID, int moves )
	{
		// Only a better count is stored. An unplayed level holds 255, so any first result below
		// 255 is kept. The file is written even when nothing changed.
		if( moves > 0 )
		{
			int m = pLevelData[ levelID + 3 ];
			if( moves < m ) pLevelData[ levelID + 3 ] = (byte)moves;
			SaveLevelData();
		}
	
	}

	/// <summary>
	/// Resume level
	/// </summary>
	public void Resume()
	{
		//hide level menu
		pMainMenu.SetActive( false );
		
		//show ingame menu
		pInGame.SetActive( true );
		pInGame.GetComponent<CInGame>().Resume();
		SetState( STATE_IN_GAME );
	}

	/// <summary>
	/// Play the specified levelID.
	/// </summary>
	/// <param name="levelID">Level I.</param>
	public void Play( int levelID )
	{
		// The settings are saved before the level starts.
		SaveSettings();
		SetState( STATE_IN_GAME );

		//hide level menu
		pMainMenu.SetActive( false );

		//show ingame menu
		pInGame.SetActive( true );
		pInGame.GetComponent<CInGame>().Play( levelID );
	}
	
	/// <summary>
	/// Shows the level menu.
	/// </summary>
	public void ShowLevelMenu()
	{
		SetState( STATE_MENU_LEVEL );
		LevelMenu.SetActive( true );
		LevelMenu.GetComponent<CLevelMenu>().Show(); 
	}

	/// <summary>
	/// Gets the settings path.
	/// </summary>
	/// <returns>The settings path.</returns>
	private string GetSettingsPath()
	{
		string path = Application.persistentDataPath;
		path += settingsName;
		return path;
	}

	/// <summary>
	/// Gets the level path.
	/// </summary>
	/// <returns>The level path.</returns>
	private string GetLevelPath()
	{
		string path = Application.persistentDataPath;
		path += levelName;
		return path;
	}

	/// <summary>
	/// Loads the level data.
	/// </summary>
	public void LoadLevelData()
	{
		if( !File.Exists( GetLevelPath()) ) 
		{
			using (FileStream fs = System.IO.File.Create( GetLevelPath() )) 
			{
				fs.Close();
			}
			
			SaveLevelData();
		}
		else
		{
			// A longer file enlarges the buffer. A shorter file leaves the 0xff defaults in place
			// for the levels it lacks.
			levelData = System.IO.File.ReadAllBytes( GetLevelPath() );
			
			//if file is bigger than air
			if( levelData.Length > pLevelData.Length )
			{
				//change size of buffer
				pLevelData = new byte[ levelData.Length ];
			}
			
			//copy values from file
			for (int i = 0; i < levelData.Length; i++) 
			{
				pLevelData[ i ] =levelData[ i ];
			}
			
			int lo = pLevelData[ 0 ];
			int hi = pLevelData[ 1 ];
			
			// The level ID is stored little-endian, so bytes 5 and 1 give 5 + 256 = 261.
			iActualLevelID =lo + hi * 256;
			
			// Writes the buffer back, including any padding added above.
			SaveLevelData();
		}
	}

	/// <summary>
	/// Saves the level data.
	/// </summary>
	public void SaveLevelData()
	{
		int lo = 0; 
		int hi = 0;
		// The byte cast below keeps the low 8 bits, so ID 300 is stored as hi 1 and lo 44.
		hi = iActualLevelID / 256;
		lo = iActualLevelID - lo * 256; 
		
		pLevelData[ 0 ] = (byte)lo;
		pLevelData[ 1 ] = (byte)hi;
		
		pLevelData[ 2 ] = 0;
		pLevelData[ 3 ] = 0;
		
		System.IO.File.WriteAllBytes( GetLevelPath(), pLevelData );
	}

	/// <summary>
	/// Loads the settings.
	/// </summary>
	public void LoadSettings()
	{
		settingsData = new byte[ SETTINGS_DATA_SIZE ];
		for (int i = 0; i < settingsData.Length; i++) 
		{
			settingsData[ i ] = 0;
		}

		//check if exists
		if( !File.Exists( GetSettingsPath()) ) 
		{
			using (FileStream fs = System.IO.File.Create(GetSettingsPath())) 
			{
				fs.Close();
			}
			// A new file starts with sound on and no rating given.
			iActualLevelID = 1;
			isSound = true;
			isRating=false;
			iHScore = 0;

			//set up settings files
			SaveSettings();
		}
		else    //if exists - load settings
		{        
			// Byte 1 is the sound switch and byte 2 the rated flag. Any value other than 1 reads
			// as off.
			settingsData = System.IO.File.ReadAllBytes(GetSettingsPath());

			//load sound
			if( settingsData[ SETTINGS_SOUND_SWITCH ] == 1 ) 
			{
				isSound = true;
			}
			else
			{
				isSound = false;
			}

			//load is already rating 
			if( settingsData[ SETTINGS_RATE ] == 1 ) 
			{
				isRating = true;
			}
			else
			{
				isRating = false;
			}

		}
	}

	public void SaveSettings()
	{
		
		if( isSound ) settingsData [ SETTINGS_SOUND_SWITCH ] = 1; 
		else settingsData [ SETTINGS_SOUND_SWITCH ] = 0; 

		if( isRating ) settingsData [ SETTINGS_RATE ] = 1; 
		else settingsData [ SETTINGS_RATE ] = 0; 
		
		System.IO.File.WriteAllBytes( GetSettingsPath(), settingsData );
	}
}
