/*
 * Assembles the whole object tree the game's scripts are wired to: a camera, a game root, a
 * splash, a hidden system branch and a rate popup. The system branch holds the main menu, level
 * menu, more-games screen and in-game board. Build first empties the engine's scene. Each object
 * is then created as a root and, when given a parent, moved under it. Scripts get their references
 * through direct field assignment, so each sub-tree is built before the field that points at it is
 * set. Objects passed to Engine.Prefab leave the scene and serve only as templates for copying.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene - the engine's part: builds the scene the scripts expect, with blank placeholder sprites and sounds.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Side of one board cell in world units; blank sprites, mask-sized blocks and flames are all
	/// built as multiples of it.
	/// </summary>
	private static float TILE_SIZE = 1.6f;

	/// <summary>
	/// Makes an object under parent at local x, y.
	/// </summary>
	private static GameObject Make( string name, GameObject parent, float x, float y )
	{
		GameObject g = new GameObject( name );
		// Setting parent keeps the world position, so a fresh object at the origin would get
		// localPosition = -parent.position; the local x, y is kept only because the next line
		// assigns it after parenting.
		if( parent != null ) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3( x, y );
		return g;
	}

	/// <summary>
	/// The box is centred on the object's world position, so a point hits it when it lies within
	/// half the size on each axis. Physics2D.OverlapPoint returns the first active match, parents
	/// before children.
	/// </summary>
	private static BoxCollider2D Box( GameObject g, float w, float h )
	{
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2( w, h );
		return box;
	}

	/// <summary>
	/// Makes an object that shows a sprite; a collider of the sprite's size when asked.
	/// </summary>
	private static GameObject Sprite( string name, GameObject parent, float x, float y, Sprite sprite, bool isButton = false )
	{
		GameObject g = Make( name, parent, x, y );
		g.AddComponent<SpriteRenderer>().sprite = sprite;
		// Button colliders match the sprite exactly; for example, a 2.4 by 2.4 icon accepts points
		// up to 1.2 from its centre.
		if( isButton ) Box( g, sprite.bounds.size.x, sprite.bounds.size.y );
		return g;
	}

	/// <summary>
	/// Blank placeholder sprites name_0 … name_(count-1), one cell each.
	/// </summary>
	private static Sprite[] Blanks( string name, int count )
	{
		Sprite[] s = new Sprite[ count ];
		for( int i = 0; i < count; i++ ) s[ i ] = new Sprite( name + "_" + i, TILE_SIZE, TILE_SIZE );
		return s;
	}

	private static Text Label( string name, GameObject parent, float x, float y )
	{
		return Make( name, parent, x, y ).AddComponent<Text>();
	}

	/// <summary>
	/// The AudioSource is added before the script; click may be null, as for the game and the
	/// board, leaving that source with no clip.
	/// </summary>
	private static T Sound<T>( GameObject g, AudioClip click ) where T : Component, new()
	{
		g.AddComponent<AudioSource>().clip = click;
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Builds the whole scene; dataPath is the folder the game saves to.
	/// </summary>
	public static void Build( string dataPath )
	{
		// Reset must come first: it empties the root list, so anything made before it would drop
		// out of the scene and never be updated or found.
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		AudioClip click = new AudioClip( "click", 0.2f );
		Sprite[] digits = Blanks( "digit", 10 );

		// With orthographicSize 9.6 on a 960 pixel high screen, one pixel is 2 × 9.6 / 960 = 0.02
		// units. The view is therefore 12.8 by 19.2 units centred at y 1.77, exactly the splash's
		// size.
		GameObject camObject = Make( "Main Camera", null, 0.0f, 1.77f );
		camObject.tag = "MainCamera";
		Camera cam = camObject.AddComponent<Camera>();
		cam.orthographicSize = 9.6f;

		GameObject gameObject = Make( "Game", null, 0.0f, 0.0f );
		gameObject.tag = "Game";
		CGame game = Sound<CGame>( gameObject, null );
		gameObject.AddComponent<ChartboostRun>();
		game.cam = cam;
		game.mainClip = new AudioClip( "music", 120.0f );
		game.pFader = Sprite( "Splash", null, 0.0f, 1.77f, new Sprite( "splash", 12.8f, 19.2f ) );
		game.pGameSystem = Make( "GameSystem", null, 0.0f, 0.0f );
		// Everything under this branch is inactive in hierarchy, so its scripts get neither Start
		// nor Update until the branch is activated.
		game.pGameSystem.SetActive( false );

		// main menu
		CMenu menu = Sound<CMenu>( game.pMainMenu = Make( "MainMenu", game.pGameSystem, 0.0f, 0.0f ), click );
		game.pMainMenu.tag = "MainMenu";
		menu.cam = cam;
		menu.click = click;
		menu.pGame = gameObject;
		menu.pSoundSprite = new Sprite[] { new Sprite( "music_on", 2.4f, 2.4f ), new Sprite( "music_off", 2.4f, 2.4f ) };
		string[] items = { "play", "music", "more_games", "facebook", "promo_1", "promo_2", "promo_3" };
		menu.pMenuItem = new GameObject[ items.Length ];
		menu.pMenuItemCollider = new Collider2D[ items.Length ];
		for( int i = 0; i < items.Length; i++ )
		{
			// Play (i 0) sits alone at the top and is 6.0 wide. The other six items form two rows
			// of three at x −4, 0 and 4; for example, i 5 gives −4 + 4 × (4 % 3) = 0 and y −3.0.
			float x = i == 0 ? 0.0f : -4.0f + 4.0f * ( ( i - 1 ) % 3 );
			float y = i == 0 ? 5.5f : ( i < 4 ? 1.5f : -3.0f );
			Sprite s = new Sprite( items[ i ], i == 0 ? 6.0f : 2.4f, 2.4f );
			menu.pMenuItem[ i ] = Sprite( items[ i ], game.pMainMenu, x, y, s, true );
			menu.pMenuItemCollider[ i ] = menu.pMenuItem[ i ].GetComponent<Collider2D>();
		}

		// level menu: the buttons and icons hang under pIcons, which slides in from the right
		CLevelMenu levels = Sound<CLevelMenu>( game.LevelMenu = Make( "LevelMenu", game.pGameSystem, 0.0f, 0.0f ), click );
		game.LevelMenu.tag = "LevelMenu";
		levels.cam = cam;
		levels.click = click;
		// pIcons starts 16 units right of centre, beyond the view's 6.4 half width, so the whole
		// level page begins off screen.
		levels.pIcons = Make( "Icons", game.LevelMenu, 16.0f, 1.4f );
		string[] buttons = { "menu", "arrow_left", "arrow_right" };
		levels.pColliders = new Collider2D[ 3 ];
		for( int i = 0; i < 3; i++ )
		{
			Sprite s = new Sprite( buttons[ i ], 2.4f, 2.4f );
			// Local to pIcons, index 0 (menu) sits at x 0, index 1 at −4 and index 2 at 4.
			levels.pColliders[ i ] = Sprite( buttons[ i ], levels.pIcons, i == 0 ? 0.0f : 8.0f * i - 12.0f, -5.6f, s, true ).GetComponent<Collider2D>();
		}
		Sprite[] looks = { new Sprite( "level_unlocked", 2.8f, 2.8f ), new Sprite( "level_locked", 2.8f, 2.8f ), new Sprite( "level_selected", 2.8f, 2.8f ) };
		levels.pLevelIcons = new GameObject[ 12 ];
		for( int i = 0; i < 12; i++ )
		{
			// Twelve icons form four rows of three: x is −3.6, 0 or 3.6 from i % 3, and y is 6.6,
			// 3.6, 0.6 or −2.4 from i / 3. For example, i 7 lands at (0, 3.6).
			GameObject g = levels.pLevelIcons[ i ] = Make( "Icon" + ( i + 1 ), levels.pIcons, -3.6f + 3.6f * ( i % 3 ), 6.6f - 3.0f * ( i / 3 ) );
			CLevelIcon icon = Sound<CLevelIcon>( g, click );
			icon.click = click;
			icon.cam = cam;
			// looks and digits are the same arrays for every icon and for the HUD, so a change to
			// one element shows everywhere.
			icon.pSprites = looks;
			icon.pNumbers = digits;
			icon.pCollider = Box( g, 2.8f, 2.8f );
			icon.Background = Sprite( "Background", g, 0.0f, 0.0f, looks[ 0 ] );
			icon.pDigits = new GameObject[ 3 ];
			// Digit0 is the rightmost, at x 0.5, and Digit2 the leftmost, at −0.5.
			for( int d = 0; d < 3; d++ ) icon.pDigits[ d ] = Sprite( "Digit" + d, g, 0.5f - 0.5f * d, -0.3f, digits[ 0 ] );
		}

		// more games: banners are made from the prefab under pItems, which scrolls
		GameObject moreGames = menu.mg = Make( "MoreGames", game.pGameSystem, 0.0f, 0.0f );
		moreGames.SetActive( false );
		CMoreGames more = moreGames.AddComponent<CMoreGames>();
		more.pMainMenu = game.pMainMenu;
		more.cam = cam;
		// fItemsY is read from the component, so CMoreGames must already be added here.
		more.pItems = Make( "Items", moreGames, 0.0f, more.fItemsY );
		more.pBanerCollider = Sprite( "TopBaner", more.pItems, 0.0f, 4.2f, new Sprite( "top_baner", 12.0f, 3.6f ), true ).GetComponent<Collider2D>();
		more.pBackButton = Sprite( "Back", moreGames, 3.9f, -6.93f, new Sprite( "back", 5.0f, 2.0f ) );
		more.pBackgroundSprites = Blanks( "baner_background", 2 );
		more.pIcons = Blanks( "game_icon", 8 );
		// The banner leaves the root list, so it is never updated and its collider is never hit;
		// only copies made by Instantiate join the scene.
		GameObject baner = Engine.Prefab( Make( "Baner", null, 0.0f, 0.0f ) );
		CBaner b = baner.AddComponent<CBaner>();
		// These fields point at the prefab's own parts, which Instantiate re-points to each copy's
		// parts; the two sprites stay null until CBaner.Init sets them.
		b.pCollider = Box( baner, 12.0f, 4.0f );
		b.pBackground = Sprite( "Background", baner, 0.0f, 0.0f, null );
		b.pIcon = Sprite( "Icon", baner, -4.5f, 0.0f, null );
		b.pName = Label( "Name", baner, 0.5f, 0.6f );
		b.pPrice = Label( "Price", baner, 0.5f, -0.8f );
		more.pIconPrefab = baner;

		// in game: the board, its HUD, the tutorial and the key
		CInGame inGame = ( game.pInGame = Make( "InGame", game.pGameSystem, 0.0f, 0.0f ) ).AddComponent<CInGame>();
		game.pInGame.tag = "InGame";
		inGame.menu = game.pMainMenu;
		CBoard board = Sound<CBoard>( inGame.pBoard = Make( "Board", game.pInGame, 0.0f, 0.0f ), null );
		inGame.pBoard.tag = "Board";
		board.cam = cam;
		board.iTileW = 160;
		board.iTileH = 160;
		board.sample = new AudioClip[] { new AudioClip( "win", 0.5f ), new AudioClip( "move", 0.5f ) };
		board.pPatternParent = Make( "Patterns", inGame.pBoard, 0.0f, 0.0f );
		board.pTilesParent = Make( "Tiles", inGame.pBoard, 0.0f, 0.0f );

		board.Tutorial = Make( "Tutorial", board.pTilesParent, 0.0f, 0.0f );
		board.Tutorial.SetActive( false );
		CTutorial tutorial = board.Tutorial.AddComponent<CTutorial>();
		tutorial.finger = Sprite( "Finger", board.Tutorial, 0.0f, 0.0f, new Sprite( "finger", 1.6f, 1.6f ) );
		tutorial.arrow = Sprite( "Arrow", board.Tutorial, 0.0f, 0.0f, new Sprite( "arrow", 1.6f, 1.6f ) );

		// The HUD starts inactive, 15 units above the board, so its buttons at local −5.5 sit at
		// world y 9.5 and its numbers at 10.4 sit at 25.4.
		board.pHud = Make( "Hud", inGame.pBoard, 0.0f, 15.0f );
		board.pHud.tag = "Hud";
		board.pHud.SetActive( false );
		CHud hud = Sound<CHud>( board.pHud, click );
		hud.cam = cam;
		hud.click = click;
		hud.pDigitsSprite = digits;
		string[] hudButtons = { "hud_blank", "restart", "menu" };
		hud.pButtons = new GameObject[ 3 ];
		hud.pColliders = new Collider2D[ 3 ];
		hud.pLevelNumbers = new GameObject[ 3 ];
		hud.MoveNumbers = new GameObject[ 3 ];
		for( int i = 0; i < 3; i++ )
		{
			hud.pButtons[ i ] = Sprite( hudButtons[ i ], board.pHud, 4.0f * i - 4.0f, -5.5f, new Sprite( hudButtons[ i ], 2.4f, 2.4f ), true );
			hud.pColliders[ i ] = hud.pButtons[ i ].GetComponent<Collider2D>();
			// Level digits run x −4.6, −4.0 and −3.4 on the left, and move digits 3.4, 4.0 and 4.6
			// on the right, each starting on the zero sprite.
			hud.pLevelNumbers[ i ] = Sprite( "Level" + i, board.pHud, 0.6f * i - 4.6f, 10.4f, digits[ 0 ] );
			hud.MoveNumbers[ i ] = Sprite( "Moves" + i, board.pHud, 0.6f * i + 3.4f, 10.4f, digits[ 0 ] );
		}

		board.AnimKey = Sprite( "AnimKey", inGame.pBoard, 0.0f, 0.0f, new Sprite( "key", 1.6f, 1.6f ) );
		board.AnimKey.SetActive( false );
		// The engine calls only a parameterless Start, so KeyAnim's Start(Vector3) runs only when
		// a script calls it; it shows the key, and Update hides it again after fTime.
		board.AnimKey.AddComponent<KeyAnim>();

		// prefabs of the board: tiles (blocks sized from their masks, and the ice cube), pattern, frame, ring
		GameObject tile = board.pTilePrefab = Engine.Prefab( Make( "Tile", null, 0.0f, 0.0f ) );
		CItem item = Sound<CItem>( tile, click );
		item.click = click;
		item.pBigSprites = new Sprite[ 19 ];
		for( int i = 0; i < 18; i++ )
		{
			// Each mask's text gives width and height in cells, separated by a space; for example,
			// "2 1" yields a block 3.2 by 1.6. Resources.Load returns the first file named klocekN
			// with any extension.
			string[] size = ( (TextAsset)Resources.Load( "Masks/klocek" + ( i + 1 ), typeof( TextAsset ) ) ).text.Split( ' ' );
			item.pBigSprites[ i ] = new Sprite( "block_" + ( i + 1 ), int.Parse( size[ 0 ] ) * TILE_SIZE, int.Parse( size[ 1 ] ) * TILE_SIZE );
		}
		// Blocks 1 to 18 fill indices 0 to 17, and index 18 holds the ice cube.
		item.pBigSprites[ 18 ] = new Sprite( "ice_cube", TILE_SIZE, TILE_SIZE );
		item.IceCube = Sprite( "IceCube", tile, 0.0f, 0.0f, item.pBigSprites[ 18 ] );
		item.Tile = Sprite( "Block", tile, 0.0f, 0.0f, null );

		// The pattern, frame and ring prefabs start with no sprite; their scripts receive the
		// arrays to choose from.
		GameObject pattern = board.pPatternPrefab = Engine.Prefab( Sprite( "Pattern", null, 0.0f, 0.0f, null ) );
		pattern.AddComponent<CPatternItem>().pPatternSprites = Blanks( "pattern", 6 );

		GameObject frame = board.pFramePrefab = Engine.Prefab( Sprite( "Frame", null, 0.0f, 0.0f, null ) );
		CFrameItem frameItem = frame.AddComponent<CFrameItem>();
		frameItem.pFrameSprites = Blanks( "frame", 13 );
		frameItem.Shadow = Blanks( "shadow", 13 );
		frameItem.ShadowObject = Sprite( "Shadow", frame, 0.0f, 0.0f, null );

		GameObject ring = board.RingPrefab = Engine.Prefab( Sprite( "Ring", null, 0.0f, 0.0f, null ) );
		CRing ringItem = ring.AddComponent<CRing>();
		ring.AddComponent<CItem>();
		ringItem.RingSprite = Blanks( "ring", 4 );
		ringItem.Parents = new GameObject[ 4 ];
		// All four flames start at the ring's centre, each with its own flame_i sprite.
		for( int i = 0; i < 4; i++ ) ringItem.Parents[ i ] = Sprite( "Flame" + i, ring, 0.0f, 0.0f, new Sprite( "flame_" + i, TILE_SIZE, TILE_SIZE ) );

		// rate popup
		game.pRate = Make( "Rate", null, 0.0f, -1.0f );
		game.pRate.SetActive( false );
		game.pRate.AddComponent<CRate>().cam = cam;
		Sprite( "Popup", game.pRate, 0.0f, 0.0f, new Sprite( "rate_popup", 12.0f, 6.0f ) );
		// Later and RateNow sit three units left and right of the popup's centre, made without
		// colliders.
		Sprite( "Later", game.pRate, -3.0f, 0.0f, new Sprite( "rate_later", 4.4f, 4.4f ) );
		Sprite( "RateNow", game.pRate, 3.0f, 0.0f, new Sprite( "rate_now", 4.4f, 4.4f ) );
	}
}
