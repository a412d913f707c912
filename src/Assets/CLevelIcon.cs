using UnityEngine;

///<Summary>
/// CLevelIcon.cs - class represent level - on the menu	
///</Summary>
public class CLevelIcon : MonoBehaviour 
{
	public AudioClip click;
	/// <summary>
	/// The cam.
	/// </summary>
	public Camera cam;
	
	/// <summary>
	/// The pixmap.
	/// </summary>
	public Sprite[] pSprites;
	
	/// <summary>
	/// The pixmap numbers.
	/// </summary>
	public Sprite[] pNumbers;
	
	
	/// <summary>
	/// The pixmap digits .
	/// </summary>
	public GameObject[] pDigits;
	
	/// <summary>
	/// The background.
	/// </summary>
	public GameObject Background;
	
	/// <summary>
	/// The p collider.
	/// </summary>
	public Collider2D pCollider;
	
	
	/// <summary>
	/// The i level I.
	/// </summary>
	private int iLevelID	= 1;
	
	/// <summary>
	/// The selected state.
	/// </summary>
	private const int ICON_SELECTED			= 5;
	
	/// <summary>
	/// fast sfx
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
		// Every icon polls mouse release on its own. Only the icon whose collider is hit reacts.
		if( Input.GetMouseButtonUp(0) ) CheckIcon( Input.mousePosition );
	}
	
	/// <summary>
	/// Checks the specified touch position;
	/// </summary>
	/// <param name="touchPosition">Touch position.</param>

	private void CheckIcon( Vector3 touchPosition )
	{
		Vector3 world = cam.ScreenToWorldPoint( touchPosition );
		Vector2 world2 = new Vector2( world.x, world.y );
		
		
		//check if clicked
		if( pCollider == Physics2D.OverlapPoint( world2 ) )
			{
			// The click plays and the level is requested before this icon takes the selected
			// background.
			SfxPlay();
			GameObject lM = GameObject.FindGameObjectWithTag("LevelMenu");
			lM.GetComponent<CLevelMenu>().PlayLevel( iLevelID );
			lM.GetComponent<CLevelMenu>().SetIconState();
			
			SetState( ICON_SELECTED ); 
		}
	}

	/// <summary>
	/// no in use.
	/// </summary>
	/// <param name="stars">stars number.</param>
	private void SetStars( int stars )
	{
	}
	
	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="state">The state very important - locked unlocked moving etc. etc.</param>
	private void SetState( int state )
	{
		// -1 uses pSprites[1], ICON_SELECTED uses pSprites[2], and any other value uses
		// pSprites[0]. pSprites needs at least three entries.
		switch( state )
		{
		    case -1: 
			Background.gameObject.GetComponent<SpriteRenderer>().sprite = pSprites[ 1 ]; break;
			
		    //selected state
		    case ICON_SELECTED:
			//pixmap for selection - different role then other lock mode state
			Background.gameObject.GetComponent<SpriteRenderer>().sprite = pSprites[ 2 ];
			break;
			
		    default: 
			Background.gameObject.GetComponent<SpriteRenderer>().sprite = pSprites[ 0 ]; break;
			
		}
		
	}
	
	/// <summary>
	/// Sets the level number.
	/// </summary>
	/// <param name="levelID">Level I.</param>
	private void SetLevelNumber( int levelID )
	{
		// Splits the ID into hundreds, tens and units. 127 gives 1, 2, 7. pDigits[0] shows the
		// units. The ID must be 0-999, since each digit indexes pNumbers.
		int num2 = levelID / 100;
		int num1 = (levelID - num2*100) / 10;
		
		int num0 = levelID - num2 * 100 - num1 * 10;
		
		
		//replace pixmaps		
		pDigits[ 2 ].GetComponent<SpriteRenderer>().sprite 	= pNumbers[ num2 ];
		pDigits[ 1 ].GetComponent<SpriteRenderer>().sprite 	= pNumbers[ num1 ];
		pDigits[ 0 ].GetComponent<SpriteRenderer>().sprite 	= pNumbers[ num0 ];
	}
	
	
	/// <summary>
	/// Init the specified levelID, stars, state and c.
	/// </summary>
	/// <param name="levelID">Level I.</param>
	/// <param name="stars">Stars.</param>
	/// <param name="state">State.</param>
	/// <param name="c">C.</param>	
	public void Init( int levelID, int stars, int state, Camera c )
	{
		// The camera is passed in so CheckIcon can map touches into world space.
		cam = c;
		iLevelID = levelID;
		SetState( state );
		SetLevelNumber( levelID );		

	}	
}
