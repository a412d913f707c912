using UnityEngine;

/// <summary>
/// CItem. - Item class
/// </summary>
public class CItem : MonoBehaviour 
{
	/// <summary>
	/// SFX Click sound	
	/// </summary>
	public AudioClip click;
	/// <summary>
	/// World size of one board cell. Positions and drag snapping are whole multiples of this.
	/// </summary>
	private static float TILE_SIZE			= 1.6f; 
	
	/// <summary>
	/// Images and Sprites
	/// </summary>
	public Sprite[] pBigSprites;
	public GameObject IceCube;
	public GameObject Tile;
	
	//actual (movin state) position
	private Vector3 actualPos;
	private Vector3 bigSize = new Vector3( 0,0,0 );
	
	
	/// <summary>
	/// Variables to controll position in the world
	/// 
	/// LOGIC - is checking positions inside the 8x8 board
	/// DELTA - checking speed and position at the time of movement
	/// SELECT POSITION - select animation if item is chose - lift 
	/// </summary>
	private int logicX;
	private int logicY;
	private int restLogicX;
	private int restLogicY;
	
	private Vector3 selectPos = new Vector3( 0,0,0 );
	private Vector3 restPos = new Vector3( 0,0 );
	private int 	iTileID;
	private int 	iSpriteID;
	private float deltaX 				= 0.0f;
	private float deltaY 				= 0.0f;
	private int type;

	/// <summary>
	/// Gets the logic I.
	/// </summary>
	/// <returns>The logic I.</returns>
	public int GetLogicID()
	{
		// Returns the sprite index passed to Init.
		return iSpriteID;
	} 
	
	/// <summary>
	/// Gets the tile I.
	/// </summary>
	/// <returns>The tile I.</returns>
	public int GetTileID()
	{
		return iTileID;
	}
	
	/// <summary>
	/// Gets the logic x.
	/// </summary>
	/// <returns>The logic x.</returns>
	public int GetLogicX()
	{
		return logicX;
	}
	
	/// <summary>
	/// Gets the logic y.
	/// </summary>
	/// <returns>The logic y.</returns>
	public int GetLogicY()
	{
		return logicY;
	}
	
	/// <summary>
	/// Gets the delta x.
	/// </summary>
	/// <returns>The delta x.</returns>
	public float GetDeltaX()
	{
		return deltaX;
	}
	
	/// <summary>
	/// Gets the delta y.
	/// </summary>
	/// <returns>The delta y.</returns>
	public float GetDeltaY()
	{
		return deltaY;
	}

	/// <summary>
	/// Gets the size.
	/// </summary>
	/// <returns>The size.</returns>
	public Vector3 GetSize()
	{
		return bigSize;
	}

	/// <summary>
	/// Gets the type of the block.
	/// </summary>
	/// <returns>The type.</returns>
	public int GetBlockType()
	{
		return type;
	}

	/// <summary>
	/// Sets the logic x.
	/// </summary>
	/// <param name="lx">Lx.</param>
	public void SetLogicX( int lx )
	{
		logicX = lx;
	}

	/// <summary>
	/// Sets the logic y.
	/// </summary>
	/// <param name="ly">Ly.</param>
	public void SetLogicY( int ly )
	{
		logicY = ly;
	}

	/// <summary>
	/// SFX Play sound
	/// </summary>
	private void SfxPlay()
	{
		GameObject g = GameObject.FindGameObjectWithTag("Game");
		if( g.GetComponent<CGame>().GetSoundActive() && 
		   !GetComponent<AudioSource>().isPlaying )
		{
			GetComponent<AudioSource>().clip = click;
			GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{	
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
	
	}

	/// <summary>
	/// Use this item.
	/// </summary>
	public void Use()
	{
		SfxPlay();
	}

	/// <summary>
	/// not in use
	/// </summary>
	/// <param name="wp">Wp.</param>
	public void Move( Vector3 wp )
	{
	}
	
	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <returns>The position.</returns>
	public Vector3 GetPosition()
	{
		return gameObject.transform.localPosition;
	}
	
	/// <summary>
	/// Checks the touch.
	/// </summary>
	/// <returns><c>true</c>, if touch was checked, <c>false</c> otherwise.</returns>
	/// <param name="wp">Wp.</param>
	public bool CheckTouch( Vector3 wp )
	{
		Vector3 p = gameObject.transform.localPosition; 
		float x = p.x;
		float y = p.y;
		
		float sx = bigSize.x;
		float sy = bigSize.y;
		

		//swap
		if( wp.x >= x-sx*0.5f  && wp.x <= x+sx*0.5f&&
		    wp.y <= y+sy*0.5f && wp.y >= y-sy*0.5f
		   )
		
		{
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Sets the rest position.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void SetRestPos( Vector3 pos )
	{
	}
	
	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide()
	{
		IceCube.SetActive( false );
		Tile.SetActive( false );
	}
	
	/// <summary>
	/// Init the specified tileID, spriteID, tilePos, px, py and t.
	/// </summary>
	/// <param name="tileID">Tile I.</param>
	/// <param name="spriteID">Sprite I.</param>
	/// <param name="tilePos">Tile position.</param>
	/// <param name="px">Px.</param>
	/// <param name="py">Py.</param>
	/// <param name="t">T.</param>
	public void Init( int tileID, int spriteID, Vector3 tilePos, int px, int py, int t )
	{
		type = t;
		logicX = px;
		logicY = py;
		restLogicX = px;
		restLogicY = py;
		
		iSpriteID = spriteID;
		iTileID = tileID;
		
		// Size in world units of this block's sprite. It is used for placement and for CheckTouch.
		bigSize = pBigSprites[ iSpriteID ].bounds.size;
		
		//set pos
		Vector3 p = gameObject.transform.localPosition;
		// A sprite bigger than one cell is shifted by half its extra size. A 3.2 x 1.6 sprite
		// moves 0.8 right and 0 up.
		p.x = tilePos.x + (bigSize.x - TILE_SIZE)*0.5f;
		p.y = tilePos.y + (bigSize.y - TILE_SIZE)*0.5f;
		gameObject.transform.localPosition = p;
		// restPos records the position placed here.
		restPos = p;
		
		//set tile
		Sprite s = pBigSprites[ iSpriteID ];
		Tile.gameObject.GetComponent<SpriteRenderer>().sprite = s;
		
		//ice cubes set
		if( iSpriteID == 18 )
		{
			IceCube.SetActive( true );
			Tile.SetActive( false );
		}
		else 
		{
			IceCube.SetActive( false );
			Tile.SetActive( true );
		}
		
	}
	
	/// <summary>
	/// Moves the x.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	public void MoveX( float x )
	{
		Vector3 p = gameObject.transform.localPosition;
		// The offset is from actualPos, set by Select, so Select must be called before dragging.
		p.x = actualPos.x + x;
		gameObject.transform.localPosition = p;
	}
	
	/// <summary>
	/// Moves the y.
	/// </summary>
	/// <param name="y">The y coordinate.</param>
	public void MoveY( float y )
	{
		Vector3 p = gameObject.transform.localPosition;
		p.y = actualPos.y + y ;
		gameObject.transform.localPosition = p;
	}
	
	/// <summary>
	/// Drops the x.
	/// </summary>
	public void DropX()
	{
		Vector3 sp = actualPos;
		Vector3 p =gameObject.transform.localPosition;
		float dx = p.x - actualPos.x;
		// The cast truncates toward zero, and the rest test rounds to the nearest cell. dx 2.5
		// gives ix 1 and rest 0.9 > 0.8, so it snaps 2 cells, or 3.2 units.
		int ix = (int)((dx) / TILE_SIZE );
		
		float rest = dx - ix * TILE_SIZE;
		if( rest > 0.5 * TILE_SIZE ) ix++;
		if( rest < -0.5 * TILE_SIZE ) ix--;
		
		logicX += ix;
		
		dx = ix * TILE_SIZE; 
		sp.x +=dx;
		gameObject.transform.localPosition = sp;	
		// The snapped position becomes the base for the next drag.
		actualPos = gameObject.transform.localPosition;
	}
	
	/// <summary>
	/// Drops the y.
	/// </summary>
	public void DropY()
	{
		Vector3 sp = actualPos;
		Vector3 p =gameObject.transform.localPosition;
		float dy = p.y - actualPos.y;
		// World y rises while logicY grows downward, so the sign is flipped. dy -2.5 gives iy 1
		// and rest 0.9, so iy becomes 2: logicY +2 and y -3.2.
		int iy = (int)((-dy) / TILE_SIZE );
		
		float rest = -iy * TILE_SIZE - dy;
		if( rest > 0.5 * TILE_SIZE ) iy ++;
		if( rest < -0.5 * TILE_SIZE ) iy --;
		
		logicY += iy;
		
		dy = iy * TILE_SIZE; 
		sp.y -= dy; 
		gameObject.transform.localPosition = sp;
		actualPos = gameObject.transform.localPosition;    
	}
	
	
	
	/// <summary>
	/// Drop this instance.
	/// </summary>
	public void Drop()
	{
		// Snaps both axes at once, with the same rounding as DropX and DropY.
		Vector3 sp = actualPos;
		Vector3 p =gameObject.transform.localPosition;
		float dx = p.x - actualPos.x;
		int ix = (int)((dx) / TILE_SIZE );

		float rest = dx - ix * TILE_SIZE;
		if( rest > 0.5 * TILE_SIZE ) ix ++;
		if( rest < -0.5 * TILE_SIZE ) ix --;
		
		logicX += ix;		
		dx = ix * TILE_SIZE; 
		sp.x += dx;
		
		float dy = p.y - actualPos.y;
		int iy = (int)((-dy) / TILE_SIZE );
		
		// This is the DropY rest with its sign flipped, so the tests are mirrored. dy -2.5 gives
		// rest -0.9, so iy becomes 2.
		rest = dy + iy * TILE_SIZE;
		if( rest > 0.5 * TILE_SIZE ) iy --;
		if( rest < -0.5 * TILE_SIZE ) iy ++;
		
		logicY += iy;
		
		dy = iy * TILE_SIZE; 
		sp.y -= dy; 
		gameObject.transform.localPosition = sp;
		actualPos = gameObject.transform.localPosition;    
	}
	
	/// <summary>
	/// Moves the select position.
	/// </summary>
	/// <param name="dx">Dx.</param>
	/// <param name="dy">Dy.</param>
	public void MoveSelectPosition( float dx, float dy )
	{
		selectPos.x = dx;
		selectPos.y = dy;
	}
	
	/// <summary>
	/// Gets the select position.
	/// </summary>
	/// <returns>The select position.</returns>
	public Vector3 GetSelectPosition()
	{
		return selectPos;
	}
	
	
	/// <summary>
	/// Select the specified sp.
	/// </summary>
	/// <param name="sp">Sp.</param>
	public void Select( Vector3 sp )
	{
		selectPos = sp;
		// Captures the drag origin that MoveX, MoveY and the Drop methods measure from.
		actualPos = gameObject.transform.localPosition;
	}
}
