/*
 * Runs a sliding-block puzzle board in Unity. It loads map data for each level, builds pattern,
 * frame and tile objects, and keeps a 15x15 occupancy grid (logicTab) that records which tile
 * index fills each cell. Update either advances a sine-eased slide animation or, when not paused,
 * runs Game: a press picks a tile, dragging moves it along one axis while the grid allows, and
 * release snaps it back into the grid. Tile shapes come from mask text assets loaded once in Start
 * into pTilesLogic, which SetLogic, MoveH, MoveV and CheckMove all read. The level is finished
 * when the ice tile reaches the exit cell set beside a burner tile, which starts the next-level
 * animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

public class CBoard : MonoBehaviour {
	/// <summary>
	/// Indexed by SFX_WIN and SFX_MOVE in SfxPlay, so it needs at least two clips.
	/// </summary>
	public AudioClip[] 			sample;		
	private static int 			SFX_WIN	= 0;
	private static int 			SFX_MOVE = 1;
	
	public XMLLevelReader 		xml;
	public int 					iSecondTilesSet = 124;
	public int 					secondTilesID 	= 432;
	
	/// <summary>
	/// Maps a 1-based level number to a map file number through index levelID-1 in
	/// LoadLevelDataFromXML, e.g. level 1 reads entry 0 and loads "maps/mapa0", level 2 loads
	/// "maps/mapa2".
	/// </summary>
	private int[] levelOrderTab 	= new int[]  {0, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 101, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100};
	public int firstTileID 		= 1;
	public int firstPatternID 	= 117;
	public int firstFrameID 	= 84;
	public int iTileW 			= 88;
	public int iTileH 			= 88;
	private int iceID 			= -1;
	
	/// <summary>
	/// Row-major board grid indexed as x + y*iBoardW; each cell holds the pTiles index of the tile
	/// covering it, FREE_ITEM for open floor or HARD_ITEM for blocked cells, so iBoardW*iBoardH
	/// must not exceed 225.
	/// </summary>
	private int[] logicTab 		= new int[15*15];	
	
	public float fBoardY 		= 4.3f;
	/// <summary>
	/// Chosen by SetOffsets from the screen aspect ratio.
	/// </summary>
	private float fTileY 		= 1.0f;
	
	public GameObject pTilePrefab;
	public GameObject pPatternPrefab;
	public GameObject pFramePrefab;
	public GameObject RingPrefab;
	public GameObject IceCubePrefab;
	public GameObject AnimKey;

	public GameObject pTilesParent;
	public GameObject pPatternParent;
	
	public GameObject pHud;
	public GameObject Tutorial;
	
	public Camera cam;
	
	/// <summary>
	/// Exit cell next to a burner tile, set in AddTile and compared with the ice tile's cell in
	/// CheckEndGame.
	/// </summary>
	private int exitX;
	private int exitY;
	
	private List<GameObject> 	pTiles 		= new List<GameObject>();
	private List<GameObject> 	pFrames 	= new List<GameObject>();
	private List<GameObject> 	pPatterns 	= new List<GameObject>();
	/// <summary>
	/// One mask per shape id, laid out as [width, height, then width*height cells row by row]; a
	/// nonzero cell means the shape occupies that cell.
	/// </summary>
	private List<int[]> 		pTilesLogic = new List<int[]>();
	
	/// <summary>
	/// Index into pTiles of the tile being dragged, or -1 when nothing is held.
	/// </summary>
	private int iSelectedTile 		= -1;
	private int iBoardW;
	private int iBoardH;

	/// <summary>
	/// Move counter: the total number of cells moved by dropped tiles, reset by LoadLevel.
	/// </summary>
	private int iStep 				= 0;
	private int iLevel 				= 1;
	
	private float fBoardCenterX;
	private float fBoardCenterY;
	
	private bool isPause 			= true;
	
	/// <summary>
	/// Animation ids; Anim moves the HUD only when iDirect &gt;= ANIM_BOARD_TO_LEFT, so the numeric
	/// order of these values matters.
	/// </summary>
	private const int ANIM_SHOW_BOARD	= 0;
	
	private const int ANIM_NEXT_LEVEL	= 1;
	private const int ANIM_BOARD_TO_LEFT	= 2;
	private const int ANIM_SHOW_MAIN_MENU	= 3;
	private const int ANIM_SHOW_HUD 		= 4;
	
	private bool isAnim				= false;
	/// <summary>
	/// Animation angle kept between 0 and 90 degrees; at fSpeed 90 degrees per second each slide
	/// lasts about one second.
	/// </summary>
	private float fAngle 			= 0.0f;
	private float fSpeed 			= 90.0f;
	
	private int iDirect;
	
	private const int DIRECT_RIGHT = 1;
	private const int DIRECT_LEFT 	= 0;
	private const int DIRECT_UP 	= 2;
	private const int DIRECT_DOWN 	= 3;
	
	private static float TILE_SIZE 	= 1.6f;
	
	private float fPatternStartX 	= 20.0f;
	private float fTilesStartY 		= -20.0f;
	private float fHudY 			= 15.0f;
	
	private Vector3 touchPos;
	
	private bool isMove;
	private bool isTutorial 	= false;
	private int last_tut_x;
	private int last_tut_y;		
	
	/// <summary>
	/// Target cells for the two tutorial steps: the first tile goes to (2,3), then the ice tile
	/// goes to row 4.
	/// </summary>
	private int dest_tut_x_0 	= 2;
	private int dest_tut_y_0 	= 3;
	private int dest_tut_x_1 	= 2;
	private int dest_tut_y_1 	= 4;

	/// <summary>
	/// pTiles index of the tile the tutorial guides in its second step; TUTORIAL_TILE_0 defaults to
	/// 0, the first tile loaded.
	/// </summary>
	private int TUTORIAL_ICE 	= 1;
	
	private int TUTORIAL_TILE_0;
	
	/// <summary>
	/// Direction codes passed to CTutorial for the arrow and the finger; FINGER_LEFT defaults to 0.
	/// </summary>
	private int FINGER_LEFT;
	private int FINGER_DOWN 	= 1;
	private int FINGER_UP 		= 3;
	private int FINGER_RIGHT 	= 2;
	private int ActualTutorialTile = 0;
	private bool isTutorialPause;

    private int moveDirect = DIRECT_EMPTY;
    /// <summary>
    /// slideDirect locks the drag to one axis once chosen and stays locked until ClearDirect resets
    /// it; the slide bounds use the same -1 "clear" marker.
    /// </summary>
    private int slideDirect = DIRECT_EMPTY;
    private int slideXMin = SLIDE_DIRECT_CLEAR;
    private int slideXMax = SLIDE_DIRECT_CLEAR;
    private int slideYMin = SLIDE_DIRECT_CLEAR;
    private int slideYMax = SLIDE_DIRECT_CLEAR;
    private float FINGER_X = 2.5f; // tutorial
    private float FINGER_Y = -2.5f; // tutorial
    private const int DIRECT_VERTICAL = 0;
    private const int DIRECT_HORIZONTAL = 1;
    private static int DIRECT_EMPTY = -1;
    private static int SLIDE_DIRECT_CLEAR = -1;


	private void SetPause(bool state) {
		isPause = state;
	}
	
	/// <summary>
	/// Sets the starting angle for the chosen animation and pauses the game only for
	/// ANIM_SHOW_MAIN_MENU. ANIM_SHOW_HUD has no case here, so it keeps the current fAngle and
	/// leaves flag true; NewGame unpauses right after calling it.
	/// </summary>
	private void SetAnim(int direct) {
		bool flag = true;
	
		iDirect = direct;
		switch (direct) {
		case ANIM_SHOW_BOARD:
			flag = false;
			fAngle = 0.0f;
			break;
		case ANIM_NEXT_LEVEL:
			flag = false;
			fAngle = 90.0f;
			break;
		case ANIM_BOARD_TO_LEFT:
			flag = false;
			fAngle = 0.0f;
			break;
		case ANIM_SHOW_MAIN_MENU:
			flag = true;
			fAngle = 90.0f;
			break;
		}
		
		isAnim = true;
		SetPause(flag);
	}
	
	/// <summary>
	/// Plays nothing when sound is off in CGame or a clip is already playing, so the new clip never
	/// interrupts one in progress.
	/// </summary>
	private void SfxPlay(int audioID){
	  GameObject game = GameObject.FindGameObjectWithTag("Game");
	  if((game.GetComponent<CGame>().GetSoundActive())&&(!GetComponent<AudioSource>().isPlaying)) {
	  GetComponent<AudioSource>().clip = sample[audioID];
	  GetComponent<AudioSource>().Play();
	  }
   }

	private float DegToRad(float deg) {
		float pi = 3.1415927f;
	
		return ((pi/180.0f)*deg);
	}
	
	
	/// <summary>
	/// Masks have to be loaded before any level, because SetPattern calls SetLogic, which reads
	/// pTilesLogic.
	/// </summary>
	private void Start() {
		SetOffsets();
		LoadLogicTab();
	}
   
   /// <summary>
   /// Aspect ratio is width/height, e.g. 1080x1920 gives 0.5625 and fTileY 2.5, 0.65 gives 0.9, and
   /// 0.75 or wider gives 1.5.
   /// </summary>
   private void SetOffsets() {
 			float ih = Screen.height;
 			float iw = Screen.width;
 			float ar2 = iw/ih;
 			
 			if (ar2 < 0.58f){
 			 fTileY = 2.5f;
 			}else if(ar2 < 0.68f){
 			 fTileY = 0.9f;
 			}else{
 				fTileY = 1.5f;
 			}			
   }

	/// <summary>
	/// While an animation runs, input is not read at all.
	/// </summary>
	private void Update () {
		if(isAnim) {
			Anim();
		}
		else {
			if(!isPause) {
				Game();
			}
		}
	}
	
	/// <summary>
	/// Starts the slide-out toward the main menu and resets the level underneath; Anim calls
	/// HideGui and ShowMainMenu once the angle reaches 0.
	/// </summary>
	public void BackToMain() {
		SetAnim(ANIM_SHOW_MAIN_MENU);
		Restart();
	}
	
	private void ShowMainMenu() {
		GameObject inGame = GameObject.FindGameObjectWithTag("InGame");
		inGame.GetComponent<CInGame>().BackToMain();
		
		GameObject game = GameObject.FindGameObjectWithTag("Game");
		game.GetComponent<CGame>().ShowAds();
	}

	private void HideGui() {
		pTilesParent.SetActive(false);
		pHud.SetActive(false);
	}
	
	/// <summary>
	/// Resets both parents to the origin and hides them while the level loads, then parks the tiles
	/// at fTilesStartY and the HUD at fHudY, still hidden; NewGame and Restart reposition them and
	/// show them again.
	/// </summary>
	public void SetLevel(int levelID) {
		SetPause(true);
		
		iLevel = levelID;
		
		Vector3 pos = new Vector3(0.0f,0.0f,0.0f);
		pPatternParent.transform.localPosition = pos;
		pTilesParent.transform.localPosition = pos;
		pTilesParent.SetActive(false);
		pPatternParent.SetActive(false);
		
		LoadLevel(iLevel);
		
		pos = pTilesParent.transform.localPosition;
		pos.y = fTilesStartY;
		pTilesParent.transform.localPosition = pos;
		
		pos = pHud.transform.localPosition;
		pos.y = fHudY;
		pHud.transform.localPosition = pos;
		
		pTilesParent.SetActive(false);
		pHud.SetActive(false);
	}
	
	/// <summary>
	/// Called every frame while the tutorial runs and is not paused. It moves the arrow and finger
	/// only when the guided tile's cell differs from last_tut_x/last_tut_y. Larger logic y is lower
	/// on screen, so a tile below its target row gets FINGER_UP and one above it gets FINGER_DOWN.
	/// The first phase guides TUTORIAL_TILE_0 to (dest_tut_x_0, dest_tut_y_0), and the second
	/// guides the TUTORIAL_ICE tile to row dest_tut_y_1.
	/// </summary>
	private void AnimTutorial() {	
		CTutorial tutorial 	= Tutorial.GetComponent<CTutorial>();
		GameObject tutObj 	= pTiles[TUTORIAL_TILE_0];	
		CItem tileItem 		= tutObj.GetComponent<CItem>();
		int x 				= tileItem.GetLogicX();
		int y 				= tileItem.GetLogicY();
		float offx			= FINGER_X;
		float offy			= FINGER_Y;
		float x_offset 		= 0.0f;
		float y_offset 		= -0.5f;
		int direct 			= 0;

		GameObject iceObj 	= pTiles[TUTORIAL_ICE];	
		CItem iceTile 		= iceObj.GetComponent<CItem>();
		int iceY 			= iceTile.GetLogicY();	

		// Once the ice tile sits on the final row, hints follow whichever tile ActualTutorialTile
		// points at, steering it horizontally along that row.
		if(iceY == dest_tut_y_1) {
			tutObj = pTiles[ActualTutorialTile];
			tileItem = tutObj.GetComponent<CItem>();
			x = tileItem.GetLogicX();
			y = tileItem.GetLogicY();
		
			if(x != last_tut_x || y != last_tut_y) {	
				if(y != dest_tut_y_1)  {
					if(y > dest_tut_y_1) {
						x_offset = 0.0f;
						y_offset = 0.5f;
						direct = FINGER_UP;
					}
					else {
						x_offset = 0.0f;
						y_offset = -0.5f;
						direct = FINGER_DOWN;
					}
				}
				else {
					if(x <= dest_tut_x_1) {
						x_offset = 1.5f;
						y_offset = 0.0f;
						direct = FINGER_LEFT;
					}
					else {
						x_offset = -1.5f;
						y_offset = 0.0f;
						direct = FINGER_RIGHT;
					}
				}
				
				last_tut_x = x;
				last_tut_y = y;

				Vector3 pos = tutObj.transform.localPosition;
				pos.x += x_offset;
				pos.y += y_offset;
				tutorial.SetArrow(pos, direct);
				
				pos = tutObj.transform.localPosition;
				pos.x += offx;
				pos.y += offy;
				tutorial.SetFinger(pos, direct);
			
				ActualTutorialTile = TUTORIAL_ICE;
			}	
		}
		else {
			// The first tile has reached its target. On the first frame this happens, switch the
			// hint to the ice tile with a down arrow; later frames track the ice tile's position.
			if(x == dest_tut_x_0 && y == dest_tut_y_0) {
				if(ActualTutorialTile == TUTORIAL_TILE_0) {
					ActualTutorialTile = TUTORIAL_ICE;
					tutObj = pTiles[ActualTutorialTile];
					tileItem = tutObj.GetComponent<CItem>();
				
					// Seeding last_tut with the ice tile's cell stops the branch below from
					// redrawing until the ice tile actually moves.
					last_tut_x = tileItem.GetLogicX();
					last_tut_y = tileItem.GetLogicY();
				
					x_offset = 0.0f;
					y_offset = -0.5f;
					direct = FINGER_DOWN;
				
					Vector3 pos = tutObj.transform.localPosition;
					pos.x += x_offset;
					pos.y += y_offset;
					tutorial.SetArrow(pos, direct);
				
					pos = tutObj.transform.localPosition;
					pos.x += offx;
					pos.y += offy;
					tutorial.SetFinger(pos, direct);
				}
				else {	
					tutObj = pTiles[ActualTutorialTile];
					tileItem = tutObj.GetComponent<CItem>();
					x = tileItem.GetLogicX();
					y = tileItem.GetLogicY();
		
					if(x != last_tut_x || y != last_tut_y) {	
						if(y != dest_tut_y_1)  {
							if(y > dest_tut_y_1) {
								x_offset = 0.0f;
								y_offset = 0.5f;
								direct = FINGER_UP;
							}
							else {
								x_offset = 0.0f;
								y_offset = -0.5f;
								direct = FINGER_DOWN;
							}
						}
						else {
							if(x != dest_tut_x_1) {
								x_offset = 1.5f;
								y_offset = 0.0f;
								direct = FINGER_LEFT;
							}
						}
			
						last_tut_x = x;
						last_tut_y = y;
		
						Vector3 pos = tutObj.transform.localPosition;
						pos.x += x_offset;
						pos.y += y_offset;
						tutorial.SetArrow(pos, direct);
			
						pos = tutObj.transform.localPosition;
						pos.x += offx;
						pos.y += offy;
						tutorial.SetFinger(pos, direct);
					
						ActualTutorialTile = TUTORIAL_ICE;
					}
				}	
			}
			else if(x != last_tut_x || y != last_tut_y) {
				if(y != dest_tut_y_0)  {
					if(y > dest_tut_y_0) {
						x_offset = 0.0f;
						y_offset = 0.5f;
						direct = FINGER_UP;
					}
					else {
						x_offset = 0.0f;
						y_offset = -0.5f;
						direct = FINGER_DOWN;
					}
				}
				else {
					if(x != dest_tut_x_0) {
						x_offset = 1.5f;
						y_offset = 0.0f;
						direct = FINGER_LEFT;
					}
				}
			
				last_tut_x = x;
				last_tut_y = y;
			
				Vector3 pos = tutObj.transform.localPosition;
				pos.x += x_offset;
				pos.y += y_offset;
				tutorial.SetArrow(pos, direct);
			
				pos = tutObj.transform.localPosition;
				pos.x += offx;
				pos.y += offy;
				tutorial.SetFinger(pos, direct);
			
				ActualTutorialTile = TUTORIAL_TILE_0;
			}
		}
	}
	
	/// <summary>
	/// Seeds last_tut with the first tile's current cell so AnimTutorial keeps the initial down
	/// hint until that tile moves.
	/// </summary>
	private void StartTutorial() {
		Tutorial.SetActive(true);
		ActualTutorialTile = TUTORIAL_TILE_0;
		isTutorial = true;
		isTutorialPause = false;
		
		GameObject tutObj 		= pTiles[TUTORIAL_TILE_0];	
		CItem tileItem 			= tutObj.GetComponent<CItem>();	
		last_tut_x = tileItem.GetLogicX();
		last_tut_y = tileItem.GetLogicY();
		
		CTutorial tutorial 		= Tutorial.GetComponent<CTutorial>();
		Vector3 pos 			= tutObj.transform.localPosition;		
		pos.y 					-= 0.5f;	
		tutorial.SetArrow(pos, FINGER_DOWN);		

		pos = tutObj.transform.localPosition;
		pos.x += FINGER_X;
		pos.y += FINGER_Y;
		tutorial.SetFinger(pos, FINGER_DOWN);
	}
	
	/// <summary>
	/// Game hides the overlay while a tile is held and DropTile shows it again; AnimTutorial is
	/// skipped while isTutorialPause is true.
	/// </summary>
	private void TutorialPause(bool flag) {
		if(flag) {
			isTutorialPause = flag;
			Tutorial.SetActive(false);
			
		}
		else {
			Tutorial.SetActive(true);
			isTutorialPause = flag;
			
		}
	}
	
	/// <summary>
	/// Leaving isTutorialPause true also keeps the AnimTutorial guard in Game off.
	/// </summary>
	private void EndTutorial() {
		Tutorial.SetActive(false);
		isTutorial = false;
		isTutorialPause = true;
	}
	
	/// <summary>
	/// Rate runs first, so CGame receives the previous iLevel and iStep before SetLevel replaces
	/// them. The boards start at x=20 and ANIM_SHOW_HUD slides them in: at 90 degrees sin is 1, so
	/// x = 20 - 20*1 = 0.
	/// </summary>
	public void NewGame(int levelID) {
		Rate();
		SetLevel(levelID);
		
		pPatternParent.SetActive(true);
		pTilesParent.SetActive(true);
		
		Vector3 pos = new Vector3(20.0f,0.0f,0.0f);
		pPatternParent.transform.localPosition = pos;
		pTilesParent.transform.localPosition = pos;
		pHud.SetActive(true);
		
		SetAnim(ANIM_SHOW_HUD);
		SetPause(false);
		
		
		if(iLevel == 1) {
			StartTutorial();
		}
		else {
			EndTutorial();
		}
	}
	
	/// <summary>
	/// Tests whether the tile can shift one cell left or right. Logic y is the tile's bottom row,
	/// so mask row i maps to grid row yy-h+1+i; for h=2 and yy=5 that gives rows 4 and 5. Left
	/// checks each row's first mask column against column xx-1, and right checks the last column
	/// against column xx+w. Up, down and shape ids at or above TILES_COUNT return false.
	/// </summary>
	private bool CheckMove(int logicID, int direct) {
		bool flag = false;
		GameObject obj 	= pTiles[logicID];
		int xx 			= obj.GetComponent<CItem>().GetLogicX();
		int yy 			= obj.GetComponent<CItem>().GetLogicY();
		int tileID 		= obj.GetComponent<CItem>().GetLogicID();
		
		if(tileID < TILES_COUNT) {
			int[] tileTab 	= pTilesLogic[tileID];
			int w 			= tileTab[0];
			int h 			= tileTab[1];

			switch(direct) {
				case DIRECT_LEFT:
					flag = true;
					for(int i=0; i < h; i++) {
						if( (tileTab[i*w + 2] != 0)
							&& (logicTab[(xx - 1) + (yy - h + 1 + i)*iBoardW] != FREE_ITEM)) {
							flag = false;
							break;
						}
					}
					break;
				case DIRECT_RIGHT:
					flag = true;
					for(int i=0; i < h; i++) {
						if( (tileTab[(w - 1) + i*w  + 2] != 0 ) 
							&& (logicTab[(xx + w) + (yy - h + 1 + i)*iBoardW] != FREE_ITEM)) {
							flag = false;
							break;
						}
					}
					break;
			}
		}
	  
	  return flag;
	}
	
  /// <summary>
  /// Takes the dominant drag axis; when horizontal wins, it stores the direction in moveDirect only
  /// if CheckMove allows a one-cell shift.
  /// </summary>
  private void CheckDirect(int tileID, float dx, float dy) {
	float ax = dx;
	float ay = dy;
	if(dx < 0.0f)
		ax *= -1.0f;
	if(dy < 0.0f)
		ay *= -1.0f;

	int direct = 0;
	moveDirect = DIRECT_EMPTY;
	if(moveDirect == DIRECT_EMPTY) {
		if(ax > 0.0f || ay > 0.0f) {
			if(ax >= ay) {
				if(dx < 0.0f)
					direct = DIRECT_LEFT;
				else
					direct = DIRECT_RIGHT;

				if(CheckMove(iSelectedTile, direct)) {
					moveDirect = direct;
				}
			}
		}
	}
  }
  
  private void ClearDirect() {
	slideDirect = DIRECT_EMPTY;
	slideXMax = SLIDE_DIRECT_CLEAR;
	slideXMin = SLIDE_DIRECT_CLEAR;
	slideYMax = SLIDE_DIRECT_CLEAR;
	slideYMin = SLIDE_DIRECT_CLEAR;
  }
	
  /// <summary>
  /// Turns the vertical drag distance into a target top row. y becomes the top row (bottom minus
  /// h-1), then cy = top - trunc(dy/1.6), shifted one more row in the drag direction. For dy=+1.0,
  /// trunc gives 0 and cy = top-1. For dy=-2.0, trunc(-1.25) = -1, so cy = top+1, then top+2. If
  /// every covered row is inside the board and each occupied mask cell lands on FREE_ITEM, the item
  /// follows the drag; otherwise the tile is dropped and deselected, which ends the drag.
  /// </summary>
  private void MoveV(float dy) {
    GameObject obj = pTiles[iSelectedTile];
	CItem item = obj.GetComponent<CItem>();
        
	int x = item.GetLogicX();
	int y = item.GetLogicY();
    int direct = DIRECT_DOWN;
    int i;
    bool flag = true;

	int tileID 		= item.GetLogicID();
	int[] tileTab 	= pTilesLogic[tileID];
	int tile_w 		= tileTab[0];
	int tile_h 		= tileTab[1];
	y = y - (tile_h - 1);

    int cx = x;
    int cy = y - (int)(dy/TILE_SIZE);
    if(dy > 0.0f)
		cy -= 1;
    if(dy < 0.0f)
		cy += 1;

    int nextY = 0;
    if(dy >= 0)
		direct = DIRECT_UP;
    else
		direct = DIRECT_DOWN;

    for(i=0; i < tile_w;  i++) {
      if(flag) {
        for(int j=0; j<tile_h; j++) {
          nextY = cy + j;
          // The bounds check stops the move for any row off the board, even one where the mask
          // column is empty.
          if((nextY >= 0) && (nextY < iBoardH)) {
            if((tileTab[i + j*tile_w + 2] != 0) 
              && (logicTab[cx + nextY*iBoardW] != FREE_ITEM)) {
               flag = false;
               switch(direct) {
                  case DIRECT_UP:
                    if(slideYMin == SLIDE_DIRECT_CLEAR) {
                    } 
                    break;
                  case DIRECT_DOWN:
                    if(slideYMax == SLIDE_DIRECT_CLEAR) {
                    } 
                    break;
               }
              break;
            }
          }
          else {
            flag = false;
            break;
          }
        }//for j
      }
      cx++;
    }

    if(slideYMax != SLIDE_DIRECT_CLEAR) {
      flag = false;
    }
    if(slideYMin != SLIDE_DIRECT_CLEAR) {
      flag = false;
    }
         
    if(flag) {
		item.MoveY(dy);
    }
    else {
		DropTile(iSelectedTile);
		iSelectedTile = -1;
    }  
  }
  
  /// <summary>
  /// Horizontal counterpart of MoveV: cx = x + trunc(dx/1.6), shifted one more column in the drag
  /// direction. dx=0.5 gives x+1, and dx=-3.3 gives x-2-1 = x-3. Only occupied mask cells are
  /// checked against the board edge and against non-free cells; the tile rows scanned run from its
  /// top row down.
  /// </summary>
  private void MoveH(float dx) {
    GameObject obj = pTiles[iSelectedTile];
	CItem item = obj.GetComponent<CItem>();
        
	int x = item.GetLogicX();
	int y = item.GetLogicY();
	
	int tileID 		= item.GetLogicID();
	int[] tileTab 	= pTilesLogic[tileID];
	int tile_w 		= tileTab[0];
	int tile_h 		= tileTab[1];
	y = y - (tile_h - 1);
	
	
	int cx = x + (int)(dx/TILE_SIZE);
	int cy = y;
    if(dx > 0.0f)
      cx += 1;
    if(dx < 0.0f)
      cx -= 1;

    int ii = 0;
    bool flag = true;
    int i;
    int xx = 0;
    int direct = DIRECT_LEFT;

    if(dx >= 0)
      direct = DIRECT_RIGHT;
    else
      direct = DIRECT_LEFT;

    for(ii=0; ii < tile_h;  ii++) {
      if(flag) {
        for(i=0; i<tile_w; i++) {
          if(tileTab[i + ii*tile_w + 2] != 0) {	
              xx = cx + i;
              if((xx <= (iBoardW - 1)) && (xx >= 0)) {
				if(logicTab[xx + cy*iBoardW] != FREE_ITEM) {
					switch(direct) {
						case DIRECT_LEFT:
							break;
						case DIRECT_RIGHT:
							break;
					}
                  flag = false;
                  break;                
                }
              }
              else {
                flag = false;
                break;
              }
          }  
        }
      }
      cy++;
    }

    if(slideXMax != SLIDE_DIRECT_CLEAR) {
      flag = false;
    }
    if(slideXMin != SLIDE_DIRECT_CLEAR) {
      flag = false;
    }

    if(flag) {
		item.MoveX(dx);
    }
    else {
		DropTile(iSelectedTile);
		iSelectedTile = -1;
    }
  }
  
 /// <summary>
 /// The axis is locked on the first frame the drag exceeds 0.05 on either axis. The larger
 /// component wins, and a tie picks horizontal; until then the tile does not move.
 /// </summary>
 private void MoveSelectedTile(float dx, float dy) {
      if(slideDirect == DIRECT_EMPTY) {
	float ax = dx;
	float ay = dy;
            if(ax < 0.0f)
               ax *= -1.0f;
            if(ay < 0.0f)
               ay *= -1.0f;

            if(ax < 0.05f && ay < 0.05f ) {
            } else {
              if(ax >= ay) {
                slideDirect = DIRECT_HORIZONTAL;
              } else {
                slideDirect = DIRECT_VERTICAL;
              }
            } 
      }

      switch(slideDirect) {
        case DIRECT_VERTICAL:
          MoveV(dy);
          break;
        case DIRECT_HORIZONTAL:
          MoveH(dx);
          break;
      }

  }
  
  
   /// <summary>
   /// With nothing selected, a press calls CheckTouch. A press that hits no tile sets isMove, which
   /// blocks new presses until a release is seen. With a tile held, the drag is measured from
   /// touchPos, fixed at press time, so dx and dy are cumulative.
   /// </summary>
   private void Game() {
	 if(iSelectedTile == -1) {
		if(isMove) {
			if(iSelectedTile == -1) isMove = true;
			else {
				isMove = false;
				moveDirect = DIRECT_EMPTY;
				}
			if(Input.GetMouseButtonUp(0)) {
				isMove = false;
				}
		}
	 	else if(Input.GetMouseButtonDown(0)) {
			CheckTouch();
			if(iSelectedTile == -1) isMove = true;
			else {
				isMove = false;
				moveDirect = DIRECT_EMPTY;
				}
		 }
	 }
	 
     else {
	  	  if(isTutorial) {
			 TutorialPause(true);
		  }

          GameObject obj = pTiles[iSelectedTile];
          Vector3 screenPos = cam.ScreenToWorldPoint(Input.mousePosition);
          float dx = 0.0f, dy = 0.0f;
          
          if(Input.GetMouseButtonUp(0)) {
            DropTile(iSelectedTile);
            iSelectedTile = -1;
          }
          else { 
            dx = screenPos.x - touchPos.x;
            dy = screenPos.y - touchPos.y;
            int type = obj.GetComponent<CItem>().GetBlockType();
            // SetPattern gives type 0 to ordinary shapes and 1 to the ice tile, so only those are
            // dragged; type 2 shapes stay put.
            if(type < 2) { //not mark as hard or free tile
				MoveSelectedTile(dx, dy);
			}
          }

     }
  	
	// Checked every frame, including mid-drag, so the win fires as soon as the ice tile's logic
	// cell equals the exit.
	if(CheckEndGame()) {
		SetAnim(ANIM_NEXT_LEVEL);
		SfxPlay(SFX_WIN);
		if(isTutorial) {
			EndTutorial();
		}
	}  	
	
	if(isTutorial && !isTutorialPause) {
		AnimTutorial();
	}  
  }

  
  /// <summary>
  /// Reads the anchor cell before snapping, snaps along the locked axis, then registers the tile at
  /// its new cell. It adds the Manhattan distance to iStep, e.g. (3,5) to (1,5) adds 2. When no
  /// axis was locked, no snap happens and the tile is registered where its CItem reports.
  /// </summary>
  private void DropTile(int logicID) {
    GameObject obj = pTiles[logicID];

	int xx = obj.GetComponent<CItem>().GetLogicX();
	int yy = obj.GetComponent<CItem>().GetLogicY();
    switch(slideDirect) {
        case DIRECT_VERTICAL:
          obj.GetComponent<CItem>().DropY();
          break;
        case DIRECT_HORIZONTAL:
          obj.GetComponent<CItem>().DropX();
          break;
     }

	int x = obj.GetComponent<CItem>().GetLogicX();
	int y = obj.GetComponent<CItem>().GetLogicY();
	int ID	= obj.GetComponent<CItem>().GetLogicID();
	
	// Shape id first, then pTiles index: the grid stores the index, and the shape selects the
	// mask.
	SetLogic(ID, logicID, x, y);
	// Unlocks the axis so the next drag can choose a new one.
	ClearDirect();
    int diffX = Math.Abs(x - xx);
    int diffY = Math.Abs(y - yy);
    
    iStep += diffX + diffY;  	
    pHud.GetComponent<CHud>().SetMoves(iStep);
    
    if(isTutorial) {
		TutorialPause(false);
	}
  }
  
  
  /// <summary>
  /// Moves the angle toward its end value at fSpeed degrees per second, then places both board
  /// parents at x = 20*(1 - sin(angle)). At 0 degrees they are off to the right at x=20, and at 90
  /// degrees they sit at x=0. ANIM_NEXT_LEVEL and ANIM_SHOW_MAIN_MENU run from 90 to 0 (slide out)
  /// and then call NextLevel or the menu switch; the other animations run from 0 to 90 (slide in).
  /// </summary>
  private void Anim() {
    
    switch(iDirect) {
        case ANIM_SHOW_BOARD:
            fAngle += fSpeed*Time.deltaTime;
            if(fAngle >= 90) {
                fAngle = 90.0f;
                isAnim = false;
            }
            break;
        case ANIM_NEXT_LEVEL:
            fAngle -= fSpeed*Time.deltaTime;
            if(fAngle <= 0) {
                fAngle = 0.0f;
                isAnim = false;
                NextLevel();
            }
            break;
         case ANIM_BOARD_TO_LEFT:
            fAngle += fSpeed*Time.deltaTime;
            if(fAngle >= 90) {
                fAngle = 90.0f;
                isAnim = false;

            }
            break;
         case ANIM_SHOW_MAIN_MENU:
            fAngle -= fSpeed*Time.deltaTime;
            if(fAngle <= 0) {
                fAngle = 0.0f;
                isAnim = false;
                HideGui();
                ShowMainMenu();
            }
            break;
         case ANIM_SHOW_HUD:
            fAngle += fSpeed*Time.deltaTime;
            if(fAngle >= 90) {
                fAngle = 90.0f;
                isAnim = false;
            }
            break;
    }
    
    float a = (float)Math.Sin(DegToRad(fAngle));
    // y and z come from this component's own transform, so each frame both parents are placed at
    // the same y, whatever y they had before.
    Vector3 pos = gameObject.transform.localPosition;
    pos.x = (fPatternStartX - fPatternStartX*a);
    pPatternParent.transform.localPosition = pos;
    pTilesParent.transform.localPosition = pos;

    // The HUD slides only for ids 2 to 4: y = 15*(1 - sin), so it reaches 0 at 90 degrees.
    if(iDirect >= ANIM_BOARD_TO_LEFT) {
        pos = pHud.transform.localPosition;
        pos.y = (fHudY - fHudY*a);
        pHud.transform.localPosition = pos;
    }
  }
  
  
  /// <summary>
  /// Requires iceID to point at an ice tile in pTiles. On success it plays the key animation at the
  /// ice tile's position and hides that tile.
  /// </summary>
  private bool CheckEndGame() {
  	bool flag = false;
  
  	GameObject obj = pTiles[iceID];
  	CItem item = obj.GetComponent<CItem>();
  	int xx = item.GetLogicX();
  	int yy = item.GetLogicY();
  	
  	if((xx == exitX) && (yy == exitY)) {
  		flag = true;
  		AnimKey.GetComponent<KeyAnim>().Start(obj.transform.localPosition);
		obj.SetActive(false);
  	}
  	
  	return flag;
  }
  
  
  /// <summary>
  /// Reloads the current level in place, without the slide-in, and with the HUD at the origin.
  /// </summary>
  public void Restart() {
    SetLevel(iLevel);

    pPatternParent.SetActive(true);
    pTilesParent.SetActive(true);
    
    Vector3 pos = new Vector3(0.0f,0.0f,0.0f);
    pPatternParent.transform.localPosition = pos;
    pTilesParent.transform.localPosition = pos;
    
    pHud.transform.localPosition = pos;
    pHud.SetActive(true);
    
    SetPause(false);
  }
  
   /// <summary>
   /// Sends the current level and move count to CGame, then calls its score, rate and ads hooks.
   /// </summary>
   private void Rate() {
     GameObject game = GameObject.FindGameObjectWithTag("Game");
     game.GetComponent<CGame>().SetMoves(iLevel, iStep);
     game.GetComponent<CGame>().SetHScore();
     game.GetComponent<CGame>().Rate();
    game.GetComponent<CGame>().ShowAds();
  }
  
  /// <summary>
  /// Wraps back to level 1 after CGame's maximum level. The parents are set off-screen here, but
  /// Anim overwrites both positions on every frame of ANIM_SHOW_BOARD, starting from x=20.
  /// </summary>
  private void NextLevel() {
    Rate();
    
    iLevel++;
    GameObject game = GameObject.FindGameObjectWithTag("Game");
    if(iLevel > game.GetComponent<CGame>().GetMaxLevel()) {
    	iLevel = 1;
    }
    game.GetComponent<CGame>().SetActualLevelID(iLevel);
    
    Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
    pPatternParent.transform.localPosition = pos;
    pTilesParent.transform.localPosition = pos;
    
    pTilesParent.SetActive(false);
    pPatternParent.SetActive(false);
    
    LoadLevel(iLevel);
    
    pos = new Vector3(20.0f, 0.0f, 0.0f);
    pPatternParent.transform.localPosition = pos;
    pos = new Vector3(0.0f, 20.0f, 0.0f);
    pTilesParent.transform.localPosition = pos;
        
    pTilesParent.SetActive(true);
    pPatternParent.SetActive(true);
    
    SetPause(false);
    
    SetAnim(ANIM_SHOW_BOARD);   
    SfxPlay(SFX_MOVE);
  }
  
  /// <summary>
  /// Resets the move counter before loading so the HUD shows 0 for the new level.
  /// </summary>
  public void LoadLevel(int levelID) {
  	iStep = 0;
  	LoadLevelDataFromXML(levelID);
    pHud.GetComponent<CHud>().SetMoves(iStep);
    pHud.GetComponent<CHud>().SetLevelID(levelID);
  }
  
  /// <summary>
  /// Collects every tile whose CItem reports a hit, then picks the one whose local position is
  /// closest to the touch point, starting from a bound of 2048. The chosen tile's cells are cleared
  /// from the grid so its own cells never block its movement, and DropTile registers them again.
  /// </summary>
  public void CheckTouch() {
	  int[] arr = new int[pTiles.Count];
	  int index = 0;
      Vector3 screenPos = cam.ScreenToWorldPoint(Input.mousePosition);
	  iSelectedTile = -1;
	   
	  // loop over pTiles	   
	  for(int i=0; i < pTiles.Count; i++) {
		  GameObject tile = pTiles[i];
		  
		   if(tile.GetComponent<CItem>().CheckTouch(screenPos)) {
			   arr[index] = i;
			   index++;
		   }
	  }
	  
	  int selected = -1;
      if(index > 0) {
		  selected = arr[0];
		  int idx;
		  
		  // find nearest selection
		  double minLen = 2048;
		  double len = 0;
		  for(int i=0; i<index; i++) {
			   idx = arr[i];
			   
			   GameObject obj = pTiles[idx];
			   Vector3 tPos = obj.transform.localPosition;
			   float dx = screenPos.x - tPos.x;
			   float dy = screenPos.y - tPos.y;
			   len = Math.Sqrt(dx*dx + dy*dy);
			   if(len < minLen) {
				   minLen = len;
				   selected = arr[i];
			   }
		  }
	  }

	  // is there selection
	  if(selected >= 0) {
		  iSelectedTile = selected;
   		  GameObject selObj = pTiles[selected];
		  touchPos = screenPos;
		  selObj.GetComponent<CItem>().Select(screenPos);
          RemoveTileFromBoard(iSelectedTile);
          ClearDirect();
	  }
  }
  
  
  /// <summary>
  /// Records the ice tile's index in iceID. Each burner id spawns a ring and sets the exit to the
  /// neighbouring cell: BURNER_1 is right (lx+1), BURNER_2 left, BURNER_3 the row above (ly-1) and
  /// BURNER_4 the row below. The ring gets sid - BURNER_1, a value from 0 to 3. Either way the
  /// object is appended to pTiles, so its index equals tid.
  /// </summary>
  private void AddTile(int tid, int sid, Vector3 tilePos, int lx, int ly, int type) {
  	bool flag = false;
	switch(sid) {
		case BOX_OF_ICE:
			iceID = tid;
			break;
		case BURNER_1:
			exitX = lx + 1;
			exitY = ly;
			flag = true;
			break;
		case BURNER_2:
			exitX = lx - 1;
			exitY = ly;
			flag = true;
			break;
		case BURNER_3:
			exitX = lx;
			exitY = ly - 1;
			flag = true;
			break;
		case BURNER_4:
			exitX = lx;
			exitY = ly + 1;
			flag = true;
			break;
	}
	
	if(flag) {
		GameObject tile = Instantiate(RingPrefab, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity) as GameObject;
		tile.GetComponent<CRing>().Init(sid - BURNER_1, tilePos);
		tile.transform.parent = pTilesParent.transform;
		
		pTiles.Add(tile);
	}
  	else {
	    GameObject tile = Instantiate(pTilePrefab, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity) as GameObject;
		tile.GetComponent<CItem>().Init(tid, sid, tilePos, lx, ly, type);
		tile.transform.parent = pTilesParent.transform;
			
	    pTiles.Add(tile);
	}
  }
  

  /// <summary>
  /// levelID must be between 1 and levelOrderTab.Length. ClearBoard runs before deserializing, so
  /// the old level's objects are gone before SetPattern builds the new one.
  /// </summary>
  public void LoadLevelDataFromXML(int levelID) {
	int levelFileID 		= levelOrderTab[(levelID-1)];
    ClearBoard();
    String fileStr 	= "maps/mapa"+levelFileID;
    
    // deserialize XML
    xml = Serializer.DeserializeTextAsset<XMLLevelReader>(fileStr);
    SetPattern();
  }
  
  
  /// <summary>
  /// Destroys every spawned object and marks all 225 cells HARD_ITEM, so any cell not later marked
  /// free by a pattern object blocks movement.
  /// </summary>
  private void ClearBoard() {
    for(int i=0; i<pTiles.Count; i++) {
      GameObject obj = pTiles[i];
      Destroy(obj);
    }
    pTiles.Clear();

    for(int i=0; i<pPatterns.Count; i++) {
      GameObject obj = pPatterns[i];
      Destroy(obj);
    }
    pPatterns.Clear();

    for(int i=0; i<pFrames.Count; i++) {
      GameObject obj = pFrames[i];
      Destroy(obj);
    }
    pFrames.Clear();
    
    for(int i=0; i<(15*15); i++)
      logicTab[i] = HARD_ITEM;
  }
  
  /// <summary>
  /// Both markers are negative, so they never clash with a tile index, which is 0 or more.
  /// </summary>
  private static int HARD_ITEM = -2;
  private static int FREE_ITEM = -1;
  
  /// <summary>
  /// Scans only the iBoardW*iBoardH cells in use and frees every cell holding this index.
  /// </summary>
  private void RemoveTileFromBoard(int logicID) {
    for(int i=0; i<(iBoardW*iBoardH); i++) {
      if(logicTab[i] == logicID) {
        logicTab[i] = FREE_ITEM; 
      }
    }
  }
  
  /// <summary>
  /// (lx, ly) is the tile's bottom-left cell, so mask row j goes to grid row ly-h+1+j. A 2x2 shape
  /// at (3,5) fills columns 3 and 4 of rows 4 and 5 wherever its mask is nonzero. The old cells are
  /// cleared first so a moved tile leaves no trace; shape ids without a mask occupy no cells.
  /// </summary>
  private void SetLogic(int tileID, int logicID, int lx, int ly) {
    RemoveTileFromBoard(logicID);
    if(tileID < TILES_COUNT) {
		int[] tileTab 	= pTilesLogic[tileID];
 		int w 			= tileTab[0];
 		int h 			= tileTab[1];
 		int ii			= 0;

        for(int j=0; j<h; j++) {
            for(int i=0; i<w; i++) {
                if( tileTab[ii + 2] != 0)
                    logicTab[lx + i + (ly-h+1+j)*iBoardW] = logicID;
                ii++;
            }
        }
    }
  }
  
  /// <summary>
  /// Shape ids equal the map gid minus 1.
  /// </summary>
  private const int BOX_OF_ICE = 18;
  private const int BURNER_1 	= 19;
  private const int BURNER_2 	= 20;
  private const int BURNER_3 	= 21;
  private const int BURNER_4 	= 22;
  
  /// <summary>
  /// The first pass finds the bounding box of the pattern group in map pixels, then widens it by
  /// two tiles to the right and bottom. Board size in cells is span/88: left 88 and right 440
  /// become right 616, giving a width of (616-88)/88 = 6. Pixels times 0.01 give world units, and
  /// the centre is used to place every object relative to the board's middle, with y flipped.
  /// </summary>
  private void SetPattern() {
    float left = 2048.0f;
    float right = 0.0f;
    float top = 2048.0f;
    float bottom = 0.0f;

	// These values are replaced by the bounding-box sizes computed below.
	iBoardW = xml.width;
	iBoardH = xml.height;
    
    // first group contains pattern
    XMLObjectGroup objGroup = xml.xmlObjectGroup[0];

    // detect board size and offsets
    for(int i=0; i<objGroup.xmlObject.Count; i++) {
      XMLObject xmlObj = objGroup.xmlObject[i];
      
      if(xmlObj.x < left)
        left = xmlObj.x;
      if(xmlObj.x > right)
        right = xmlObj.x;
      if(xmlObj.y < top)
        top = xmlObj.y;
      if(xmlObj.y > bottom)
        bottom = xmlObj.y;
    }
    
    right += 2*iTileW;
    bottom += 2*iTileH;

    iBoardW = (int)((right - left)/iTileW);
    iBoardH = (int)((bottom - top)/iTileH);
    float width = (right - left)*0.01f;
    float height = (bottom - top)*0.01f;
    fBoardCenterX = (left - iTileW)*0.01f + (width/2.0f);
    fBoardCenterY = (top - iTileH)*0.01f + (height/2.0f) + fBoardY;

    float xx = 0.0f;
    float yy = 0.0f;

    int lx = 0;
    int ly = 0;
    
    for(int i=0; i<objGroup.xmlObject.Count; i++) {
      XMLObject xmlObj = objGroup.xmlObject[i];
      
      xx = xmlObj.x*0.01f - fBoardCenterX;
      yy = fBoardCenterY - xmlObj.y*0.01f;
      
      // gid 37 to 42 give pattern ids 0 to 5 and open their cell; gid 24 to 36 give frame ids 0 to
      // 12, which are visual only and leave the grid untouched.
      int gid = xmlObj.gid - 37;
      if((gid >= 0) && (gid < 6))  {
        lx = (int)((xmlObj.x - left)/iTileW);
        ly = (int)((xmlObj.y - top)/iTileH);
        // Only pattern cells become FREE_ITEM; every other cell keeps the HARD_ITEM set by
        // ClearBoard.
        logicTab[lx + ly*iBoardW] = FREE_ITEM;
      
        Vector2 pos = new Vector2(xx, yy);
        
        GameObject tile = Instantiate(pPatternPrefab, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity) as GameObject;
        tile.GetComponent<CPatternItem>().Init(gid, pos);
        tile.transform.parent = pPatternParent.transform;
        pPatterns.Add(tile);
      }
      else if(gid < 0) {
      	int frameGID = xmlObj.gid - 24;
      	if((frameGID >= 0) && (frameGID < 13))  {
			Vector2 pos = new Vector2(xx, yy);
        
			GameObject tile = Instantiate(pFramePrefab, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity) as GameObject;
			tile.GetComponent<CFrameItem>().Init(frameGID, pos);
			tile.transform.parent = pPatternParent.transform;
			pFrames.Add(tile);
		}
      }
    }
    
    // In the second group, the object index i becomes both the tile's pTiles index and its value
    // in the grid.
    int type = 0;
    // second group contains tiles
    objGroup = xml.xmlObjectGroup[1];
    for(int i=0; i<objGroup.xmlObject.Count; i++) {
      XMLObject xmlObj = objGroup.xmlObject[i];

      lx = (int)((xmlObj.x - left)/iTileW);
      ly = (int)((xmlObj.y - top)/iTileH);

      Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
      pos.x = xmlObj.x*0.01f - fBoardCenterX;
      pos.y = fBoardCenterY - xmlObj.y*0.01f;
      
      if((xmlObj.gid - 1) < BOX_OF_ICE)
      	type = 0;
      else if((xmlObj.gid - 1) == BOX_OF_ICE)
      	type = 1;
      else
      	type = 2;
      
      AddTile(i, xmlObj.gid - 1, pos, lx, ly, type);
      
      // Registered after AddTile so the grid index matches the object just appended.
      SetLogic(xmlObj.gid - 1, i, lx, ly);
    }
  }
  
  /// <summary>
  /// Number of masks loaded, which covers shape ids 0 to 21.
  /// </summary>
  private static int TILES_COUNT = 22;
  
  /// <summary>
  /// Loads Masks/klocek1 to klocek22, where the file number is shape id + 1. Each holds integers
  /// separated by spaces: width, height, then width*height cells.
  /// </summary>
  private void LoadLogicTab() {
    for(int i=0; i<TILES_COUNT; i++) {
      int ii = i + 1;
      String str = "Masks/klocek" + ii;
      TextAsset txt = (TextAsset)Resources.Load(str, typeof(TextAsset));
      String[] splitStr = txt.text.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
         
      int w = Int32.Parse(splitStr[0]); //width
      int h = Int32.Parse(splitStr[1]); //height
		
		int[] pTileLogic = new int[w*h + 2];
		pTileLogic[0] = w;
		pTileLogic[1] = h;
      	for(int j=0; j<(w*h); j++) {
          pTileLogic[j+2] = Int32.Parse(splitStr[j+2]);
        }

		pTilesLogic.Add(pTileLogic);
    }
  }
  
   /// <summary>
   /// Logs the grid one row at a time, each row prefixed with "l" and its row number.
   /// </summary>
   private void DrawDebugBoard() {
    String str = "l0 ";
    
    Debug.Log("w = " + iBoardW+" h = "+iBoardH);
    
    for(int j=0; j<iBoardH; j++) {
        for(int i=0; i<iBoardW; i++) {
            str = str + logicTab[i + j*iBoardW] + " ";
        }
        Debug.Log(str);
        str = "l" + (j+1) + " ";
    }    
  }
}
